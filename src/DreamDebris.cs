/*
 * Launches a debris piece with a given velocity and a random spin, and on trigger contact passes
 * the hit to the player or to an ego.
 */
using UnityEngine;

public class DreamDebris : MonoBehaviour {

    public void Init(Vector3 initialVelocity){
        Rigidbody2D toPush = gameObject.GetComponent<Rigidbody2D>();
        toPush.velocity = initialVelocity;
        // An impulse torque between -10 and 10 makes each piece tumble differently.
        toPush.AddTorque(Random.Range(-10f, 10f), ForceMode2D.Impulse);

    }

    void OnTriggerEnter2D(Collider2D other){
        DreamPlayer toPunish = other.gameObject.GetComponent<DreamPlayer>();
        FallingEgo toSplit = other.gameObject.GetComponent<FallingEgo>();
        if(toPunish != null){
            toPunish.HitByDebris();
            FMODUnity.RuntimeManager.PlayOneShot("event:/MiniGames/PlaneDream/HitByShrapnel", toPunish.transform.position);
            FMODUnity.RuntimeManager.PlayOneShot("event:/Player/Hurt2", toPunish.transform.position);
        }else if(toSplit != null){
            if(toSplit.CurrState == FallingEgo.EgoState.Anchored){
                FMODUnity.RuntimeManager.PlayOneShot("event:/MiniGames/PlaneDream/HitByShrapnel", toSplit.transform.position);
            }
            toSplit.HitByDebrisOrFire();
        }
    }

}
