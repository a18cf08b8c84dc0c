/*
 * Builds a small white label anchored bottom-right that shows its GameObject's name when enabled,
 * then destroys the whole GameObject after 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

/*	
	Autosave text settings file.
 */
 
public class AutosaveText : MonoBehaviour 
{
	protected UILabel	autosaveLabel;
	
	private void OnEnable()
	{
		// The GameObject name becomes the text, so the creator must name the object before adding
		// this component.
		Init(gameObject.name);
		StartCoroutine(destroyLabel());
	}

    public virtual void Init(string theName)
    {
		autosaveLabel = NGUITools.AddChild<UILabel>(gameObject);
        autosaveLabel.ambigiousFont = VisualBank.instance.inGameUIFont;
        autosaveLabel.pivot = UIWidget.Pivot.BottomRight;
        autosaveLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        autosaveLabel.width = 90;
        autosaveLabel.fontSize = 12;
        autosaveLabel.keepCrispWhenShrunk = UILabel.Crispness.Always;
        autosaveLabel.text = theName;
        autosaveLabel.color = new Color(1f, 1f, 1f);
        autosaveLabel.transform.localPosition = Vector3.zero;
	}
	
	System.Collections.IEnumerator destroyLabel()
	{
		yield return new WaitForSeconds(1.5f);
		
		// Destroys the owning object, and the child label goes with it.
		Destroy(gameObject);
	}
}
