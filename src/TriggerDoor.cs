/*
 * Door that transitions on contact instead of on interaction. When the player enters its 2D
 * trigger outside the jump, dodge and defend states and the world allows a transition, it shows
 * the header and loads the connecting room with a 0.75 delay. The interaction and open/close
 * overrides do nothing.
 */
using UnityEngine;

public class TriggerDoor : Door {

    public override void RoomAwake()
    {
        if (HeaderRenderer != null)
        {
            HeaderRenderer.enabled = true;

            // On room wake, the header shows for 0.325 seconds before DisableHeader hides it.
            Invoke("DisableHeader", .325f);
        }
    }
    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        Player player = other.gameObject.GetComponent<Player>();

        if (WorldManager.instance.CanTransition() && player != null && player.GetPlayerState() != Player.PlayerState.Jump && player.GetPlayerState() != Player.PlayerState.Dodge && player.GetPlayerState() != Player.PlayerState.Defend)
        {
            float delay = 0.75f;

            if (HeaderRenderer != null)
            {
                HeaderRenderer.enabled = true;
            }

            player.faceDoor = null;

            WorldManager.instance.LoadRoom(ConnectingRoom, gameObject.name, ConnectingDoor, delay);
        }
    }

    public override void CloseAnimation(float initialDelay)
    {
    }

    public override void OpenAnimation(float initialDelay)
    {
    }

    public override void InteractWith()
    {
    }

    public override void SetDoorToClosed()
    {
    }

    public override void SetDoorToOpen()
    {
    }

    public override void DisableHeader()
    {
        base.DisableHeader();
    }

    public override void EnableHeader()
    {
    }
}
