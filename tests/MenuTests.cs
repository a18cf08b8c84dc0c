/*
 * Starts a World at the title menu, or at the intro, and drives the menu with axis taps and
 * presses. The last line on screen is taken as the current entry. The tests follow the intro into
 * the menu, visit Controls and Credits and come back, check a held stick, and quit.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void IntroEndsInTheTitleMenuOnAnyKey(){
		using (World w = new World("Intro")){
			w.Run("wait 60");
			Assert.Null(Object.FindObjectOfType<MainMenuManager>());
			w.Run("press INTERACT", "wait 30");
			Assert.Contains("> New Game", w.screen);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void ControlsAndCreditsReturnToTheTitle(){
		using (World w = new World()){
			// Two steps down from New Game reach Controls; in the quit test one step the other way
			// reaches Quit.
			w.Run("wait 30", "axis -1 1 VERTICAL", "axis -1 1 VERTICAL");
			Assert.Equal("> Controls", w.screen[w.screen.Count - 1]);
			w.Run("press INTERACT", "wait 30");
			Assert.True(GameObject.Find("Controls").activeSelf);
			Assert.Null(GameObject.Find("TitleScreen"));
			w.Run("press Escape", "wait 30");
			Assert.NotNull(GameObject.Find("TitleScreen"));

			w.Run("axis -1 1 VERTICAL", "press INTERACT", "wait 60");
			Assert.NotNull(GameObject.Find("Credits"));
			w.Run("wait 3000");
			Assert.Null(GameObject.Find("Credits"));
			Assert.NotNull(GameObject.Find("TitleScreen"));
			Assert.Empty(w.Errors());
		}
	}

	// With VERTICAL kept down as a button there are no press edges: only the stick's tilt past 0.8
	// moves the selection, once for each tilt.
	[Fact]
	public void EachTiltOfTheStickMovesTheSelectionOnce(){
		using (World w = new World()){
			w.Run("wait 30", "down VERTICAL", "wait 1", "axis -1 5 VERTICAL", "axis -1 5 VERTICAL", "up VERTICAL");
			Assert.Equal("> Controls", w.screen[w.screen.Count - 1]);
		}
	}

	[Fact]
	public void QuitEndsTheProgram(){
		using (World w = new World()){
			w.Run("wait 30", "axis 1 1 VERTICAL");
			Assert.Equal("> Quit", w.screen[w.screen.Count - 1]);
			// Run returns false once the program has ended.
			Assert.False(w.Run("press INTERACT"));
			Assert.True(Engine.quitRequested);
		}
	}
}
