/*
 * Steers the player body from axis input and keeps the ordered chain of egos it has caught. Init
 * sets the static instance, which FallingEgo and DreamPlane use to reach the player. Egos add
 * themselves through AddEgoToChain, and the last one in the chain becomes the body the next ego
 * hinges to. Debris and fire hits strip the chain from its first link, and a chances count decides
 * when a debris hit ends the game. Update completes or reverts the rescue objective as the chain
 * crosses 10 egos.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DreamPlayer : MonoBehaviour {

    public static DreamPlayer instance;
    private Transform theTransform;
    private Rigidbody2D theRigidBody;
    public Animator theAnimator;
    /// <summary>
    /// Starts at 2: two debris hits are absorbed, and a hit that arrives with chances at 0 sends
    /// the player falling and ends the game.
    /// </summary>
    private int chances = 2;
    private bool dreamPlayerControlled = true;
    public Rigidbody2D RigidBody2D{ get{return theRigidBody;} }
    public bool DreamPlayerControlled{ get{return dreamPlayerControlled;} set{dreamPlayerControlled = value;}}

    private float speed = 20f;

    private List<FallingEgo> connectedEgos = new List<FallingEgo>();
    private ParticleSystem smokeTrail;
    private bool completeOnce;
    private bool playerDied;
    private bool playerWon;
    private PlaneDreamMiniGame theMaster;

    public bool invunerable;

    public bool PlayerDied{ get{return playerDied;} set{playerDied = value;} }
    public bool PlayerWon{ get{return playerWon;} set{playerWon = value;} }

    public void Init(PlaneDreamMiniGame _master){
        theMaster = _master;
        instance = this;
        theTransform = transform;
        theRigidBody = gameObject.GetComponent<Rigidbody2D>();
        theAnimator = gameObject.GetComponent<Animator>();
        smokeTrail = gameObject.GetComponent<ParticleSystem>();
    }

    private void Update(){
        Vector2 direct = Vector2.zero;
        if(dreamPlayerControlled){
            // A direction counts when its button is held with a matching raw sign, or when the
            // smoothed axis passes 0.15. Opposite directions cancel in the sum.
            if((Input.GetButton("HORIZONTAL") && Input.GetAxisRaw("HORIZONTAL") < 0) || Input.GetAxis("HORIZONTAL") <= -0.15f){
                direct += Vector2.left;
            }
            if((Input.GetButton("HORIZONTAL") && Input.GetAxisRaw("HORIZONTAL") > 0) || Input.GetAxis("HORIZONTAL") >= 0.15f){
                direct += Vector2.right;
            }
            if((Input.GetButton("VERTICAL") && Input.GetAxisRaw("VERTICAL") > 0) || Input.GetAxis("VERTICAL") >= 0.15f){
                direct += Vector2.up;
            }
            if((Input.GetButton("VERTICAL") && Input.GetAxisRaw("VERTICAL") < 0) || Input.GetAxis("VERTICAL") <= -0.15f){
                direct += Vector2.down;
            }
            if(direct != Vector2.zero){
                // Normalizing makes diagonal acceleration match straight acceleration, at 20
                // units/s added per second of held input.
                direct.Normalize();
                theRigidBody.velocity += direct * Time.deltaTime * speed;
            }

            // Update inclination:
            Vector2 velocity = theRigidBody.velocity;
            // Tilt maps vertical speed from -12.5..12.5 onto -25..25 degrees. Lerp clamps t, so
            // steeper motion stays at the limit; y=6.25 gives t=0.75 and 12.5 degrees.
            theTransform.localEulerAngles = new Vector3(0f, 0f, Mathf.Lerp(-25f, 25f, ((velocity.y + 12.5f) / 25f)));
        }

        if(playerDied){
            // After death or a win, a fixed velocity change is added each frame while the player
            // falls or rises.
            theRigidBody.velocity += Vector2.down / 6f;
        }else if(playerWon){
            theRigidBody.velocity += Vector2.up / 12f;
            theRigidBody.velocity += Vector2.right / 4f;
            Vector2 velocity = theRigidBody.velocity;
            theTransform.localEulerAngles = new Vector3(0f, 0f, Mathf.Lerp(-25f, 25f, ((velocity.y + 12.5f) / 25f)));
        }

        // Query quest to complete if all egos are collected:
        if(connectedEgos.Count >= 10 && !completeOnce){
            QuestManager.instance.CompleteObjective("Save Yourself", "RescueEgos");
            completeOnce = true;
        }else if(connectedEgos.Count < 10 && completeOnce){
            QuestManager.instance.UnCompleteObjective("Save Yourself", "RescueEgos");
            completeOnce = false;
        }
    }

    public void AddEgoToChain(FallingEgo toAdd){
        connectedEgos.Add(toAdd);

    }

    public Rigidbody2D GetConnectingRigidbody(){
        // With an empty chain, the first ego hinges directly to the player's own body.
        if(connectedEgos.Count == 0){
            return theRigidBody;
        }else{
            return connectedEgos[connectedEgos.Count-1].RigidBody2D;
        }
    }

    public int GetConnectedEgoCount(){
        return connectedEgos.Count;
    }

    public void DetatchEgo(FallingEgo toDetatch){
        if(connectedEgos.Contains(toDetatch)){
            int detatchedIndex = connectedEgos.IndexOf(toDetatch);
            // Losing the first link drops the whole chain, so the player gets 0.25 s of
            // invulnerability.
            if(detatchedIndex == 0){
                invunerable = true;
                Invoke("MakeVunerable", 0.25f);
            }
            // Links after the given ego are detached, and RemoveRange drops them together with it.
            // For example, detaching index 2 of 5 detaches 3 and 4 and leaves 2 in the list. The
            // given ego is not detached here, so callers call its Detatch first.
            for(int i=detatchedIndex+1; i < connectedEgos.Count; i++){
                connectedEgos[i].Detatch();
            }
            connectedEgos.RemoveRange(detatchedIndex, connectedEgos.Count-detatchedIndex);
        }
    }

    public void HitByDebris(){
        // With egos attached, a hit strips the chain and uses up a chance. Without egos, a
        // surviving hit also stuns control for 0.25 s.
        if(connectedEgos.Count > 0 && !playerWon){
            connectedEgos[0].Detatch();
            DetatchEgo(connectedEgos[0]);
            if(chances > 0){
                invunerable = true;
                Invoke("MakeVunerable", 0.25f);
                chances--;
                // The large random force knocks the player away from the impact.
                theRigidBody.AddForce(Random.insideUnitCircle * 120000f);
            }else if(chances <= 0){
                instance.theAnimator.SetBool("Falling", true);
                theRigidBody.freezeRotation = false;
                theRigidBody.AddForce(Random.insideUnitCircle * 120000f);
                theRigidBody.AddTorque(Random.Range(-25f, 25f), ForceMode2D.Impulse);
                theMaster.GameOverAnimation();
            }
        }else{
            if(!playerWon){
                if(chances <= 0){
                    instance.theAnimator.SetBool("Falling", true);
                    theRigidBody.freezeRotation = false;
                    theRigidBody.AddForce(Random.insideUnitCircle * 120000f);
                    theRigidBody.AddTorque(Random.Range(-25f, 25f), ForceMode2D.Impulse);
                    theMaster.GameOverAnimation();
                }else if(chances > 0){
                    invunerable = true;
                    Invoke("MakeVunerable", 0.25f);
                    chances--;
                    theRigidBody.AddForce(Random.insideUnitCircle * 120000f);
                    StartCoroutine("Stunned");
                    
                }
            }
        }
    }

    public void HitByFire(){
        // Fire with egos attached costs the chain but no chance. With none attached, it ends the
        // game whatever chances remain.
        if(connectedEgos.Count > 0 && !playerWon){
            connectedEgos[0].Detatch();
            DetatchEgo(connectedEgos[0]);
            invunerable = true;
            Invoke("MakeVunerable", 0.25f);
        }else{
            if(!playerWon){
                instance.theAnimator.SetBool("FallingBurning", true);
                smokeTrail.Play();
                theMaster.GameOverAnimation();
            }
        }
    }

    private IEnumerator Stunned(){
        // Input is ignored for 0.25 s, although Update keeps applying the death and win motion.
        dreamPlayerControlled = false;
        yield return new WaitForSeconds(0.25f);
        dreamPlayerControlled = true;
    }

    private void MakeVunerable(){
        invunerable = false;
    }
}
