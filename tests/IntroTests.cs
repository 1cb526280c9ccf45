/*
 * Runs the intro scene three ways: watched to the end, skipped, and site-locked. The full run
 * checks the cubes' walk, the camera's zoom in and out, and the fourteen story lines in order,
 * then one stat and the title's load. The skip run checks that the title loads about two seconds
 * after the click, with no stat.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class IntroTests
{
	/// <summary>
	/// Takes the text after the first quote and drops trailing quotes, so `text DialogText: "Hi"`
	/// gives `Hi`.
	/// </summary>
	static string Said(string line) { return line.Substring(line.IndexOf('"') + 1).TrimEnd('"'); }

	[Fact]
	public void IntroTellsTheStoryThenSubmitsTheStatAndLoadsTheTitle()
	{
		var run = new GameRun("Intro");
		LocaleManager lm = run.Find("IntroManager").GetComponent<LocaleManager>();
		CharacterCube white = run.Find("WhiteCube").GetComponent<CharacterCube>(), black = run.Find("BlackCube").GetComponent<CharacterCube>();
		run.Do("wait 12");
		Assert.True(white.Walking);
		run.Do("wait 14");
		Assert.False(white.Walking || black.Walking);
		Assert.True(white.transform.position.x > -8 && black.transform.position.x < 8);

		run.Do("wait 24");
		Camera2D cam = Camera.main.GetComponent<Camera2D>();
		Assert.Equal("WantedObject", cam.Target.name);
		Assert.Equal(1f, Camera.main.orthographicSize);
		Assert.Equal(cam.Target.position.x, cam.transform.position.x, 0.1f);
		run.Do("wait 10");
		Assert.Equal("Dummy", cam.Target.name);
		Assert.Equal(6f, Camera.main.orthographicSize);
		Assert.Empty(run.Seen("scene TitleScreen"));

		run.Do("wait 46");
		// Blank texts clear the box between lines and are dropped. What remains must equal
		// Story1..Story14 in order.
		var story = run.Seen("text DialogText:").Select(Said).Where(t => t != "").ToList();
		Assert.Equal(Enumerable.Range(1, 14).Select(i => lm.GetText("Story" + i)), story);
		Assert.Equal("WatchedIntroNoSkip", Assert.Single(Kongregate.Submitted).Key);
		run.Saw("scene TitleScreen loaded");
	}

	[Fact]
	public void SkipLoadsTheTitleAfterTheFadeWithoutTheStat()
	{
		var run = new GameRun("Intro");
		run.Do("wait 8", "click Skip", "wait 1");
		Assert.Empty(run.Seen("scene TitleScreen"));
		run.Do("wait 1");
		run.Saw("scene TitleScreen loaded");
		run.Do("wait 5");
		Assert.Empty(Kongregate.Submitted);
	}

	[Fact]
	public void SiteLockShowsItsMessageOpensTheLinkAfter30SecondsAndNeverLoadsTheTitle()
	{
		// A static flag, reset in finally so later tests run unlocked.
		IntroScene.EnableSiteLock = true;
		try
		{
			var run = new GameRun("Intro");
			run.Do("wait 29");
			Assert.Equal("This game is sitelocked.\nIf you want to play, go here!", run.Find("DialogText").guiText.text);
			Assert.Equal(new Vector3(0.5f, 0.15f, 0), run.Find("BraroMex").transform.position);
			// At 29 seconds the message shows but nothing has been opened. By 31 seconds the link
			// is open.
			Assert.Empty(run.Seen("open URL"));
			run.Do("wait 2");
			run.Saw("open URL http://webportal.example/contest/");
			run.Do("wait 100");
			Assert.Empty(run.Seen("scene TitleScreen"));
			// The lock message is the only dialog text ever shown.
			Assert.Single(run.Seen("text DialogText:"));
		}
		finally { IntroScene.EnableSiteLock = false; }
	}
}
