using UnityEngine;

public class KitchenLivingRoom : Room
{
    // Start is called before the first frame update
    void Start()
    {
        // Flag in InventoryManager makes the music drop and tip happen once per save.
        if (!InventoryManager.instance.trackTwoIntensityOnce)
        {
            //lower intensity
            MusicSelector.instance.SetIntensity(2,1.5f);
            PlayerTipsList.instance.AddTimedPlayerTip("Press ESC to Return to Main Menu", 1f, 5f);
            InventoryManager.instance.trackTwoIntensityOnce = true;
        }
    }
}
