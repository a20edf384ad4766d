// The host's part: builds the scene and feeds the finger's touches, one command a line from stdin.
// A touch takes one frame; each command is answered with one status line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

Game game = Scene.Build();
Engine.Run(Time.deltaTime);
Status();

string line;
while ((line = Console.ReadLine()) != null) {
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
	if (numbers.Any(float.IsNaN)) numbers = null;
	
	if (words.Length == 3 && words[0] == "press" && numbers != null) {
		Engine.Press(numbers[0], numbers[1]);
		Engine.Run(Time.deltaTime);
	}else if (words.Length == 1 && words[0] == "release") {
		Engine.Release();
		Engine.Run(Time.deltaTime);
	}else if (words.Length == 2 && words[0] == "wait" && numbers != null)
		Engine.Run(numbers[0]);
	else {
		Console.WriteLine("commands: press X Y (finger down at, or moved to, a point; x -3..3, y -5..5), release, wait S (seconds)");
		continue;
	}
	Status();
}

void Status () {
	Console.WriteLine($"time {Time.time:0.00}  {game.currentState}  score '{game.score.ingameScore.text}'  {game.score.menuHighscore.text}  nuts {game.bonusNuts}  sets {game.obstacles.Cast<Transform>().Count()}");
}
