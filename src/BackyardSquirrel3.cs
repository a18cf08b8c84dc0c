/*
 * Controls the third backyard squirrel, which stays hidden until ActivateSquirrel plays a
 * fade-and-slide entrance and then behaves as a normal Squirrel. The readyToAct flag gates
 * UpdateNPC and TargetLogic, and RoomActivate uses it to choose between hiding the object and
 * showing it with targeting started. The flag is saved with the eating and pacified state so the
 * squirrel's entered status survives a reload. Apart from the start offset and slide time, it
 * matches the other backyard squirrels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;

public class BackyardSquirrel3 : Squirrel
{
    [System.Serializable]
    public class BackyardSquirrel3LoadPackage : EatingNPCLoadPackage
    {
        public bool isEating;
        public bool isPascified;
        public bool readyToAct;

        public BackyardSquirrel3LoadPackage(bool eating, bool pascified, bool ready)
            : base(eating, pascified)
        {
            isEating = eating;
            isPascified = pascified;
            readyToAct = ready;
        }
    }

    public static BackyardSquirrel3 instance;

    /// <summary>
    /// False until the entrance finishes or a loaded save sets it.
    /// </summary>
    private bool readyToAct = false;

    public override void Init(Room startingRoom, bool dynamicCreation)
    {
        instance = this;
        base.Init(startingRoom, dynamicCreation);
    }

    public override void RoomActivate()
    {
        base.RoomActivate();
        if (readyToAct == false)
        {
            gameObject.SetActive(false);
        }

        else
        {
            gameObject.SetActive(true);
            StartTargetingCheck();
        }
    }

    public void ActivateSquirrel()
    {
        gameObject.SetActive(true);
        // The object must be active before StartCoroutine can run the entrance.
        StartCoroutine(EntranceAnimation());
    }

    IEnumerator EntranceAnimation()
    {
        theAnimator.SetInteger("Direction", 3);
        theAnimator.SetFloat("Velocity", 1f);
        Vector3 spriteRest = theRenderer.transform.localPosition;
        Vector3 restScale = theRenderer.transform.localScale;
        Color restColor = theRenderer.color;
        // The entrance starts at (0, 1), half scale and transparent black, and tweens back to the
        // captured rest values.
        theRenderer.transform.localPosition = new Vector3(0f, 1f, 0f);
        theRenderer.transform.localScale = new Vector3(.5f, .5f, .5f);
        theRenderer.color = new Color(0f, 0f, 0f, 0f);
        theRenderer.transform.DOScale(restScale, .5f).SetEase(Ease.Linear);
        // The 0.7 s slide outlasts the 0.5 s wait, so for the last 0.2 s the squirrel is already
        // acting while it is still moving.
        theRenderer.transform.DOLocalMove(spriteRest, .7f, false).SetEase(Ease.Linear);
        theRenderer.DOColor(restColor, .2f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(.5f);
        theAnimator.SetFloat("Velocity", 0f);
        // Set before StartTargetingCheck so the gated TargetLogic passes on the first check.
        readyToAct = true;
        StartTargetingCheck();
        yield return null;
    }

    public override void UpdateNPC()
    {
        if (readyToAct == true)
        {
            base.UpdateNPC();
        }
    }

    protected override void TargetLogic()
    {
        if (readyToAct == true)
        {
            base.TargetLogic();
        }
    }

    public override NPCLoadPackage GetLoadPackage()
    {
        return new BackyardSquirrel3LoadPackage(isEating, isPascified, readyToAct);
    }

    public override void LoadPackageData(NPCLoadPackage package)
    {
        base.LoadPackageData(package);

        isEating = ((BackyardSquirrel3LoadPackage)package).isEating;
        isPascified = ((BackyardSquirrel3LoadPackage)package).isPascified;
        // A restored true value makes RoomActivate show the squirrel and start targeting instead
        // of leaving it hidden.
        readyToAct = ((BackyardSquirrel3LoadPackage)package).readyToAct;
    }

}
