using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's scene and the saved prefs are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	StringWriter	log = new StringWriter();
	
	// Builds the scene over the given saved prefs and runs its first frame.
	Game Start (string prefs = "") {
		File.WriteAllText("playerprefs.txt", prefs);
		Console.SetOut(log);
		Game game = Scene.Build();
		Engine.Run(0.02f);
		return game;
	}
	
	[Fact]
	public void StartShowsTheMenuWithTheSavedBest () {
		Game game = Start("highscore=42\nmute=0");
		Assert.Equal(Game.States.inMenu, game.currentState);
		Assert.True(game.mainMenu.activeSelf);
		Assert.False(game.gameMenu.activeSelf);
		Assert.Equal("Best: 42", game.score.menuHighscore.text);
		Assert.True(game.snow.particleSystem.isPlaying);
		Assert.True(Camera.main.audio.mute);
		Assert.Contains("User successfuly authenticated", log.ToString());
	}
}
