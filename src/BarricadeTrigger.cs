/*
 * Links a 2D trigger object to one objective of one quest and keeps that objective's completion in
 * step with a boolean state; Start caches the object's Collider2D.
 */
using UnityEngine;

public class BarricadeTrigger : MonoBehaviour {
	
	public string BarricadeKey;
	public string AssociatedQuest;

	public bool barricaded;

	public string barricadeName;

	public Collider2D theCollider;

	void Start () {

		theCollider = gameObject.GetComponent<Collider2D> ();
	}

	#region Barricade Manipulation

	/// <summary>
	/// Calls QuestManager only when the objective's current completion differs from newState, so
	/// setting the same state again does nothing.
	/// </summary>
	public virtual void SetObjective(bool newState) {
	
		if (newState) {
		
			if (!QuestManager.instance.GetQuestByName (AssociatedQuest).IsObjectiveComplete (BarricadeKey)) {
			
				QuestManager.instance.CompleteObjective (AssociatedQuest, BarricadeKey);
			}
		} else {
		
			if (QuestManager.instance.GetQuestByName (AssociatedQuest).IsObjectiveComplete (BarricadeKey)) {
			
				QuestManager.instance.UnCompleteObjective (AssociatedQuest, BarricadeKey);
			}
		}
	}

	public virtual void SetBarricadeName(string theBarricadeName) {
    
        barricadeName = theBarricadeName;
    
    }

	#endregion 

}
