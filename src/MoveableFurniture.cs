/*
 * Furniture the player can push around. Its physics mass changes with the player's strength while
 * they touch it, a drag sound loops while it moves, and its position and rotation are saved once
 * the first save has happened. Collisions with the object named "Player" start and stop a
 * per-frame mass update coroutine and, for objects tagged "Heavy", switch the player into and out
 * of the heavy-push state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoveableFurniture : Furniture
{
    [System.Serializable]
    public class MoveableFurnitureLoadPackage : FurnitureLoadPackage
    {
        /// <summary>
        /// True once this object has produced a save package; loading applies the stored transform
        /// only when it is set.
        /// </summary>
        public bool savedOnce2;
        public float posX;
        public float posY;
        public float rotZ;

        public MoveableFurnitureLoadPackage(bool savedOnce2State, float posXState, float posYState, float rotZState)
        {
            savedOnce2 = savedOnce2State;
            posX = posXState;
            posY = posYState;
            rotZ = rotZState; 
        }
    }

    //Sound things
    public FMODUnity.StudioEventEmitter[] soundEmitters;
    /// <summary>
    /// Tracks whether the drag sound is playing, so Play and Stop are each called once per start
    /// and stop of movement.
    /// </summary>
    private bool dragging = false;

    private bool savedOnce = false;
    /// <summary>
    /// Can be set in the inspector; Init replaces it with a Rigidbody2D on this object when there
    /// is one.
    /// </summary>
    public Rigidbody2D theRigidBody;
    /// <summary>
    /// Base mass captured in Init, which every strength-scaled mass is computed from.
    /// </summary>
    private float orginalMass;
    /// <summary>
    /// Handle to the running UpdateMass coroutine, kept so that at most one runs at a time.
    /// </summary>
    private Coroutine massRoutine;

    public override void Init(Room theParent)
    {
        base.Init(theParent);

        // If no Rigidbody2D is found here, the inspector-assigned body must already be set, or
        // reading its mass below fails.
        if (GetComponent<Rigidbody2D>() != null)
        {
            theRigidBody = GetComponent<Rigidbody2D>();
        }

        // Read after the body is chosen, so it reflects whichever Rigidbody2D is used.
        orginalMass = theRigidBody.mass;
    }

    //Start of sound handling
    void Update()
    {
        //Feel free to tweak ranges that activate the sound it's difficult to say what range it'll stop perfectly
        if(soundEmitters.Length > 0)
        {
            // 0.01 is the speed threshold for counting the object as moving. Only the first
            // emitter in the array is used.
            if (theRigidBody.velocity.magnitude > 0.01f && dragging == false)
            {
                soundEmitters[0].Play();
                dragging = true;
            }
        }
        if (soundEmitters.Length > 0)
        {
            // Stops the loop once speed falls below the same threshold.
            if (theRigidBody.velocity.magnitude < 0.01f && dragging == true)
            {
                soundEmitters[0].Stop();
                dragging = false;
            }
        }
    }

    public override FurnitureLoadPackage GetLoadPackage()
    {
        //Save spot
        savedOnce = true;
        // Saves local position and the z rotation only, since the object moves in 2D.
        float posX, posY, rotZ;
        posX = transform.localPosition.x;
        posY = transform.localPosition.y;
        rotZ = transform.localEulerAngles.z;

        //Save data
        return new MoveableFurnitureLoadPackage(savedOnce, posX, posY, rotZ);
    }

    public override void LoadPackageData(FurnitureLoadPackage package)
    {
        base.LoadPackageData(package);

        //Get data
        savedOnce = ((MoveableFurnitureLoadPackage)package).savedOnce2;

        //Set Position on save, if first time then we will just start in the scene defaults
        if (savedOnce)
        {
            float posX, posY, rotZ;
            posX = ((MoveableFurnitureLoadPackage)package).posX;
            posY = ((MoveableFurnitureLoadPackage)package).posY;
            rotZ = ((MoveableFurnitureLoadPackage)package).rotZ;

            //Set data
            transform.localPosition = new Vector3(posX, posY, 0.0f);
            // z position and x/y rotation are forced to 0 when restoring.
            transform.localEulerAngles = new Vector3(0.0f, 0.0f, rotZ);
        }
    }

    /// <summary>
    /// Runs every frame until stopped, so strength changes take effect at once. Example: original
    /// mass 10 and strength 50 give 10 × 1.5 = 15; strength 100 gives 10.
    /// </summary>
    private IEnumerator UpdateMass()
    {
        while (true)
        {
            //Player strength

            theRigidBody.mass = orginalMass * ((200 - Player.instance.playerStrength) * 0.01f);

            // Waits one frame between updates.
            yield return null;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        //Player is moving this object
        if (collision.gameObject.name == "Player" && Player.instance.GetPlayerState() != Player.PlayerState.Drag)
        {
            // Stops any earlier coroutine before starting a new one, so repeated contacts don't
            // stack updaters.
            if (massRoutine != null)
            {
                StopCoroutine(massRoutine);
            }
            massRoutine = StartCoroutine(UpdateMass());
            // Only objects tagged "Heavy" switch the player into the heavy-push animation and
            // state.
            if (gameObject.tag == "Heavy")
            {
                //Player is pushing a heavy object
                Player.instance.theAnimator.SetBool("PushHeavy", true);
                Player.instance.SetPlayerState(Player.PlayerState.PushHeavy);
            }
        }
    }

    /// <summary>
    /// Ignored while the player is in the Drag state, just like OnCollisionEnter2D.
    /// </summary>
    void OnCollisionExit2D(Collision2D collision)
    {
        //Player is not moving this object
        if (collision.gameObject.name == "Player" && Player.instance.GetPlayerState() != Player.PlayerState.Drag)
        {
            if (massRoutine != null)
            {
                StopCoroutine(massRoutine);
                // Cleared so the next contact starts fresh.
                massRoutine = null;
            }
            if (gameObject.tag == "Heavy")
            {
                //Player is no longer pushing a heavy object
                Player.instance.theAnimator.SetBool("PushHeavy", false);
                // The player is set to Idle whenever contact with a Heavy object ends.
                Player.instance.SetPlayerState(Player.PlayerState.Idle);
            }
        }
    }
}
