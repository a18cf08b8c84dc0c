/*
 * Shows a short-lived autosave tip: each call parents a new child object carrying AutosaveText,
 * which builds its own label, then flashes the whole panel from transparent to opaque.
 */
using UnityEngine;
using DG.Tweening;

public class AutosaveList : MonoBehaviour 
{
	#region VARIABLES
	
	public static AutosaveList instance;
	
	protected UIPanel		thePanel;
	#endregion
	
	#region INITIALISATION
	
	public void Init()
	{
		instance = this;
		
		thePanel = gameObject.GetComponent<UIPanel>();
	}
	#endregion
	//makes a label and makes it disapear back into the list
	public void AddAutosaveTip(string toAdd)
	{
		GameObject newAutosaveTipGO = new GameObject(toAdd);
		newAutosaveTipGO.layer = gameObject.layer;
		newAutosaveTipGO.transform.parent = transform;
		newAutosaveTipGO.transform.localScale = Vector3.one;
		newAutosaveTipGO.transform.localPosition = Vector3.zero;
		newAutosaveTipGO.name = toAdd;
		
		// Must come after the name is set, because AutosaveText reads gameObject.name when it is
		// enabled and destroys its object after 1.5 seconds.
		newAutosaveTipGO.AddComponent<AutosaveText>();
		
		thePanel.alpha = 0f;
		// Ease.Flash with these parameters flashes the alpha on its way to 1 over 1.5 seconds, the
		// same span the tip lives.
		DOTween.To(()=> thePanel.alpha, x=> thePanel.alpha = x, 1f, 1.5f).SetEase(Ease.Flash, 4, 0);
	}
}
