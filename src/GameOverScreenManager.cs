/*
 * Shows a game-over screen by name and restarts the game on input. ShowGameOverScreen fades in,
 * destroys any previous screen, stops music and hum, removes the active zone and starts an async
 * prefab load. The loaded screen is parented here and drawn one panel depth above this one. A
 * jump, interact or click then fades out and reloads the Main scene, with a flag blocking repeat
 * requests.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameOverScreenManager : MonoBehaviour
{
	public static GameOverScreenManager instance;
	
	private GameOverScreen	activeScreen;
	
	/// <summary>
	/// Blocks a second reload: it is set when one starts and cleared after LoadScene is called.
	/// </summary>
	bool once;
	
	private UISprite backgroundSprite;
	public UISprite Background { get{return backgroundSprite; } }
	
	private UIPanel 		thePanel;
	
	public void Init()
	{
		instance = this;
		
		thePanel = gameObject.GetComponent<UIPanel>();
		gameObject.SetActive(false);
	}
	
	public void ShowGameOverScreen(string gameOverScreenName)
	{
		gameObject.SetActive(true);
		MainUiCamera.instance.ScreenFadeIn(1.0f);
		
		if(activeScreen != null)
			Destroy(activeScreen.gameObject);
		
		StartCoroutine(LoadGameOverScreenFromResourceAsync(gameOverScreenName));
		
		MusicSelector.instance.StopTracks();
		HumSelector.instance.StopHumPlayer();
		
		if (WorldManager.instance.GetActiveZone() != null)
			WorldManager.instance.GetActiveZone().RemoveZone();
	}
	
	System.Collections.IEnumerator LoadGameOverScreenFromResourceAsync(string gameOverScreenName)
	{
		// Loads from a Resources folder, so a name X loads the prefab at GameOverScreens/X.
		ResourceRequest request = Resources.LoadAsync<GameObject>("GameOverScreens/" + gameOverScreenName);
		
		yield return request;
		
		GameObject screenPrefab = request.asset as GameObject;
		GameObject screenObj = Instantiate(screenPrefab, Vector3.zero, Quaternion.identity);
		screenObj.name = screenPrefab.name;
		screenObj.transform.parent = transform;
		
		screenObj.transform.localScale = Vector3.one;
		screenObj.transform.localPosition = Vector3.zero;
		
		activeScreen = screenObj.GetComponent<GameOverScreen>();
		// One depth above the manager's panel, so the screen draws over the manager's own widgets.
		activeScreen.Display(thePanel.depth + 1);
	}
	
	private void Update()
	{
		if (Input.GetButtonDown("JUMP/ACTION") || Input.GetButtonDown("INTERACT"))
		{
			if (!once)
			{
				once = true;
				
				StartCoroutine(loadSceneOnce());
			}
		}
	}
	
	/// <summary>
	/// Clicks check once as the presses in Update do, so a click during a pending reload starts
	/// nothing.
	/// </summary>
	private void OnClick()
	{
		if (!once)
		{
			once = true;
			StartCoroutine(loadSceneOnce());
		}
	}
	
	System.Collections.IEnumerator loadSceneOnce()
	{
		MainUiCamera.instance.ScreenFadeOut(1.0f);
		yield return new WaitForSeconds(1);
		
		UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
		once = false;
	}
}
