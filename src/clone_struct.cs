        /*
         * Serializable save-game shapes. WorldData gathers the player's zone, room, position and
         * strength, plus status effects, quest states, per-room contents, inventory, time of day,
         * audio and text settings, music track state and assorted progress flags. Each room holds
         * lists of NPC, furniture and unique saveable records, each pairing a name with a load
         * package class, and NPC records add position, rotation and a creation flag. Quest and
         * inventory records keep their details in arrays filled side by side, not lists of
         * objects. The load package classes declare no fields.
         */
        using System;
        using System.Collections.Generic;
        using UnityEngine;

[Serializable]
public struct QuestData
{
    public QuestData(string theName, QuestState theState, string[] objTags, bool[] objStatuses)
    {
        name = theName;
        state = theState;
        // The arrays are stored by reference, so later changes to the caller's arrays also show up
        // in this record.
        objectives = objTags;
        objectiveStatuses = objStatuses;
    }

    public string name;

    public QuestState state;

    /// <summary>
    /// Read together with objectiveStatuses by index: the status at index i belongs to the tag at
    /// index i.
    /// </summary>
    public string[] objectives;

    public bool[] objectiveStatuses;
}


[Serializable]
public struct NPCData
{
    public NPCData(string theGUID, string theName, float thePositionX, float thePositionY, float theRotation, bool dynamicCreation, NPCLoadPackage lPackage)
    {
        guID = theGUID;
        name = theName;
        posX = thePositionX;
        posY = thePositionY;
        rotation = theRotation;
        dynamicallyCreated = dynamicCreation;
        loadPackage = lPackage;
    }

    public string guID;

    public string name;

    public float posX;

    public float posY;

    public float rotation;

    public bool dynamicallyCreated;

    public NPCLoadPackage loadPackage;
}

[Serializable]
public struct FurnitureData
{
    public FurnitureData(string theName, FurnitureLoadPackage lPackage)
    {
        name = theName;
        loadPackage = lPackage;
    }

    public string name;

    public FurnitureLoadPackage loadPackage;
}

[Serializable]
public struct UniqueSaveableData
{
    public UniqueSaveableData(string theName, UniqueSaveableLoadPackage lPackage)
    {
        name = theName;
        loadPackage = lPackage;
    }

    public string name;

    public UniqueSaveableLoadPackage loadPackage;
}


[Serializable]
public class NPCLoadPackage
{
}

[Serializable]
public class FurnitureLoadPackage
{
}


[Serializable]
public class UniqueSaveableLoadPackage
{
}

[Serializable]
public struct RoomData
{
    public RoomData(string theName, List<NPCData> theNPCs, List<FurnitureData> theFurniture, List<UniqueSaveableData> theUniqueSaveable)
    {
        name = theName;
        // The lists are stored by reference, not copied, so later changes to the caller's lists
        // show up in this record.
        npcs = theNPCs;
        furniture = theFurniture;
        uniqueSaveable = theUniqueSaveable;
    }

    public string name;

    public List<NPCData> npcs;

    public List<FurnitureData> furniture;

    public List<UniqueSaveableData> uniqueSaveable;
}

[Serializable]
public struct InventoryData
{
    public InventoryData(int slotsX, int slotsY, string[] theItemNames, int[] theItemCounts, int[] theSlotIndicies, string[] theEquipment)
    {
        slotsWide = slotsX;
        slotsHigh = slotsY;
        itemNames = theItemNames;
        itemCounts = theItemCounts;
        slotIndicies = theSlotIndicies;
        equipment = theEquipment;
    }

    /// <summary>
    /// Inventory grid size: slotsWide columns by slotsHigh rows.
    /// </summary>
    public int slotsWide;

    public int slotsHigh;

    /// <summary>
    /// itemNames, itemCounts and slotIndicies are passed in together and read by the same index for
    /// each stored item.
    /// </summary>
    public string[] itemNames;

    public int[] itemCounts;

    public int[] slotIndicies;

    public string[] equipment;
}

[Serializable]
public class WorldData
{
    public string currZone;

    public string currRoom;

    public float playerX;

    public float playerY;

    public int playerStrength;

    /// <summary>
    /// Typed as the StatusEffect base, so CarryingBro and CarryingPoop values can be placed in it.
    /// </summary>
    public List<StatusEffect> statusEffects;

    public List<QuestData> questStates;

    public List<RoomData> roomDatas;

    public float timeOfDay;

    public InventoryData inventoryData;

    public float musicVolume;

    public float sfxVolume;

    public int musicValue;

    public int SFXvalue;

    public int textSpeedValue;

    public float currentTextScrollSpeed;

    public int trackNumber;

    /// <summary>
    /// Intensity and position are kept separately for each of the three music tracks.
    /// </summary>
    public float track1Intensity;

    public float track2Intensity;

    public float track3Intensity;

    public int track1Position;

    public int track2Position;

    public int track3Position;

    public bool trackTwoIntensityOnce;

    public bool enteredHallwayOnce;

    public float humVolume;

    public float humNumber;

    public bool gotBag;

    public bool gotBagOnce;

    public bool gotFunds;

    public bool gotFlower;

    public bool dadTVoff;

    public float feetItemPositionX;

    public float feetItemPositionY;

    public bool feetItemOnce;

    public float bodyItemPositionX;

    public float bodyItemPositionY;

    public bool bodyItemOnce;

    public float headItemPositionX;

    public float headItemPositionY;

    public bool headItemOnce;

    public bool hasBackpack;

    /// <summary>
    /// Stats struct nested in PersistantStatsManager, saved along with the world.
    /// </summary>
    public PersistantStatsManager.PersistantStats theStats;
}

[Serializable]
public class DeathData
{
    public int numberOfDeaths;
}
