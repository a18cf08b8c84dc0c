using UnityEngine;

// What Unity keeps in the project settings: the Input Manager's names, the layers.
// Tags (Player, Heavy, LightningStrike) need no registry here. Script execution order is kept by
// the order in which MainScene creates its objects (VisualBank, PersistantStatsManager and
// DayNightManager before GamePanel).
public static class Settings {
	// Every name src passes to Input.GetButton*/GetAxis*. HORIZONTAL and VERTICAL are read both ways.
	public static readonly string[] Buttons = {
		"HORIZONTAL", "VERTICAL", "RUN", "JUMP/ACTION", "DEFEND", "INTERACT", "INVENTORY",
		"OPTIONS SCREEN", "QUEST LOG", "CONTROLS", "QUIT GAME",
		"USE ITEM", "EQUIP ITEM", "COMBINE ITEM", "THROW ITEM"
	};
	public static readonly string[] Axes = { "HORIZONTAL", "VERTICAL" };

	public static void Apply(){
		Input.DefineButtons(Buttons);
		Input.DefineAxes(Axes);
		LayerMask.Define("NPC", 8);
		LayerMask.Define("Interactable", 9);
	}
}
