using UnityEngine;

/// <summary>
/// Furniture that is both pushable and openable. It gives Trainers once and saves whether they were
/// taken and its position.
/// </summary>
public class MultiStateDraggable : MultiStateFurniture
{
    //Bool to know if we still have the item or not
    private bool dontHave = true;

    [System.Serializable]
    public class MultiStateDraggableLoadPackage : MultiStateFurniture.MultiStateFurnitureLoadPackage
    {
        public bool dontHave;
        public bool savedOnce2;
        public float posX;
        public float posY;

        public MultiStateDraggableLoadPackage(int theState, bool dontHaveState, bool savedOnce2State, float posXState, float posYState) : base(theState)
        {
            dontHave = dontHaveState;
            savedOnce2 = savedOnce2State;
            posX = posXState;
            posY = posYState;
        }
    }

    private bool savedOnce = false;

    private Rigidbody2D theRigidBody;

    //Sound things
    public FMODUnity.StudioEventEmitter[] soundEmitters;
    private bool dragging = false;

    public override void Init(Room theParent)
    {
        base.Init(theParent);

        // Always starts closed.
        GoToState(0);
        if (GetComponent<Rigidbody2D>() != null)
        {
            theRigidBody = GetComponent<Rigidbody2D>();
        }
    }

    //Get glitter
    public override void RoomAwake()
    {
        base.RoomAwake();


        // The "Savings" item is looked up each time the room wakes so the collider check after a
        // push has a current reference.
        GameObject hiddenSavingGlitter = GameObject.Find("Savings");

        if (hiddenSavingGlitter != null)
        {
            theSavings = hiddenSavingGlitter.GetComponent<HiddenUnderItem>();
        }

    }

    //Start of sound handling
    void Update()
    {
        //Feel free to tweak ranges that activate the sound it's difficult to say what range it'll stop perfectly
        if (theRigidBody.velocity.magnitude > 0.01f && dragging == false)
        {
            soundEmitters[0].Play();
            dragging = true;
        }
        else if (theRigidBody.velocity.magnitude < 0.01f && dragging == true)
        {
            soundEmitters[0].Stop();
            dragging = false;
        }
    }

    private bool soundStop = false;
    public Transform soundSoundSource;

    //Open current state door
    public override void InteractWith()
    {
        base.InteractWith();

        if (!soundStop)
        {
            FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/DrawOpen", soundSoundSource.position);
            soundStop = true;
        }

        //Close it after some time
        CancelInvoke("ReturnToClosed");
        Invoke("ReturnToClosed", 1.0f);

        

        //Doesn't have it giba it
        if (dontHave)
        {
            QuestManager.instance.CompleteObjective("Tying The Knot", "GetTrainers");
            Trainers addTrainers = new Trainers();
            if (InventoryManager.instance.AddItem(addTrainers, 1, true))
                dontHave = false;
        }

        //Open
        GoToState(1);
    }

    private void ReturnToClosed()
    {
        GoToState(0);

        FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/DrawClose", soundSoundSource.position);
        soundStop = false;
    }

    public override FurnitureLoadPackage GetLoadPackage()
    {

        // Only the position is saved here. Rotation is not saved.
        savedOnce = true;
        float posX, posY;
        posX = transform.localPosition.x;
        posY = transform.localPosition.y;
        

        return new MultiStateDraggableLoadPackage(currState, dontHave, savedOnce, posX, posY);
    }

    public override void LoadPackageData(FurnitureLoadPackage package)
    {
        base.LoadPackageData(package);

        dontHave = ((MultiStateDraggableLoadPackage)package).dontHave;

        //Get data
        savedOnce = ((MultiStateDraggableLoadPackage)package).savedOnce2;

        //Set Position on save, if first time then we will just start in the scene defaults
        if (savedOnce)
        {
            float posX, posY;
            posX = ((MultiStateDraggableLoadPackage)package).posX;
            posY = ((MultiStateDraggableLoadPackage)package).posY;

            //Set data
            transform.localPosition = new Vector3(posX, posY, 0.0f);
        }
    }

    private HiddenUnderItem theSavings;


    void OnCollisionEnter2D(Collision2D collision)
    {
        //Player is moving this object
        if (collision.gameObject.name == "Player")
        {
            if (gameObject.tag == "Heavy")
            {
                //Player is pushing a heavy object
                Player.instance.theAnimator.SetBool("PushHeavy", true);
                Player.instance.SetPlayerState(Player.PlayerState.PushHeavy);
            }
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        //Player is not moving this object
        if (collision.gameObject.name == "Player")
        {
            if (gameObject.tag == "Heavy")
            {
                //Player is no longer pushing a heavy object
                Player.instance.theAnimator.SetBool("PushHeavy", false);
                Player.instance.SetPlayerState(Player.PlayerState.Idle);

                // After a heavy push, the savings collider is switched off while its centre lies
                // under this object.
                if (theSavings != null)
                {
                    theSavings.SetColliderEnabled(!this.theCollider.OverlapPoint(theSavings.GetColliderCenterWorldPosition()));
                }
            }
        }
    }
}
