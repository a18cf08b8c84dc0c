/*
 * Opening the fridge plays a door sound, shows the open state, switches the kitchen shadows and
 * gives six beers, then it closes after a second. Repeated use restarts that timer, and soundStop
 * keeps the open sound from replaying until it closes.
 */
using UnityEngine;

public class Fridge : MultiStateFurniture 
{

	bool soundStop = false;
	public Transform soundSoundSource;
    public SwitchRoomShadow[] kitchenShadows;

    public override void Init(Room theParent)
    {
        base.Init(theParent);
        GoToState(0);
    }

    public override void InteractWith()
    {
        base.InteractWith();
		if (soundStop ==false) {
			FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/DrawOpen", soundSoundSource.position);
			soundStop = true;
		}
        CancelInvoke("ReturnToClosed");
        Invoke("ReturnToClosed",1.0f);
        GoToState(1);
        foreach (SwitchRoomShadow roomShadow in kitchenShadows)
        {
            roomShadow.ShadowNumber = 1;
        }
        // Beers are added on every open; there is no stock count.
        Beer beer = new Beer();
        InventoryManager.instance.AddItem(beer, 6, true);
    }

    void ReturnToClosed()
    {
        GoToState(0);
        foreach (SwitchRoomShadow roomShadow in kitchenShadows)
        {
            roomShadow.ShadowNumber = 0;
        }
		FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/DrawClose", soundSoundSource.position);
		soundStop = false;
    }
}
