/*
 * Drives the whole game through Engine: each test builds a fresh scene over a prefs file written
 * first, feeds touches with Press and Release, runs frames with Run, and checks states, texts and
 * the captured console output. Start must open every test, because it resets the shared engine and
 * redirects Console into log, which the asserts on logged text read. Points are world units with
 * the camera at the origin, so (0, -1) is in the hold area, (-2, 4) is mute, (2, 4) is the
 * leaderboard, and (-1.5, 0) and (1.5, 0) are Yes and No.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's scene and the saved prefs are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test's log holds only its own output.
	/// </summary>
	StringWriter	log = new StringWriter();
	
	// Builds the scene over the given saved prefs and runs its first frame.
	Game Start (string prefs = "") {
		// The file is written before Build so the scripts read these values when they start; an
		// empty string leaves no keys, so every setting takes its default.
		File.WriteAllText("playerprefs.txt", prefs);
		Console.SetOut(log);
		Game game = Scene.Build();
		// One frame is enough to run Awake and Start on the scene.
		Engine.Run(0.02f);
		return game;
	}
	// Starts a run and keeps the finger down where no obstacle reaches.
	Game Play () {
		Game game = Start();
		// 0.3 s is 15 frames held on the hold area. Moving the finger afterwards is not a new
		// press, because Press only sets the down flag when the finger is not already held.
		Engine.Press(0f, -1f);
		Engine.Run(0.3f);
		Engine.Press(2.5f, -3f);
		return game;
	}
	/// <summary>
	/// Down and up fall in the same single frame, so the engine's tap check runs once and the
	/// finger ends lifted.
	/// </summary>
	static void Tap (float x, float y) {
		Engine.Press(x, y);
		Engine.Release();
		Engine.Run(0.02f);
	}
	/// <summary>
	/// Only the container's direct children are returned, which are the spawned sets.
	/// </summary>
	static Transform[] Sets (Game game) { return game.obstacles.Cast<Transform>().ToArray(); }
	// A saw set's saw, where it is at each frame for a second.
	static float[] SawXs (Game game, bool teleport) {
		// This copy lives outside the obstacles container, so nothing in the run's clearing
		// touches it. 50 frames of 0.02 s sample one second.
		GameObject set = (GameObject)UnityEngine.Object.Instantiate(game.spawner.obstacles[1]);
		LineMovement saw = set.transform.GetComponentInChildren<LineMovement>();
		saw.teleport = teleport;
		return Enumerable.Range(0, 50).Select(i => { Engine.Run(0.02f); return saw.transform.position.x; }).ToArray();
	}
	/// <summary>
	/// The hold area takes taps only while its collider is enabled.
	/// </summary>
	static bool HoldAreaOn (Game game) { return game.holdArea.GetComponent<BoxCollider2D>().enabled; }
	
	[Fact]
	public void StartShowsTheMenuWithTheSavedBest () {
		Game game = Start("highscore=42\nmute=0");
		Assert.Equal(Game.States.inMenu, game.currentState);
		Assert.True(game.mainMenu.activeSelf);
		Assert.False(game.gameMenu.activeSelf);
		Assert.Equal("Best: 42", game.score.menuHighscore.text);
		Assert.True(game.snow.particleSystem.isPlaying);
		// With mute=0 saved, the sound starts muted; the mute test below shows that a saved 0 goes
		// with sound off.
		Assert.True(Camera.main.audio.mute);
		Assert.Contains("User successfuly authenticated", log.ToString());
	}
	
	[Fact]
	public void TappingTheHoldAreaOpensTheGameAndHoldingStartsTheRun () {
		Game game = Start();
		Engine.Press(0f, -1f);
		Engine.Run(0.02f);
		Assert.Equal(Game.States.tappedPlay, game.currentState);
		Assert.True(game.instructions.activeSelf);
		Assert.Contains("Head: open", log.ToString());
		Assert.True(game.gameMenu.activeSelf);
		Assert.Equal("", game.score.ingameScore.text);
		Assert.Equal(2f, Sets(game).Single().position.y);
		Assert.False(HoldAreaOn(game));
		
		// Six more frames are enough for the run to begin while the finger stays down.
		Engine.Run(0.12f);
		Assert.Equal(Game.States.playing, game.currentState);
		Assert.True(BGScroll.canScroll);
		Assert.True(game.cursor.GetComponent<TrailRenderer>().enabled);
		Assert.True(game.cursor.GetComponent<CircleCollider2D>().enabled);
	}
	
	[Fact]
	public void TheScoreTicksWhilePlayingAndRaisesTheSavedBest () {
		Game game = Play();
		Engine.Run(1f);
		// One second of play gives about thirty points, with slack for the frame on which counting
		// started.
		Assert.InRange(game.score.score, 29, 32);
		Assert.Equal(game.score.score.ToString(), game.score.ingameScore.text);
		Assert.Equal(game.score.score, PlayerPrefs.GetInt("highscore"));
	}
	
	[Fact]
	public void SetsScrollQueueTheNextOnceAndEndTheRunOnATouch () {
		Game game = Play();
		Transform first = Sets(game)[0];
		float y = first.position.y;
		Engine.Run(2f);
		Assert.Equal(2, Sets(game).Length);
		Assert.True(first.position.y < y - 3.9f);
		Engine.Run(3.2f);
		Assert.DoesNotContain(first, Sets(game));
		
		// This moves the held finger into the obstacles' path, so a touch ends the run within 3 s.
		Engine.Press(-1f, -3f);
		Engine.Run(3f);
		Assert.NotEqual(Game.States.playing, game.currentState);
	}
	
	[Fact]
	public void LiftingTheFingerFadesOutAndBringsTheMenuBack () {
		Game game = Play();
		Engine.Run(1f);
		// The timeline after the lift: at 0.1 s the fade is under way, by 0.5 s the sets are
		// cleared, and by 1.1 s the menu is back.
		Engine.Release();
		Engine.Run(0.1f);
		Assert.Equal(Game.States.transitionToMenu, game.currentState);
		Assert.True(game.transition.GetComponent<SpriteRenderer>().color.a > 0f);
		Engine.Run(0.4f);
		Assert.Empty(Sets(game));
		Assert.Contains("Head: close", log.ToString());
		Assert.False(HoldAreaOn(game));
		Engine.Run(0.6f);
		Assert.Equal(Game.States.inMenu, game.currentState);
		Assert.True(game.mainMenu.activeSelf);
		Assert.True(HoldAreaOn(game));
	}
	
	[Fact]
	public void AHundredBringsAScoreBarThatSpeedsUpAndBurstsAtTheFinger () {
		Game game = Play();
		Engine.Run(4.5f);
		GameObject bar = GameObject.FindGameObjectsWithTag("Score Bar").Single();
		Assert.Equal("100", bar.transform.GetComponentInChildren<TextMesh>().text);
		// The speed starts at 0.04 and is 0.003 higher after the bar at 100.
		Assert.Equal(0.043f, BGScroll.speed, 5);
		Assert.Equal(0, bar.transform.GetComponentInChildren<ParticleSystem>().particleCount);
		Engine.Run(4.5f);
		Assert.Equal(50, bar.transform.GetComponentInChildren<ParticleSystem>().particleCount);
	}
	
	[Fact]
	public void ANutTouchedIsKeptAndCrackedAfterTheRun () {
		Game game = Play();
		Engine.Run(5f);
		// At score 300 the next spawn is a nut set, as the spawn test below shows, and it then
		// scrolls down to the held finger.
		game.score.score = 300;
		game.spawner.SpawnObstacle();
		Engine.Run(5f);
		Assert.Equal(1, game.bonusNuts);
		Engine.Release();
		Engine.Run(0.5f);
		Assert.Equal(Game.States.bonus, game.currentState);
		for (int i = 0; i < 3; i++) Tap(0f, 0f);
		Assert.True(GameObject.Find("Shells").particleSystem.isPlaying);
	}
	
	[Fact]
	public void EveryThirdDeathShowsAnAdAndTheSeventhAndFourteenthTheRateDialog () {
		Game game = Start();
		for (int death = 1; death <= 21; death++) {
			// Splitting gives one more piece than the number of ads, so the before and after
			// counts can be compared directly.
			int ads = log.ToString().Split("full-screen ad").Length;
			Engine.Press(0f, -1f);
			Engine.Run(0.3f);
			Engine.Release();
			// 1.1 s covers the whole fade back to the menu, so the next press starts a new game.
			Engine.Run(1.1f);
			Assert.Equal(death % 3 == 0, log.ToString().Split("full-screen ad").Length > ads);
			Assert.Equal(death == 7 || death == 14, game.rate.gameObject.activeSelf);
			// Tapping No closes the dialog, so the hold area works again for the next death.
			if (game.rate.gameObject.activeSelf) Tap(1.5f, 0f);
		}
	}
	
	[Fact]
	public void NoOnlyHidesYesOpensTheStoreAndOnceRatedTheDialogNeverShows () {
		Game game = Start();
		game.rate.Show();
		Assert.False(HoldAreaOn(game));
		Tap(1.5f, 0f);
		Assert.False(game.rate.gameObject.activeSelf);
		Assert.False(game.rate.rated);
		
		game.rate.Show();
		Assert.True(game.rate.gameObject.activeSelf);
		Tap(-1.5f, 0f);
		Assert.Contains("open https://play.google.com/", log.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("rated"));
		Assert.False(game.rate.gameObject.activeSelf);
		Assert.True(HoldAreaOn(game));
		
		// Once the dialog has been rated, Show only turns the hold area back on and does not open
		// the dialog.
		game.holdArea.GetComponent<BoxCollider2D>().enabled = false;
		game.rate.Show();
		Assert.False(game.rate.gameObject.activeSelf);
		Assert.True(HoldAreaOn(game));
	}
	
	[Fact]
	public void MuteTogglesSoundIconAndTheSavedSettingStartingWithSoundOn () {
		Game game = Start();
		SpriteRenderer icon = GameObject.Find("Mute").GetComponent<SpriteRenderer>();
		Assert.False(Camera.main.audio.mute);
		Assert.Equal("Sound On", icon.sprite.name);
		Tap(-2f, 4f);
		Assert.True(Camera.main.audio.mute);
		Assert.Equal("Sound Off", icon.sprite.name);
		Assert.Equal(0, PlayerPrefs.GetInt("mute"));
		Tap(-2f, 4f);
		Assert.False(Camera.main.audio.mute);
	}
	
	[Fact]
	public void TheLeaderboardShowsTheBestReported () {
		Game game = Start("highscore=42");
		Tap(2f, 4f);
		Assert.Contains("leaderboard LEADERBOARD_ID_PLACEHOLDER: 42", log.ToString());
		// The new score is reported on the next tap, and the platform keeps the highest score per
		// id.
		game.score.score = 50;
		Tap(2f, 4f);
		Assert.Contains("leaderboard LEADERBOARD_ID_PLACEHOLDER: 50", log.ToString());
	}
	
	[Fact]
	public void ObstaclesSlideRevolveAndRotate () {
		Game game = Start();
		UnityEngine.Object.Instantiate(game.spawner.obstacles[0]);
		float[] xs = SawXs(game, false);
		Assert.True(xs.Zip(xs.Skip(1), (a, b) => Math.Abs(b - a)).Max() < 0.21f);
		Assert.Equal(0.5f, xs.Max(), 3);
		Assert.Equal(-2.5f, xs.Skip(20).Min(), 3);
		
		Assert.Equal(310f, GameObject.Find("Sword Sprite").transform.rotation.eulerAngles.z, 2);
		Assert.Equal(310f, GameObject.Find("Sword Shadow").transform.rotation.eulerAngles.z, 2);
		Assert.Equal(359.5f, GameObject.Find("Saw").transform.rotation.eulerAngles.z, 2);
	}
	
	[Fact]
	public void TheBackgroundScrollsAndRepeats () {
		Play();
		Transform background = GameObject.Find("Background Scroll").transform;
		float y = background.position.y;
		Engine.Run(0.2f);
		// 0.2 s is 10 fixed steps of 0.04 each, which gives 0.4.
		Assert.Equal(y - 0.4f, background.position.y, 3);
		Engine.Run(6f);
		// The height is 10, so wrapping keeps the background within -10..0.
		Assert.InRange(background.position.y, -10f, 0f);
	}
	
	[Fact]
	public void TheTouchThatOpensTheGameDoesNotStartTheRunButANewPressDoes () {
		Game game = Start();
		// The tap's release leaves the finger lifted, so the game opens but waits for a new press
		// to start the run.
		Tap(0f, -1f);
		Engine.Run(0.5f);
		Assert.Equal(Game.States.tappedPlay, game.currentState);
		Engine.Press(2.5f, -3f);
		Engine.Run(0.02f);
		Assert.Equal(Game.States.playing, game.currentState);
	}
	
	[Fact]
	public void HeadTapsCountOnlyInTheBonusRoundAndTwoNutsTakeEight () {
		Game game = Start();
		Tap(0f, 4.5f);
		Assert.DoesNotContain("squash", log.ToString());
		
		Engine.Press(0f, -1f);
		Engine.Run(0.3f);
		// The nut count is set directly, so the bonus round can be tested without touching real
		// nuts.
		game.bonusNuts = 2;
		Engine.Release();
		Engine.Run(0.5f);
		for (int i = 0; i < 7; i++) Tap(0f, 0f);
		Assert.Equal(Game.States.bonus, game.currentState);
		Tap(0f, 0f);
		Assert.Equal(Game.States.inMenu, game.currentState);
	}
	
	[Fact]
	public void TheFirstSetStartsLowerAndNutsComeNearThreeHundredsAtMostEveryFiveSeconds () {
		Game game = Start();
		Engine.Run(5f);
		game.score.score = 20;
		// The true argument makes the first set start lower, at y 2 instead of 6.
		game.spawner.SpawnObstacle(true);
		Assert.Equal(2f, Sets(game).Last().position.y);
		game.score.score = 300;
		game.spawner.SpawnObstacle();
		Assert.Equal("Nut set", Sets(game).Last().name);
		Assert.Equal(6f, Sets(game).Last().position.y);
		// The score 310 comes within 5 s of the last nut; after 5.1 s, 321 is not near a multiple
		// of 300, but 620 is.
		game.score.score = 310;
		game.spawner.SpawnObstacle();
		Assert.NotEqual("Nut set", Sets(game).Last().name);
		Engine.Run(5.1f);
		game.score.score = 321;
		game.spawner.SpawnObstacle();
		Assert.NotEqual("Nut set", Sets(game).Last().name);
		game.score.score = 620;
		game.spawner.SpawnObstacle();
		Assert.Equal("Nut set", Sets(game).Last().name);
	}
	
	[Fact]
	public void ScoreBarsComeJustPastAHundredAboveOneHundredWithACooldown () {
		Game game = Start();
		ScoreBarSpawner spawner = GameObject.Find("Score Bar Spawner").GetComponent<ScoreBarSpawner>();
		Engine.Run(1.1f);
		game.score.score = 100;
		Assert.False(spawner.tryToSpawn());
		// A score of 126 is past one hundred but not just past it, while 213 is; that spawn shows
		// "200", and 214 then falls in the cooldown.
		game.score.score = 126;
		Assert.False(spawner.tryToSpawn());
		game.score.score = 213;
		Assert.True(spawner.tryToSpawn());
		Assert.Equal("200", GameObject.FindGameObjectsWithTag("Score Bar").Single().transform.GetComponentInChildren<TextMesh>().text);
		game.score.score = 214;
		Assert.False(spawner.tryToSpawn());
	}
	
	[Fact]
	public void ATeleportingSawJumpsBackToItsStart () {
		float[] xs = SawXs(Start(), true);
		float[] steps = xs.Zip(xs.Skip(1), (a, b) => b - a).ToArray();
		// The only forward moves are jumps of at least half a unit, so the saw returns to its
		// start by teleporting.
		Assert.Contains(steps, s => s > 2.5f);
		Assert.DoesNotContain(steps, s => s > 0f && s < 0.5f);
	}
}
