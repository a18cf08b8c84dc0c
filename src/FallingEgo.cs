/*
 * Moves an ego through three states: falling free, flying to the end of the player's chain, and
 * hinged to it. While falling, a trigger contact with the living player or an anchored ego
 * registers it in the chain at once. Update then flies it toward the chain's former tail and
 * hinges it there on arrival. Detatch resets the joint and physics to falling and blocks
 * re-catching for half a second. Init must run first, because every other method uses the
 * components it caches.
 */
using UnityEngine;

public class FallingEgo : MonoBehaviour {
    public enum EgoState{Falling, MovingToAnchor, Anchored} // Anchored has a hingejoint with 0 limits, and its anchor is the attach point by the players.  If a larger ego it is connected to itself, otherwise its the player.  Player has their own joint so doesnt need more.

    private HingeJoint2D theHingeJoint;
    private Rigidbody2D theRigidBody;
    private Animator theAnimator;
    private FMODUnity.StudioEventEmitter egoSound;

    private DistanceJoint2D theDistanceJoint;
    private Rigidbody2D attatchedBody;

    /// <summary>
    /// False for half a second after Detatch, so an ego just knocked loose is not caught again at
    /// once.
    /// </summary>
    private bool canReattatch = true;

    private EgoState currState;

    public Rigidbody2D RigidBody2D{get{return theRigidBody;}}
    public EgoState CurrState{get{return currState;}}

    public void Init(){
        egoSound = GetComponent<FMODUnity.StudioEventEmitter>();
        theRigidBody = gameObject.GetComponent<Rigidbody2D>();
        theHingeJoint = gameObject.GetComponent<HingeJoint2D>();
        theAnimator = gameObject.GetComponent<Animator>();
        theDistanceJoint = gameObject.GetComponent<DistanceJoint2D>();
        currState = EgoState.Falling;
    }

    void OnTriggerEnter2D(Collider2D other){
        if(currState == EgoState.Falling && canReattatch){
            DreamPlayer toAttachTo = other.gameObject.GetComponent<DreamPlayer>();
            FallingEgo otherEgo = other.gameObject.GetComponent<FallingEgo>();
            if((toAttachTo != null && !toAttachTo.PlayerDied) || (otherEgo != null && otherEgo.currState == EgoState.Anchored)){
                theAnimator.SetTrigger("StartFly");
                // The target is the chain's tail, not the object touched, so touching any anchored
                // ego still appends at the end. It is read before AddEgoToChain, so the ego never
                // targets itself.
                attatchedBody = DreamPlayer.instance.GetConnectingRigidbody();
                currState = EgoState.MovingToAnchor;
                DreamPlayer.instance.AddEgoToChain(this);
            }
        }
    }

    void AttatchToRigidBody(Rigidbody2D toAttachTo){
        currState = EgoState.Anchored;
        theHingeJoint.enabled = true;
        theHingeJoint.connectedBody = toAttachTo;
        // Anchor offsets are chosen by the connected object's name. A body with any other name
        // keeps the joint's current anchors.
        if(theHingeJoint.connectedBody.name == "Player") {
            theHingeJoint.anchor = new Vector2(0.15f, 0.3f);
            theHingeJoint.connectedAnchor = new Vector2(-0.4f, -0.2f);// Connected to player
        }else if(theHingeJoint.connectedBody.name == "FallingEgo(Clone)"){
            theHingeJoint.anchor = new Vector2(0.15f, 0.3f);
            theHingeJoint.connectedAnchor = new Vector2(-0.3f, -0.18f); // Connected to another ego
        }
        FMODUnity.RuntimeManager.PlayOneShot("event:/MiniGames/PlaneDream/CloneCatch", transform.position);
        // Snaps onto the target, then takes heavier, more damped physics than the 0.01 mass used
        // while falling.
        transform.position = toAttachTo.transform.position;
        theRigidBody.mass = 0.4f;
        theRigidBody.drag = 6f;
        theRigidBody.angularDrag = 8f;
    }

    public void HitByDebrisOrFire(){
        if(currState==EgoState.Anchored && !DreamPlayer.instance.PlayerWon){
            Detatch();
            DreamPlayer.instance.DetatchEgo(this);
        }
    }

    public void Detatch(){
        Invoke("EnableReattatch", 0.5f);
        canReattatch = false;
        theHingeJoint.enabled = false;
        theHingeJoint.connectedBody = null;
        // The ego is set upright with rotation frozen while falling, and rotation is unfrozen only
        // when it reaches its anchor.
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        theRigidBody.freezeRotation = true;
        theRigidBody.AddForce(Random.insideUnitCircle * 2f);
        theRigidBody.mass = 0.01f;
        theRigidBody.drag = 2f;
        theRigidBody.angularDrag = 0.35f;
        theRigidBody.gravityScale = 1f;
        currState = EgoState.Falling;
        theAnimator.SetTrigger("StartFall");
        egoSound.Play();
    }

    private void EnableReattatch(){
        canReattatch = true;
    }

    void Update(){
        if(currState == EgoState.MovingToAnchor){
            // The target point is re-read every frame, so the ego follows the body as it moves.
            Vector3 connectionPoint = attatchedBody.transform.position + new Vector3(-0.5f, -0.5f); // offset, dont come in exactly overtop of the guy
            Vector3 toConnectionPoint = connectionPoint - transform.position;
            // A squared distance of 0.01 means within 0.1 units. Otherwise the ego moves toward
            // the point at 10 units per second.
            if(toConnectionPoint.sqrMagnitude <= 0.01f){
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                theRigidBody.freezeRotation = false;
                AttatchToRigidBody(attatchedBody);
            }else{
                transform.position += (toConnectionPoint.normalized * 10 * Time.deltaTime);
            }
        }
    }
}
