/*
 * Singleton controls screen that pauses the day-night clock while it is open and zooms in from
 * near-zero scale over half a second with a menu sound. Pressing Escape closes it, restarts the
 * meds decrease and gives control back to the player.
 */
using UnityEngine;
using DG.Tweening;

/*	
	Infinite Guardians - Controls screen code.
 */
 
public class ControlsScreen : MonoBehaviour
{
	public static ControlsScreen instance;
	
	private bool isMenuOpen;
	public bool IsMenuOpen { get{return isMenuOpen; } }
	
	public void Init()
	{
		instance = this;
		gameObject.SetActive(false);
	}
	
	public void Update()
	{
		if (isMenuOpen && Input.GetKeyDown("escape"))
		{
			CloseMenu();
			PersistantStatsManager.instance.isMedsDecreasing = true;
			Player.instance.PlayerControlled = true;
		}
	}
	
	public void OpenMenu()
	{
		Vector3 scaleTo = new Vector3(1, 1, 1);
		Vector3 scaleFrom = new Vector3(0.001f, 0.001f, 0.001f);
		
		isMenuOpen = true;
		DayNightManager.instance.SetIsTimeProgressing(false);
		
		// Scale is set before activation so the first visible frame is already tiny.
		transform.localScale = scaleFrom;
		gameObject.SetActive(true);
		
		transform.DOScale(scaleTo, 0.5f);
		
		FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/MenuZoom", new Vector3(0,0,0));
	}
	
	public void CloseMenu()
	{
		isMenuOpen = false;
		DayNightManager.instance.SetIsTimeProgressing(true);
		gameObject.SetActive(false);
	}
}
