/*
 * Starts the fence explosion event when the player enters during "Warn Mom", unless FenceHole
 * already reports it triggered.
 */
using UnityEngine;

public class SquirrelEventTrigger : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" && QuestManager.instance.GetQuestByName("Warn Mom").CurrState == QuestState.InProgress
            && !FenceHole.instance.Triggered)
        {
            Player.instance.FenceExplosionEvent();
        }
    }
}
