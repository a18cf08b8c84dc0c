/*
 * Plays the opening plane dream cinematic, then hands control to the PlaneDream mini game. Play
 * turns on the UI camera's children except BlackSprite, creates two FMOD event instances and zooms
 * the cinematic camera in. It then finds scene children by exact name and starts the DreamSequence
 * coroutine. That coroutine builds one DOTween sequence on a 17-second timeline of parallax moves,
 * camera moves and timed callbacks. It waits for the player's final flight tween, fades out for a
 * second and calls CinematicComplete. A jump or interact press kills the sequence and completes
 * early, and OnDisable stops and releases both sounds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class PlaneDreamCinematic : Cinematic {

    private Transform cloudLineFar;
    private Transform cloudLineMid;
    private Transform cloudLineClose;
    private Transform cinCloudsFar;
    private Transform cinCloudsMid;
    private Transform cinCloudsClose;
    private Transform planeHolder;
    Sequence dreamSequence;
    Tween lastTween;
    private Transform treelineMat;
    private Camera cinematicCam;
    private Transform planeTransform;
    private GameObject fireRend;
    private Animator playerAnimator;
    private Transform playerTrans;

    FMOD.Studio.EventInstance engineBurstDistant;
    FMOD.Studio.EventInstance planeHumDistant;


    public override void Play(CinematicCallback theCallback)
    {
        base.Play(theCallback);
        // Reactivates every child of the main UI camera except BlackSprite, which is left as it
        // is.
        foreach (Transform child in MainUiCamera.instance.transform)
        {
            if (child.name != "BlackSprite")
            {
                child.gameObject.SetActive(true);
            }
        }
        engineBurstDistant = FMODUnity.RuntimeManager.CreateInstance("event:/Cinematic/OpeningDream/EngineBurstDistant");
        planeHumDistant = FMODUnity.RuntimeManager.CreateInstance("event:/Cinematic/OpeningDream/PlaneHumDistant");
        cinematicCam = CinematicCamera.instance.GetCamera();
        // Starts zoomed in, at orthographic size 1.5 and height 1.5; the sequence later pans down
        // and restores the starting size.
        cinematicCam.gameObject.transform.localPosition = new Vector3(0,1.5f,0);
        cinematicCam.orthographicSize = 1.5f;
        // Matches children by exact name. With no includeInactive argument, only active objects
        // are searched, and a missing name leaves its field null for the tweens below, so every
        // named child must exist and be active when Play runs.
        foreach (Transform child in this.transform.GetComponentsInChildren<Transform>())
        {
            if (child.name == "SkylineA")
            {
                treelineMat = child;
            }
            else if (child.name == "Plane")
            {
                planeTransform = child;
            }
            else if (child.name == "PlaneHolder")
            {
                planeHolder = child;
            }
            else if (child.name == "Fire Animation")
            {
                fireRend = child.gameObject;
                // Hidden until the TurnOnFire callback fires at 4 seconds.
                fireRend.SetActive(false);
            }
            else if (child.name == "Player")
            {
                playerTrans = child;
                playerAnimator = child.GetComponent<Animator>();
            }
            else if (child.name == "CloudLineFar")
            {
                cloudLineFar = child;
            }
            else if (child.name == "CloudLineMid")
            {
                cloudLineMid = child;
            }
            else if (child.name == "CloudLineClose")
            {
                cloudLineClose = child;
            }
            else if (child.name == "CinCloudsFar")
            {
                cinCloudsFar = child;
            }
            else if (child.name == "CinCloudsMid")
            {
                cinCloudsMid = child;
            }
            else if (child.name == "CinCloudsClose")
            {
                cinCloudsClose = child;
            }
        }
        planeHumDistant.start();
        MusicSelector.instance.StopTracks();
        MusicSelector.instance.PlayTrack(1, false);
        // The coroutine tweens the fields found above, so the name lookups must run before it
        // starts.
        StartCoroutine(DreamSequence());
    }

    IEnumerator DreamSequence()
    {
        // A zero-second wait still defers the sequence setup by at least one frame.
        yield return new WaitForSeconds(0f);
        // Starts the endless bobbing loop outside the sequence, so killing the sequence does not
        // stop it.
        TweenPlaneUp();

        // Created paused so that every Insert can be placed at an absolute time, in seconds from
        // the sequence start, before playback begins; inserts with overlapping times run together.
        dreamSequence = DOTween.Sequence().Pause();
        dreamSequence.Insert(0f, planeTransform.DOLocalMoveX(5f, 17f).SetEase(Ease.Linear));
        // The three cloud layers move different distances (0.75, 1.5 and 3) over the same 17
        // seconds, so nearer layers scroll faster for parallax.
        dreamSequence.Insert(0f, cinCloudsFar.DOLocalMoveX(-0.75f, 17f).SetEase(Ease.Linear));
        dreamSequence.Insert(0f, cinCloudsMid.DOLocalMoveX(-1.5f, 17f).SetEase(Ease.Linear));
        dreamSequence.Insert(0f, cinCloudsClose.DOLocalMoveX(-3f, 17f).SetEase(Ease.Linear));
        dreamSequence.InsertCallback(4f, TurnOnFire);
        // At 6 s the camera dips to y -2.5 over 1.4 s. From 8 s it rises to y -0.5 while the
        // orthographic size eases from 1.5 to the camera's starting size over 3 s.
        dreamSequence.Insert(6f, cinematicCam.gameObject.transform.DOLocalMoveY(-2.5f, 1.4f).SetEase(Ease.InOutSine));
        dreamSequence.Insert(8f, cinematicCam.gameObject.transform.DOLocalMove(new Vector3(0,-0.5f,0), 3f).SetEase(Ease.InOutSine));
        dreamSequence.Insert(8f, DOTween.To(() => cinematicCam.orthographicSize, x => cinematicCam.orthographicSize = x, CinematicCamera.instance.GetStartingSize(), 3f).SetEase(Ease.InOutSine));
        dreamSequence.InsertCallback(11f, SetCharacterToRun);
        dreamSequence.InsertCallback(11f, TweenRunSpeed);
        // From 11 s the ground-level layers scroll left with an InSine ease, starting slowly as
        // the run speeds up; the close cloud line travels 12 units against 4 for the far one.
        dreamSequence.Insert(11f, treelineMat.DOLocalMoveX(-1.4375f, 6f).SetEase(Ease.InSine));
        dreamSequence.Insert(11f, cloudLineFar.DOLocalMoveX(-4f, 6f).SetEase(Ease.InSine));
        dreamSequence.Insert(11f, cloudLineMid.DOLocalMoveX(-6f, 6f).SetEase(Ease.InSine));
        dreamSequence.Insert(11f, cloudLineClose.DOLocalMoveX(-12f, 6f).SetEase(Ease.InSine));
        dreamSequence.Insert(11f, planeHolder.DOLocalMoveX(-5f, 6f).SetEase(Ease.InSine));
        dreamSequence.InsertCallback(15f, SetCharacterJump);
        // The jump at 15 s drops the player over 0.25 s. At 15.25 s the player switches to flying
        // and launches toward (12, 3.5) over 0.75 s, ending at 16 s.
        dreamSequence.Insert(15f, playerTrans.DOLocalMoveY(-1.75f, 0.25f).SetEase(Ease.InOutSine));
        dreamSequence.InsertCallback(15.25f, SetCharacterFly);
        // Kept in a field so the coroutine can wait on it; it ends at 16 s, before the 17-second
        // cloud tweens finish.
        lastTween = playerTrans.DOLocalMove(new Vector3(12f,3.5f,0), 0.75f).SetEase(Ease.InQuad);
        dreamSequence.Insert(15.25f, lastTween);

        dreamSequence.Play();
        // Waits on this last tween rather than the whole sequence, so the fade starts at 16 s.
        yield return lastTween.WaitForCompletion();
        CinematicCamera.instance.ScreenFadeOut(1f);
        yield return new WaitForSeconds(1f);
        CinematicComplete();
    }

    /// <summary>
    /// TweenPlaneUp and TweenPlaneDown call each other on completion, bobbing the plane 0.08 units
    /// every 2 s with no end. Each offset is taken from the current y, and the Y tweens run
    /// alongside the sequence's X move.
    /// </summary>
    void TweenPlaneUp()
    {
        planeTransform.DOLocalMoveY(planeTransform.localPosition.y + 0.08f, 2f).OnComplete(TweenPlaneDown);
    }

    void TweenPlaneDown()
    {
        planeTransform.DOLocalMoveY(planeTransform.localPosition.y - 0.08f, 2f).OnComplete(TweenPlaneUp);

    }

    void TurnOnFire()
    {
        // Swaps the fading distant hum for the engine burst and shows the fire at the same moment.
        planeHumDistant.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        fireRend.SetActive(true);
        engineBurstDistant.start();
    }

    void SetCharacterToRun()
    {
        // These bools are set here and never cleared, so the animator controller's transitions
        // decide the flow from run to jump to fly.
        playerAnimator.SetBool(Animator.StringToHash("SetRun"), true);
    }

    void TweenRunSpeed()
    {
        // Starts the run at half speed and eases the animator back to normal speed over 3 s, from
        // 11 s to 14 s.
        playerAnimator.speed = 0.5f;
        DOTween.To(() => playerAnimator.speed, x => playerAnimator.speed = x, 1f, 3f);
    }

    void SetCharacterJump()
    {
        playerAnimator.SetBool(Animator.StringToHash("SetJump"), true);
        FMODUnity.RuntimeManager.PlayOneShot("event:/Player/Jump",transform.position);
    }

    void SetCharacterFly()
    {
        playerAnimator.SetBool(Animator.StringToHash("SetFly"), true);
        FMODUnity.RuntimeManager.PlayOneShot("event:/Cinematic/OpeningDream/PlayerFly",transform.position);
    }

    public override void CinematicComplete()
    {
        // Restores the camera before the mini game starts, then lets the base class finish.
        CinematicCamera.instance.ResetCamera();
        GamePanel.instance.PlayMiniGame("PlaneDream");
        base.CinematicComplete();
    }

    /// <summary>
    /// Jump/action or interact skips the cinematic and kills the sequence; each press calls
    /// CinematicComplete again, with no guard.
    /// </summary>
    void Update()
    {
        if (Input.GetButtonDown("JUMP/ACTION") || Input.GetButtonDown("INTERACT")){
            if (dreamSequence != null){
                dreamSequence.Kill();
            }
            CinematicComplete();
        }
    }

    void OnDisable()
    {
        // Stops both FMOD instances with a fade and releases them whenever this object is
        // disabled.
        engineBurstDistant.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        engineBurstDistant.release();
        planeHumDistant.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        planeHumDistant.release();
    }
}
