using UnityEngine;
using System.Collections;

public class ScalesCinematic : Cinematic {
    public override void Play(CinematicCallback theCallback)
	{
		base.Play(theCallback);
        // Pauses the meds decrease for the time of this scene.
        PersistantStatsManager.instance.isMedsDecreasing = false;
        CinematicCamera.instance.ResetCamera();
	}

    void Update()
    {
        if (Input.GetButtonDown("JUMP/ACTION") || Input.GetButtonDown("INTERACT"))
        {
            // Each press starts another fade coroutine; the first to end switches to the world
            // state, which deactivates this scene and stops the others, so it completes once.
            StartCoroutine(FadeEndCinematic());
        }
    }

    IEnumerator FadeEndCinematic()
    {
        CinematicCamera.instance.ScreenFadeOut(0.5f);
        yield return new WaitForSeconds(0.5f);
        CinematicComplete();
    }

    public override void CinematicComplete()
    {
        // Hands control back to the world before base completion.
        GamePanel.instance.SwitchToWorldState();
        base.CinematicComplete();
    }
}
