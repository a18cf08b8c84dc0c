/*
 * Stages a scripted fence explosion: a squirrel runs out of the hole, steals from the player and
 * flees back through it. Afterwards the player can crawl through the hole to a game-over win
 * screen. Init collects the child renderers and hides the object. Explode reactivates it and
 * starts ExplosionRoutine, whose timed DOTween steps set the exploded flag that SetSpriteDepth
 * reads. InteractWith offers the crawl while "Into The Breach" is in progress. The exploded and
 * triggered flags and the shrapnel local positions are saved and restored through
 * FenceHoleLoadPackage.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class FenceHole : NPC
{
    /// <summary>
    /// Assigned in Init; other scripts reach the fence hole through it, for example to read
    /// Triggered.
    /// </summary>
    public static FenceHole instance;
    public bool Triggered
    {
        get { return triggered; }
    }
    /// <summary>
    /// Set in the inspector and enabled only during the squirrel sequence and the crawl-through.
    /// </summary>
    public SpriteRenderer HeaderRenderer;

    ParticleSystem gibs;
    ParticleSystemRenderer gibsRenderer;
    /// <summary>
    /// Indexed by the number in each child named ShrapnelN, so the children must be numbered 0 to
    /// 3.
    /// </summary>
    SpriteRenderer[] shrapnelRenderers = new SpriteRenderer[4];

    /// <summary>
    /// Found by name in OnEnable; when present, exploded shrapnel is sorted just above it.
    /// </summary>
    SpriteRenderer gardenRenderer;

    /// <summary>
    /// exploded turns true partway through ExplosionRoutine and switches the depth ordering.
    /// triggered turns true as soon as Explode runs.
    /// </summary>
    bool exploded = false;
    bool triggered = false;

    SpriteRenderer squirrelRenderer;
    Animator squirrelAnimator;

    SpriteRenderer bagRenderer;

    /// <summary>
    /// Hides the squirrel, bag and header whenever the room activates, so they only appear while a
    /// routine shows them.
    /// </summary>
    public override void RoomActivate()
    {
        base.RoomActivate();
        squirrelRenderer.enabled = false;
        bagRenderer.enabled = false;
        HeaderRenderer.enabled = false;
    }


    /// <summary>
    /// Runs each time the object is enabled, so the lookup is retried when Explode or a load
    /// re-enables it. If GardenBase is not found, the field keeps its previous value.
    /// </summary>
    void OnEnable()
    {
        GameObject tempGarden = GameObject.Find("GardenBase");
        if (tempGarden != null)
        {
            gardenRenderer = tempGarden.GetComponent<SpriteRenderer>();
        }
    }

    public override void Init(Room startingRoom, bool dynamicCreation)
    {
        instance = this;
        base.Init(startingRoom, dynamicCreation);
        foreach (Transform child in theTransform)
        {
            if (child.gameObject.name.StartsWith("Shrapnel"))
            {
                // Example: a child named Shrapnel2 gives index 2. A non-numeric suffix makes
                // int.Parse throw, and an index of 4 or more overflows the four-slot array.
                int shrapNumber = int.Parse(child.gameObject.name.Replace("Shrapnel", string.Empty));
                shrapnelRenderers[shrapNumber] = child.gameObject.GetComponent<SpriteRenderer>();
            }
        }
        // Transform.Find paths are relative to theTransform; a missing Gibs, FenceSquirrel/Sprite
        // or Bag child returns null and the .gameObject access throws.
        gibs = theTransform.Find("Gibs").gameObject.GetComponent<ParticleSystem>();
        gibsRenderer = gibs.gameObject.GetComponent<ParticleSystemRenderer>();

        squirrelRenderer = theTransform.Find("FenceSquirrel/Sprite").gameObject.GetComponent<SpriteRenderer>();
        squirrelAnimator = squirrelRenderer.gameObject.GetComponent<Animator>();

        bagRenderer = theTransform.Find("Bag").gameObject.GetComponent<SpriteRenderer>();
        bagRenderer.enabled = false;
        squirrelRenderer.enabled = false;
        HeaderRenderer.enabled = false;

        currentRoom.AddRendererToRoom(bagRenderer);
        currentRoom.AddRendererToRoom(squirrelRenderer);
        for (int i = 0; i < shrapnelRenderers.Length; i++)
        {
            currentRoom.AddRendererToRoom(shrapnelRenderers[i]);
        }

        // The fence hole stays hidden until Explode or a saved exploded state reactivates it.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Before the explosion, shrapnel is sorted one step above the fence sprite and the gibs two
    /// steps above it. After the explosion, shrapnel sits just above the garden when GardenBase was
    /// found, and the squirrel sits above the bag. Example: spriteDepth 10 gives shrapnel 11 and
    /// gibs 12 before, then bag 11 and squirrel 12 after.
    /// </summary>
    public override void SetSpriteDepth(int spriteDepth)
    {
        base.SetSpriteDepth(spriteDepth);
        if (exploded)
        {
            //don't use theRenderer cause we're bad at prefeb
            for (int i = 0; i < shrapnelRenderers.Length; i++)
            {
                if (gardenRenderer != null)
                {
                    shrapnelRenderers[i].sortingOrder = gardenRenderer.sortingOrder + 1;
                }
                else
                {
                    shrapnelRenderers[i].sortingOrder = spriteDepth + 1;
                }

            }
            squirrelRenderer.sortingOrder = spriteDepth + 2;
            bagRenderer.sortingOrder = spriteDepth + 1;

        }
        else
        {
            for (int i = 0; i < shrapnelRenderers.Length; i++)
            {
                shrapnelRenderers[i].sortingOrder = spriteDepth + 1;
            }
            gibsRenderer.sortingOrder = spriteDepth + 2;
        }

    }

    /// <summary>
    /// Marks the event triggered first, so later entries fail the Triggered check in
    /// SquirrelEventTrigger. It then reactivates the hidden object before starting the coroutine,
    /// because Unity cannot start a coroutine on an inactive object.
    /// </summary>
    public void Explode()
    {
        triggered = true;
        gameObject.SetActive(true);
        FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/FenceExplosion", transform.position);
        StartCoroutine(ExplosionRoutine());
    }

    /// <summary>
    /// Runs the cutscene as timed steps: about a second of flying shrapnel, the squirrel emerging,
    /// a run toward the player, a jump, a 2-second steal, a return to the hole, a 0.5-second fade
    /// and the closing dialog. Each wait matches its tween length, so changing one duration means
    /// changing both.
    /// </summary>
    IEnumerator ExplosionRoutine()
    {
        gibs.Play();
        for (int i = 0; i < shrapnelRenderers.Length; i++)
        {
            // Spreads the four pieces across x: piece i lands near -0.75 + 0.5i, that is -0.75,
            // -0.25, 0.25 and 0.75, with up to 0.1 of jitter. Each piece also drops between 0.5
            // and 1.5 units.
            Vector3 endPoint = new Vector3(-0.75f + 0.5f * i + Random.Range(-0.1f, 0.1f), Random.Range(-1.5f, -0.5f), 0);
            // Integer Random.Range(0, 2) returns 0 or 1, which picks the spin direction. The spin
            // is 180 to 540 degrees, and FastBeyond360 lets it pass a full turn.
            float rotation = (Random.Range(0, 2) == 0 ? -1 : 1) * Random.Range(180f, 540f);
            shrapnelRenderers[i].transform.DOMove(shrapnelRenderers[i].transform.position + endPoint, 1f).SetEase(Ease.OutQuad);
            shrapnelRenderers[i].transform.DORotate(new Vector3(0, 0, rotation), 0.9f, RotateMode.FastBeyond360);
        }

        yield return new WaitForSeconds(0.5f);
        Player.instance.ForceFacing(new Vector2(0, 1));

        yield return new WaitForSeconds(0.5f);
        // From here on, SetSpriteDepth uses the exploded ordering.
        exploded = true;

        squirrelAnimator.SetInteger("Direction", 3);
        squirrelAnimator.SetFloat("Velocity", 1);
        // The squirrel starts small, dark and half transparent at the hole. Over 0.25 seconds it
        // grows to full size and moves 0.25 below the hole, and it brightens after a 0.125-second
        // delay.
        squirrelRenderer.transform.localPosition = new Vector3(0, 0.125f, 0);
        squirrelRenderer.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        HeaderRenderer.enabled = true;

        squirrelRenderer.enabled = true;

        squirrelRenderer.color = new Color(0, 0, 0, 0.5f);
        squirrelRenderer.DOColor(Color.white, 0.125f).SetEase(Ease.Linear).SetDelay(0.125f);
        squirrelRenderer.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear);
        squirrelRenderer.transform.DOMove(theTransform.position + new Vector3(0f, -0.25f, 0f), 0.25f).SetEase(Ease.Linear);

        yield return new WaitForSeconds(0.25f);

        // The player point is read once, so both the run and the jump aim at where the player
        // stood at this moment.
        Vector3 playerPoint = Player.instance.GetColliderCenterWorldPosition();
        Vector3 delta = playerPoint - squirrelRenderer.transform.position;
        // Stops the squirrel up to 1.5 units short of the player. Example: a 4-unit gap gives a
        // 2.5-unit run lasting 1.25 seconds at speed 2. A gap under 1.5 makes delta zero, so the
        // run takes no time.
        delta -= delta.normalized * Mathf.Min(1.5f, delta.magnitude);

        // Only mostly horizontal runs switch to Direction 0; otherwise the Direction 3 set earlier
        // stays.
        if (Mathf.Abs(delta.x)> Mathf.Abs(delta.y))
        {
            squirrelAnimator.SetInteger("Direction", 0);
        }

        float distance = delta.magnitude;
        float squirrelSpeed = 2f;
        float moveTime = distance / squirrelSpeed;

        squirrelRenderer.transform.DOMove(squirrelRenderer.transform.position + delta, moveTime).SetEase(Ease.Linear);
        yield return new WaitForSeconds(moveTime);

        squirrelAnimator.SetBool("Jumping", true);
        // Finds the squirrel by GameObject name to reach its sound emitters, so the object must
        // stay named FenceSquirrel.
        Squirrel squirrelScript = GameObject.Find("FenceSquirrel").GetComponent<Squirrel>();
        squirrelScript.soundEmitters[0].Play();

        delta = playerPoint - squirrelRenderer.transform.position;
        // The jump stops 0.5 short of the saved player point. squirrelAnimator sits on the same
        // object as squirrelRenderer, so the next line moves the same transform.
        delta -= delta.normalized * Mathf.Min(0.5f, delta.magnitude);

        squirrelAnimator.transform.DOMove(squirrelRenderer.transform.position + delta, 0.125f).SetEase(Ease.Linear);

        yield return new WaitForSeconds(0.125f);

        // The squirrel stays hidden while the player plays the steal animation for 2 seconds.
        squirrelRenderer.enabled = false;
        HeaderRenderer.enabled = false;

        Player.instance.ForceFacing(new Vector2(-1, 0));
        Player.instance.SquirrelStealAnimation();

        yield return new WaitForSeconds(2f);

        squirrelRenderer.enabled = true;
        HeaderRenderer.enabled = true;
        Player.instance.StopSquirrelStealAnimation();
        squirrelAnimator.SetBool("Jumping", false);
        
        // Heads back at speed 2 to the point 0.25 below the hole where the squirrel first
        // appeared.
        delta = (theTransform.position + new Vector3(0f, -0.25f, 0f)) - squirrelRenderer.transform.position;
        moveTime = delta.magnitude / squirrelSpeed;

        // OnStart places and shows the bag, and OnUpdate keeps it above the squirrel on every
        // tween update.
        squirrelRenderer.transform.DOMove(squirrelRenderer.transform.position + delta, moveTime)
            .SetEase(Ease.Linear)
            .OnUpdate(CalculateBagPos)
            .OnStart(() => { CalculateBagPos(); ShowBag(); });

        // Direction 2 is used for mostly horizontal returns and 1 for mostly vertical ones.
        if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
        {
            squirrelAnimator.SetInteger("Direction", 2);
        }
        else
        {
            squirrelAnimator.SetInteger("Direction", 1);
        }

        yield return new WaitForSeconds(moveTime);

        // Over 0.5 seconds the squirrel and bag fade out and shrink to half size while the
        // squirrel slips to 0.1 above the hole, reversing how it came out.
        squirrelRenderer.DOColor(new Color(0, 0, 0, 0), 0.5f).SetEase(Ease.Linear);
        squirrelRenderer.transform.DOMove(theTransform.position + new Vector3(0f, 0.1f, 0f), 0.5f)
            .SetEase(Ease.Linear)
            .OnUpdate(CalculateBagPos);

        squirrelRenderer.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.5f);
        bagRenderer.DOColor(new Color(0, 0, 0, 0), 0.5f).SetEase(Ease.Linear);
        bagRenderer.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.5f);
        yield return new WaitForSeconds(0.5f);

        squirrelAnimator.SetFloat("Velocity", 0f);
        // AnimationComplete is passed to DisplayDialog rather than called here; it is what sets
        // isMedsDecreasing.
        DialogManager.instance.DisplayDialog("squirrelStolen", new Actor[] { Player.instance, this }, false, AnimationComplete, true);
        HeaderRenderer.enabled = false;

        yield return null;
    }

    /// <summary>
    /// Keeps the bag 0.4 units above the squirrel, scaled by the squirrel's x scale; at half scale
    /// the offset is 0.2.
    /// </summary>
    void CalculateBagPos()
    {
        bagRenderer.transform.position = squirrelRenderer.transform.position + new Vector3(0f, 0.4f, 0) * squirrelRenderer.transform.localScale.x;
    }

    void ShowBag()
    {
        bagRenderer.enabled = true;
    }

    void AnimationComplete()
    {
        PersistantStatsManager.instance.isMedsDecreasing = true;
    }

    /// <summary>
    /// Offers the crawl only to a living player while "Into The Breach" is in progress. If the
    /// explosion has happened but that quest is only available, the player is told to warn Mom
    /// first. In any other state, only the base interaction runs.
    /// </summary>
    public override void InteractWith()
    {
        base.InteractWith();

        if(Player.instance.GetPlayerState() != Player.PlayerState.Dead && 
            (QuestManager.instance.GetQuestByName("Into The Breach").CurrState == QuestState.InProgress))
        {
            // No hands control back to the player through DontGoThrough.
            ChoiceBox.instance.DisplayChoice("Go through the hole?",new ChoiceBox.ChoiceOption[]{
                new ChoiceBox.ChoiceOption("Yes" , GoThroughHole),
                new ChoiceBox.ChoiceOption("No" , DontGoThrough) }, false);
        }
        else if(QuestManager.instance.GetQuestByName("Into The Breach").CurrState == QuestState.Available 
                && triggered == true)
        {
            DialogManager.instance.DisplayDialog("shouldWarnMomFirst", new Actor[]{Player.instance},false, null, true);
        }
        
    }

    /// <summary>
    /// The player's state is checked again when Yes is chosen, and once more after the routine's
    /// 0.1-second wait.
    /// </summary>
    void GoThroughHole()
    {
        if (Player.instance.GetPlayerState() != Player.PlayerState.Dead)
        {
            StartCoroutine(GoThroughRoutine());
        }
    }

    /// <summary>
    /// Sets transitioning and shows the header while the player pushes, walks into the hole,
    /// shrinks to half size and fades out over 1 second. After 1.25 seconds it clears transitioning
    /// and shows the ThroughFenceWin game-over screen.
    /// </summary>
    IEnumerator GoThroughRoutine()
    {
        yield return new WaitForSeconds(0.1f);
        if (Player.instance.GetPlayerState() != Player.PlayerState.Dead)
        {
            HeaderRenderer.enabled = true;
            WorldManager.instance.transitioning = true;
            Player.instance.theAnimator.SetBool("PushHeavy", true);
            yield return new WaitForSeconds(0.25f);
            Player.instance.theAnimator.SetFloat("Speed", 1f);
            Player.instance.theAnimator.SetInteger("Direction", 1);
            Player.instance.transform.DOMove(theTransform.position + new Vector3(0, 0.125f, 0), 1f).SetEase(Ease.Linear);
            Player.instance.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 1f).SetEase(Ease.Linear);
            Player.instance.TweenColor(new Color(0, 0, 0, 0), 1f, Ease.Linear, 0f);
            yield return new WaitForSeconds(1.25f);

            WorldManager.instance.transitioning = false;
            Player.instance.theAnimator.SetFloat("Speed", 0f);
            GameOverScreenManager.instance.ShowGameOverScreen("ThroughFenceWin");
            yield return null;
        }
        
    }

    void DontGoThrough()
    {
        Player.instance.PlayerControlled = true;
    }

    /// <summary>
    /// Save data: both flags plus the shrapnel local positions, one entry per piece in
    /// shrapnelRenderers order.
    /// </summary>
    [System.Serializable]
    public class FenceHoleLoadPackage : NPCLoadPackage
    {
        public bool exploded;
        public bool triggered;
        public float[] shrapnelX;
        public float[] shrapnelY;

        public FenceHoleLoadPackage(bool isExploded, bool isTriggered,float[] theShrapnelX, float[] theShrapnelY) 
        {
            exploded = isExploded;
            triggered = isTriggered;
            shrapnelX = theShrapnelX;
            shrapnelY = theShrapnelY;
        }
    }

    /// <summary>
    /// Local positions are stored, so restored shrapnel keeps its offset from the fence hole.
    /// </summary>
    public override NPCLoadPackage GetLoadPackage()
    {
        float[] thisShrapnelX = new float[shrapnelRenderers.Length];
        float[] thisShrapnelY = new float[shrapnelRenderers.Length];

        for(int i = 0; i < shrapnelRenderers.Length; i++)
        {
            thisShrapnelX[i] = shrapnelRenderers[i].transform.localPosition.x;
            thisShrapnelY[i] = shrapnelRenderers[i].transform.localPosition.y;
        }

        return new FenceHoleLoadPackage(exploded, triggered, thisShrapnelX, thisShrapnelY);
    }

    /// <summary>
    /// Restores the flags. Only when exploded does it put each shrapnel piece back and reactivate
    /// the object; an unexploded hole stays hidden as Init left it. The package must be a
    /// FenceHoleLoadPackage whose arrays are at least as long as shrapnelRenderers, or the cast or
    /// indexing throws.
    /// </summary>
    public override void LoadPackageData(NPCLoadPackage package)
    {
        base.LoadPackageData(package);
        exploded = ((FenceHoleLoadPackage)package).exploded;
        triggered = ((FenceHoleLoadPackage)package).triggered;

        if (exploded)
        {
            float[] shrapnelX = ((FenceHoleLoadPackage)package).shrapnelX;
            float[] shrapnelY = ((FenceHoleLoadPackage)package).shrapnelY;

            for (int i = 0; i < shrapnelRenderers.Length; i++)
            {
                shrapnelRenderers[i].transform.localPosition = new Vector3(shrapnelX[i], shrapnelY[i], 0);
            }
            gameObject.SetActive(true);
        }
    }
}
