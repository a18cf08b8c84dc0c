/*
 * Starts the player hum through HumSelector when the bedroom starts.
 */
using UnityEngine;

public class PlayerBedroom : Room
{
    private void Start()
    {
        HumSelector.instance.StartHumPlayer();
    }
}
