/// <summary>
/// Enumerations shared across the game for backgrounds, robot creator states, object tags and mace
/// side.
/// </summary>
public enum BackgroundTags { Junkyard, City, Factory, Landscape, Random}
public enum CreatorStateEnum { Initial, RobotOptions, SelectType, CreateRobot, CreateAutoRobot, SaveRobotQuestion, OverwriteRobotQuestion, SaveRobot, LoadRobot, LoadRobotQuestion }
public enum GameTagEnums { Player1, Player2, Debris, Untagged}
public enum MaceSide { Left, Right }
