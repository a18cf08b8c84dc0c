/*
 * Keeps one persistent platform holder. The first instance survives scene loads and copies its
 * platform, chosen in the inspector, into the static CURRENT; later copies destroy themselves.
 */
using UnityEngine;

public class RunningPlatformManager : MonoBehaviour {
	public enum platforms { STEAM, ANDROID, IOS, WINDOWS_PHONE };
	public static RunningPlatformManager instance;
	public platforms currentPlatorm;

	public static platforms CURRENT;
	
	
	void Awake() {
		if(instance != null){
			Destroy(gameObject);
		} else{
			instance = this;
			CURRENT = currentPlatorm;
			DontDestroyOnLoad (gameObject);
		}
	}
}
