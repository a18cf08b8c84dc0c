using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// A game started the way the host starts it, in a fresh save folder, driven by the host's commands.
// What the player reads goes to screen, the game's log lines to log.
public class World : IDisposable {
	public readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	public readonly List<string> screen = new List<string>();
	public readonly List<string> log = new List<string>();
	public readonly Commands commands = new Commands();

	public World(string scene = "Main"){
		Game.Start(dataPath, scene);
		Debug.output = log.Add;
		commands.output = screen.Add;
	}

	// Runs host commands, one a line; false once the game has ended.
	public bool Run(params string[] lines){
		foreach (string line in lines){
			if (!commands.Run(line)){
				return false;
			}
		}
		return true;
	}

	// The lines that the engine logged as errors (exceptions in the game's code).
	public List<string> Errors(){
		return log.FindAll(l => l.Contains("Exception") || l.StartsWith("Error"));
	}

	// New Game from the title, the PlaneDream cutscene skipped; the mini-game is running.
	public void NewGame(){
		Run("wait 60", "press INTERACT", "wait 60", "press JUMP/ACTION", "wait 120");
	}

	// New Game, the dream ended at once through its own GameWin: the wake-up mini-game has begun.
	public void Dreamed(){
		NewGame();
		UnityEngine.Object.FindObjectOfType<PlaneDreamMiniGame>().GameWin();
		Run("wait 300");
	}

	// Taps JUMP/ACTION through the wake-up's four rounds, taps times a round, waiting after each.
	public void TapAwake(int taps, int wait){
		for (int round = 0; round < 4; round++){
			for (int i = 0; i < taps; i++){
				Run("press JUMP/ACTION");
			}
			Run("wait " + wait);
		}
	}

	public void Dispose(){
		Debug.output = Console.WriteLine;
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
	}
}
