/*
 * Initialises the world's child systems in a fixed order: pathfinding, WorldManager, NPCManager,
 * Glasses, Player and GameCamera, each found by name directly under this object.
 */
using UnityEngine;

public class WorldState : GameState {
	
	public override void Init(){
		
		base.Init();
		theTransform.Find("Pathfinding").gameObject.GetComponent<PathfindingManager>().Init();
		theTransform.Find("WorldManager").gameObject.GetComponent<WorldManager>().Init();
		theTransform.Find("NPCManager").gameObject.GetComponent<NPCManager>().Init();
		theTransform.Find("Glasses").gameObject.GetComponent<Glasses>().Init();
		theTransform.Find("Player").gameObject.GetComponent<Player>().Init();
		theTransform.Find("GameCamera").gameObject.GetComponent<GameCamera>().Init();
		
	}
	

}
