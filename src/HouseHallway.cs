using UnityEngine;

public class HouseHallway : Room
{
    // Start is called before the first frame update
    void Start()
    {
        // The flag lives in InventoryManager so the tip shows once per save, not per visit.
        if (!InventoryManager.instance.enteredHallwayOnce)
        {
            //play tutorial tip
            PlayerTipsList.instance.AddTimedPlayerTip("Press O to open Options/Save menu", 1f, 5f);
            InventoryManager.instance.enteredHallwayOnce = true;
        }
    }
}
