/*
 * Switches among child game states, keeping at most one active. Awake registers each child
 * GameState under its GameObject name, initializes it and hides it, then hides the panel until
 * StartGame or LoadGame shows it. The switch methods deactivate the current state, set the in-game
 * UI and activate the named state. For cinematics and mini-games, they then cast the state to call
 * its play method.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamePanel : MonoBehaviour
{
	public static GamePanel instance;

	Dictionary<string, GameState> gameStates = new Dictionary<string, GameState>();
	GameState activeState;
	QuestManager questManager;

	void Awake()
	{
		instance = this;
		GameState[] states = gameObject.GetComponentsInChildren<GameState>();
		for (int i = 0; i < states.Length; i++)
		{
			// Dictionary.Add throws on a duplicate name. The switch methods look up fixed names,
			// so the children must include CinematicState, MiniGameState and WorldState.
			gameStates.Add(states[i].gameObject.name, states[i]);
			states[i].Init();
			states[i].gameObject.SetActive(false);
		}
		gameObject.SetActive(false);
	}

	public void StartGame()
	{
		MainUiCamera.instance.UICamListenerOFF();

		gameObject.SetActive(true);

		questManager = new QuestManager();
        WorldManager.instance.SetupDeathStat();
		PlayCinematic("PlaneDream", null);
	}

	public void LoadGame()
	{
		gameObject.SetActive(true);
		MainUiCamera.instance.UICamListenerOFF();
		questManager = new QuestManager();
		SwitchToWorldState();
		WorldManager.instance.LoadGame();
		InGameUI.instance.TurnOnUI();
	}

	public void PlayCinematic(string cinematicName, Cinematic.CinematicCallback theCallback)
	{
		if (activeState != null)
		{
			activeState.gameObject.SetActive(false);
		}

		InGameUI.instance.TurnOffUI();
		activeState = gameStates["CinematicState"];
		activeState.gameObject.SetActive(true);
		( ( CinematicState ) activeState ).PlayCinematic(cinematicName, theCallback);
	}

	public void PlayMiniGame(string miniGameName)
	{
		if (activeState != null)
		{
			activeState.gameObject.SetActive(false);
		}


		InGameUI.instance.TurnOffUI();
		activeState = gameStates["MiniGameState"];
		activeState.gameObject.SetActive(true);
		( ( MiniGameState ) activeState ).PlayMiniGame(miniGameName);
	}

	public void SwitchToWorldState()
	{
		if (activeState != null)
		{
			activeState.gameObject.SetActive(false);
		}

		InGameUI.instance.TurnOnUI();
		activeState = gameStates["WorldState"];
		activeState.gameObject.SetActive(true);
	}
}
