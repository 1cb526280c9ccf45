using UnityEngine;

public class WinnerBox : MonoBehaviour
{
	
	[SerializeField] private bool iAmWinner = false;
	[SerializeField] private int robotFace = 1;
	
	public bool IAmWinner {
		get {
			return iAmWinner;
		}
		set {
			iAmWinner = value;
		}
	}
	public int RobotFace {
		get {
			return robotFace;
		}
		set {
			robotFace = value;
		}
	}
	
	public void Start()
	{
	}
	
	
	// Amimacion para la caja al aparecer en la pantalla de victoria / derrota
	public void StartWinnerAnimation()
	{
		Vector3 newPosition = transform.position + new Vector3 (0, 2,0);
		// Winner and loser get different motions; robotFace picks the texture folder and confetti
		// box.
		if (iAmWinner) {
			// Anima al ganador arriba, hacia adelante (scale) y enseña su otra cara
			iTween.MoveTo(gameObject, iTween.Hash("position", newPosition, "time", 0.5f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeOutCubic));					
			// Both tweens loop in pingPong for 0.5 seconds, so the winner bobs up 2 units and
			// grows until stopped.
			iTween.ScaleAdd(gameObject, iTween.Hash("amount", new Vector3(0.25f, 0.25f, 0.25f), "time", 0.5f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeOutCubic));					
			renderer.material.mainTexture = (Texture)Resources.Load("Winner/Textures/feliz"+robotFace,typeof(Texture2D));
			
			// Requires a scene object named ConfettiBox followed by the face number, or Find
			// returns null here.
			GameObject.Find("ConfettiBox" + robotFace).GetComponent<ParticleEmitter>().emit = true;
		}
		else {
			// Anima al perdedor hacia un lado y le pone la cara triste
			if (transform.position.x > 0) {
				iTween.RotateAdd(gameObject, iTween.Hash("amount",new Vector3(0,0,-90), "time",1f, "easetype", iTween.EaseType.easeInCubic));
			}
			else {
				iTween.RotateAdd(gameObject, iTween.Hash("amount",new Vector3(0,0,90), "time",1f, "easetype", iTween.EaseType.easeInCubic));
			}
			renderer.material.mainTexture = (Texture)Resources.Load("Boxes/Textures/Friends/" +robotFace +"/"+ robotFace +",5" ,typeof(Texture2D));
		}
	}
	
	public void Update()
	{
		
	}
}
