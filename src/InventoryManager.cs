/*
 * Keeps the player's item grid, equipped slots and pickup effects, and shows them as an NGUI
 * overlay placed next to the player on screen. Init finds the child UI objects, builds a 4x1 grid
 * through SetNewInventoryDimensions and DrawBox, and then hides it. After that, AddItem,
 * RemoveItem and CombineTwoItems edit the itemsHeld array, which has one entry per grid cell. They
 * then call UpdateAmountOfItemsHeldLabels and SelectNewItem to redraw the counts, the selected
 * icon, the info text and the InfoBar buttons. Resizing saves the occupied stacks, rebuilds the
 * grid and adds the stacks back in order. LateUpdate moves the open grid and any pickup popups to
 * follow the player every frame.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using DG.Tweening;

public class InventoryManager : MonoBehaviour {
    /// <summary>
    /// Set in Init rather than Awake, so other scripts only reach this through instance after Init
    /// has run.
    /// </summary>
    public static InventoryManager instance;

    //MEGA HACK SA HACK FOR FIXING ITEM ANIMATION POSITION. PLEASE FORGIVE YOUR BROTHER FOR HE'S SINNED :'( 
    bool setFeetAniOnce = false;
    bool setBodyAniOnce = false;
    bool setHeadAniOnce = false;

    /// <summary>
    /// Besides being a flag for other scripts, this shifts the grid and info box layout: without
    /// the bag the info box is centred on width + 4 cells, which matters because the starting grid
    /// is only 4 cells wide. It also picks which "carrying too much" dialog AddItem shows.
    /// </summary>
    [SerializeField] public bool gotBag = false;
    
    [SerializeField] public bool gotBagOnce = false;

    /// <summary>
    /// One-time guard so the "Savings" pickup grants funds only on the first real pickup, not on
    /// later pickups or on reloads.
    /// </summary>
    [SerializeField] public bool gotFunds = false;

    /// <summary>
    /// One-time guard for the karma penalty on the first real "Flower" pickup.
    /// </summary>
    [SerializeField] public bool gotFlower = false;

    [SerializeField] public bool dadTVoff = false;

    [SerializeField] public bool trackTwoIntensityOnce = false;

    [SerializeField] public bool enteredHallwayOnce = false;

    /// <summary>
    /// Saved local positions (relative to invContainer) of each equipped animation overlay. The
    /// matching *ItemOnce flag tells EquipNewItem whether a saved position exists to restore.
    /// </summary>
    [SerializeField] public float feetItemPositionX = 0f;
    [SerializeField] public float feetItemPositionY = 0f;
    [SerializeField] public bool feetItemOnce = false;
    [SerializeField] public float bodyItemPositionX = 0f;
    [SerializeField] public float bodyItemPositionY = 0f;
    [SerializeField] public bool bodyItemOnce = false;
    [SerializeField] public float headItemPositionX = 0f;
    [SerializeField] public float headItemPositionY = 0f;
    [SerializeField] public bool headItemOnce = false;

    /// <summary>
    /// The order of these values matters: playersQuadrant is cast to int to index offsetFromPlayer,
    /// so TOP_RIGHT uses offset 0 and BOTTOM_RIGHT uses offset 3.
    /// </summary>
    public enum quadrant {
        TOP_RIGHT,
        TOP_LEFT,
        BOTTOM_LEFT,
        BOTTOM_RIGHT
    }
    quadrant playersQuadrant;


    const int ICON_PIXEL_RESOLUTION = 16;

    /// <summary>
    /// Number of distinct stacks (occupied cells) allowed; it equals width * height and does not
    /// count units.
    /// </summary>
    int maxCapacity;
    GameObject invContainer;
    GameObject equippedContainer;
    GameObject gameStatsContainer;
    /// <summary>
    /// One placement offset per quadrant, in UI world units already scaled by uiCamScale. It is
    /// rebuilt by SetOffsetValues whenever the grid size changes.
    /// </summary>
    Vector3[] offsetFromPlayer = new Vector3[4];
    /// <summary>
    /// Parallel to the grid: entry x belongs to the cell GameObject named "grid" + x. An entry with
    /// a null theItem is an empty cell.
    /// </summary>
    ItemHeld[] itemsHeld;
    bool displayingInventory = false;
    GameObject selector;
    UI2DSprite currentSelectedSprite;
    UILabel currentSelectedAmountLabel;
    /// <summary>
    /// Kept in sync with the selector. SelectNewItem sets it by parsing the selected cell's name.
    /// </summary>
    int currentSelectedIndex = 0;
    int numOfSlotsWide;
    int numOfSlotsHigh;
    /// <summary>
    /// These three arrays are indexed by (int)EquipableItem.TypeOfEquipment, so they hold one slot
    /// per equipment type.
    /// </summary>
    UI2DSprite[] equippedSprites = new UI2DSprite[3];
    EquipableItem[] itemsEquipped = new EquipableItem[3];
    GameObject[] equippedAnimations = new GameObject[3];
    float uiCamScale;
    UILabel infoLabel;
    bool isCombining = false;
    /// <summary>
    /// -1 means no cell is marked as the first ingredient of a combine.
    /// </summary>
    int itemSelectedToCombineIndex = -1;
    /// <summary>
    /// Half-transparent green tint applied to the first ingredient's icon while the player picks
    /// the second.
    /// </summary>
    Color selectToCombineColor = new Color(0f, 1f, 0f, 0.5f);
    GameObject throwLabel;

    //Pickup animation vars
    int CapacityForSingleItem = 99;
    /// <summary>
    /// True while at least one pickup popup in itemsPickedUp is still tweening. It is cleared by
    /// SetItemAnimatingFalse when the list empties.
    /// </summary>
    bool itemIsAnimating = false;
    /// <summary>
    /// Popups are offset 28 units upward in the parent's local space, so they appear above the
    /// player rather than on them.
    /// </summary>
    Vector3 itemOffsetFromPlayer = new Vector3(0, 28, 0);
    List<GameObject> itemsPickedUp = new List<GameObject>();

    //Data structure used to hold every Item archetype and its amount held. Needed because each grid needs to have an amount displayed if it's holding an Item
    public struct ItemHeld {
        public Item theItem;
        public UI2DSprite theSprite;
        public int amount;
        public UILabel amountLabel;
        public int theIndex;
    }

    /// <summary>
    /// Must run before any other method here, because everything else assumes the grid, selector
    /// and labels built below already exist.
    /// </summary>
    public void Init() {
        instance = this;

        setFeetAniOnce = false;
        setBodyAniOnce = false;
        setHeadAniOnce = false;

        //Grab references to the GameObjects needed for displaying the inventory. These objects will be SetActive(false) by default and will display when the player opens the inventory
        invContainer = transform.Find("Container").gameObject;

        equippedContainer = transform.Find("EquippedItems").gameObject;

        gameStatsContainer = transform.Find("GameStats").gameObject;

        throwLabel = transform.Find("CurrentItem/ThrowInstructions").gameObject;

        // Matches the equipped-slot children by name against the enum names ("HEAD", "BODY",
        // "FEET"). Each matched child's first child is its overlay animation, which is hidden
        // until something is equipped.
        Transform[] transArray = equippedContainer.GetComponentsInChildren<Transform>();
        foreach (Transform trans in transArray) {
            if (trans.name == EquipableItem.TypeOfEquipment.HEAD.ToString()) {
                equippedSprites[(int)EquipableItem.TypeOfEquipment.HEAD] = trans.GetComponent<UI2DSprite>();
                equippedAnimations[(int)EquipableItem.TypeOfEquipment.HEAD] = trans.GetChild(0).gameObject;
                equippedAnimations[(int)EquipableItem.TypeOfEquipment.HEAD].SetActive(false);
            }
            if (trans.name == EquipableItem.TypeOfEquipment.BODY.ToString()) {
                equippedSprites[(int)EquipableItem.TypeOfEquipment.BODY] = trans.GetComponent<UI2DSprite>();
                equippedAnimations[(int)EquipableItem.TypeOfEquipment.BODY] = trans.GetChild(0).gameObject;
                equippedAnimations[(int)EquipableItem.TypeOfEquipment.BODY].SetActive(false);
            }
            if (trans.name == EquipableItem.TypeOfEquipment.FEET.ToString()) {
                equippedSprites[(int)EquipableItem.TypeOfEquipment.FEET] = trans.GetComponent<UI2DSprite>();
                equippedAnimations[(int)EquipableItem.TypeOfEquipment.FEET] = trans.GetChild(0).gameObject;
                equippedAnimations[(int)EquipableItem.TypeOfEquipment.FEET].SetActive(false);
            }
        }

        // Read before the grid is built, because SetOffsetValues (called from
        // SetNewInventoryDimensions) multiplies every offset by this scale.
        uiCamScale = MainUiRoot.instance.transform.localScale.x;

        currentSelectedSprite = transform.Find("CurrentItem/CurrentSelectedItem/CurrentSelectedItemSprite").GetComponent<UI2DSprite>();
        currentSelectedAmountLabel = transform.Find("CurrentItem/CurrentSelectedItem/CurrentSelectedItemAmount").GetComponent<UILabel>();
        // The count next to the selected icon starts hidden; SelectNewItem shows it only for
        // stacks of 2 or more.
        currentSelectedAmountLabel.alpha = 0;

        transform.Find("Container/InfoBar")
                    .gameObject
                    .GetComponent<InfoBar>()
                    .Init();

        throwLabel.GetComponent<ThrowLabel>().Init();

        //Initialize the inventory with 4x1 cells (the player has no bag yet)
        SetNewInventoryDimensions(4, 1);

        transform.Find("CurrentItem/ThrowMeter").gameObject.GetComponent<ThrowMeterScript>().Init();

        // Called last because it reads itemsHeld[currentSelectedIndex], which only exists after
        // DrawBox has run, and it also hides the containers found above.
        CloseInventory();
    }

    /// <summary>
    /// Runs in LateUpdate so it uses the player's final position for the frame. It maps that
    /// position through the game camera's viewport into the UI camera's world space.
    /// </summary>
    void LateUpdate() {
        if (displayingInventory) {
            getPlayersQuadrant();
            // Adds the offset for the player's current quadrant so the grid opens toward the
            // middle of the screen instead of running off an edge.
            invContainer.transform.position = MainUiCamera.instance.GetCamera().ViewportToWorldPoint(GameCamera.instance.GetCamera().WorldToViewportPoint(Player.instance.GetWorldPosition())) + offsetFromPlayer[(int)playersQuadrant];
        }

        // Each popup root is snapped back over the player every frame, so the tweens on its
        // children play relative to a moving anchor.
        if (itemIsAnimating) {
            for (int i = 0; i < itemsPickedUp.Count; ++i) {
                itemsPickedUp[i].transform.position = MainUiCamera.instance.GetCamera().ViewportToWorldPoint(GameCamera.instance.GetCamera().WorldToViewportPoint(Player.instance.GetWorldPosition()));
                itemsPickedUp[i].transform.localPosition += itemOffsetFromPlayer;
            }
        }
    }

    public GameObject GetSelector() {
        return selector;
    }

    public void SetIsCombining(bool newValue) {
        isCombining = newValue;
    }

    public bool GetIsCombining() {
        return isCombining;
    }

    public int GetCurrentSelectedIndex() {
        return currentSelectedIndex;
    }

    /// <summary>
    /// Returns null when the selected cell is empty.
    /// </summary>
    public Item GetCurrentlySelectedItem() {
        return itemsHeld[currentSelectedIndex].theItem;
    }

    public ItemHeld[] GetItemsHeld() {
        return itemsHeld;
    }

    /// <summary>
    /// Compares the number of occupied cells with capacity. A full grid can still accept more units
    /// of an item it already holds, up to 99 per stack.
    /// </summary>
    public bool IsInventoryFull() {
        return GetNumberOfItemsHeld() >= maxCapacity;
    }

    /// <summary>
    /// Adds one unit per loop pass and stops at the first unit that does not fit; any units added
    /// in earlier passes stay. It returns false in that case and true otherwise. Example: with 97
    /// of an item held, adding 5 stores 2 more, then the third pass sees 99 + 1 &gt; 99 and returns
    /// false with 99 held.
    /// </summary>
    public bool AddItem(Item item, int amount, bool playAnimation = true) {
        // Fullness is checked again on every pass because a previous pass may have filled the last
        // empty cell.
        for (int x = 0; x < amount; ++x) {
            bool holdingItem = CheckIfHoldingItem(item);

            //It's trying to add something (that doesn't exist in inv) and the inventory is full
            if (GetNumberOfItemsHeld() >= maxCapacity && !holdingItem) {
                // Without the bag the response also depends on quest state. The "Storage Wars"
                // quest is activated only if it is neither in progress nor complete, so repeated
                // failures do not restart it.
                if (!gotBag) {
                    if (QuestManager.instance.GetQuestByName("Warn Mom").CurrState == QuestState.NotStarted) {
                        DialogManager.instance.DisplayDialog("carryingTooMuch", new Actor[] { Player.instance });
                    } else {
                        DialogManager.instance.DisplayDialog("carryingTooMuch2", new Actor[] { Player.instance });
                    }
                    if (QuestManager.instance.GetQuestByName("Storage Wars").CurrState != QuestState.Complete && QuestManager.instance.GetQuestByName("Storage Wars").CurrState != QuestState.InProgress) {
                        QuestManager.instance.ActivateQuest("Storage Wars");
                    }
                } else {
                    DialogManager.instance.DisplayDialog("carryingTooMuchWithBag", new Actor[] { Player.instance });
                }
                FMODUnity.RuntimeManager.PlayOneShot("event:/Player/CannotPickup", transform.position);

                return false;
            }

            //It's trying to add an entry that already exists, in which case we just update the amount
            else if (holdingItem) {
                int theIndex = GetItemIndex(item);

                // Stacks cap at CapacityForSingleItem; the unit that would go over is refused with
                // the failure sound.
                if (itemsHeld[theIndex].amount + 1 > CapacityForSingleItem) {
                    FMODUnity.RuntimeManager.PlayOneShot("event:/Player/CannotPickup", transform.position);
                    return false;
                } else {
                    itemsHeld[theIndex].amount++;
                }

                //We can't add another entry of the same item, it's adding to the numbers we already have up there.
            }

            //We have enough space and we don't currently have an entry for the item, so we create a new one then update
            else {
                // JustLoaded blocks this while a save is being restored, so re-adding saved items
                // does not grant the reward again.
                if (item.GetName() == "Savings" && !WorldManager.instance.JustLoaded && !instance.gotFunds) {
                    PersistantStatsManager.instance.AddFunds(1000);
                    TextMessages.instance.TextAnimation("+1000 Funds");
                    instance.gotFunds = true;
                }

                if (item.GetName() == "Flower" && !WorldManager.instance.JustLoaded && !instance.gotFlower) {
                    PersistantStatsManager.instance.AddKarma(-1);
                    TextMessages.instance.TextAnimation("-1 Karma \"Flower Murderer\"");
                    instance.gotFlower = true;
                }

                if (!WorldManager.instance.JustLoaded) {
                    FMODUnity.RuntimeManager.PlayOneShot("event:/Player/Pickup", transform.position);
                }
                // Prefers the selected cell when it is empty so a new item lands under the cursor;
                // otherwise the first empty cell is used. One of the two exists because the
                // capacity check above has already passed.
                int theIndex = itemsHeld[currentSelectedIndex].theItem == null ? currentSelectedIndex : FindEmptySlot();

                //Place the item icon in the inventory
                itemsHeld[theIndex].theItem = item;
                itemsHeld[theIndex].theSprite.name = item.GetSprite().name;
                itemsHeld[theIndex].theSprite.sprite2D = item.GetSprite();
                // The icon and the selected-item preview both switch to this no-stencil material.
                Material spriteUIMaterialCircumventingStencilBufferWhichHasNoUseBecauseTheYFlipBreaksIt = Resources.Load("Materials/SpriteWithAA_NoStencil", typeof(Material)) as Material;
                itemsHeld[theIndex].theSprite.material = spriteUIMaterialCircumventingStencilBufferWhichHasNoUseBecauseTheYFlipBreaksIt;
                itemsHeld[theIndex].theSprite.depth = 1;
                itemsHeld[theIndex].theSprite.MakePixelPerfect();

                //Hold a reference to our position in the Item Array
                itemsHeld[theIndex].theIndex = theIndex;
                // A new stack always starts at one; later passes of the loop go through the
                // holdingItem branch and increase it.
                itemsHeld[theIndex].amount = 1;

                // The preview beside the grid is updated directly only when the new item sits in
                // the selected cell. Otherwise the current selection stays as it is.
                if (theIndex == currentSelectedIndex) {
                    currentSelectedSprite.name = item.GetSprite().name;
                    currentSelectedSprite.sprite2D = item.GetSprite();
                    currentSelectedSprite.material = spriteUIMaterialCircumventingStencilBufferWhichHasNoUseBecauseTheYFlipBreaksIt;
                    currentSelectedSprite.depth = 1;
                }
            }

            // Both refreshes run inside the loop, so labels and the InfoBar are correct even if a
            // later pass returns early.
            UpdateAmountOfItemsHeldLabels();
            SelectNewItem(itemsHeld[currentSelectedIndex].theSprite.transform.parent.transform);
        }

        // Runs once after all units are added, so quest objectives see the final count.
        QuestManager.instance.CheckDynamicObjectives();

        //Play the pick up animation unless we are just loading the scene
        if (playAnimation && !WorldManager.instance.JustLoaded) {
            // One popup covers the whole call and shows "+amount", even if fewer units were
            // actually stored before an early return.
            PlayPickUpItemAnimation(item, amount);
        }

        return true;
    }

    /// <summary>
    /// Takes one unit from a stack. A given index skips the name lookup, which lets CombineTwoItems
    /// target the exact cells the player chose. When the stack reaches zero, the cell is cleared
    /// and can be reused.
    /// </summary>
    public void RemoveItem(Item item, int index = -1) {
        if (index == -1) {
            index = GetItemIndex(item);
        }

        // With the default index and no matching item, GetItemIndex gives -1, so callers are
        // expected to pass an item that is held.
        itemsHeld[index].amount--;

        if (itemsHeld[index].amount <= 0) {
            // Renaming the icon to "EmptyItem" matters: SelectItemForCombine and CombineTwoItems
            // test the cell's first child by that name to decide whether the cell is empty.
            itemsHeld[index].theItem = null;
            itemsHeld[index].theSprite.name = "EmptyItem";
            Sprite transparentSprite;
            VisualBank.instance.ItemSprites.TryGetValue("TransparentPixel", out transparentSprite);
            itemsHeld[index].theSprite.sprite2D = transparentSprite;
        }

        UpdateAmountOfItemsHeldLabels();
        SelectNewItem(itemsHeld[currentSelectedIndex].theSprite.transform.parent.transform);
    }

    /// <summary>
    /// Removes one unit from the first stack whose item name matches, and does nothing if none
    /// match. The loop stops at once because RemoveItem may clear that entry.
    /// </summary>
    public void RemoveItem(string itemName) {
        foreach (ItemHeld itemUnit in itemsHeld) {
            if (itemUnit.theItem != null) {
                if (itemUnit.theItem.GetName() == itemName) {
                    RemoveItem(itemUnit.theItem);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns the lowest empty index, or -1 when every cell is occupied.
    /// </summary>
    int FindEmptySlot() {
        for (int x = 0; x < itemsHeld.Length; x++) {
            if (itemsHeld[x].theItem == null) {
                return x;
            }
        }

        return -1;
    }
    /// <summary>
    /// Matches by item name rather than by reference, so two Item instances with the same name
    /// count as the same stack.
    /// </summary>
    int GetItemIndex(Item item) {
        for (int x = 0, y = itemsHeld.Length; x < y; x++) {
            if (itemsHeld[x].theItem != null && itemsHeld[x].theItem.GetName() == item.GetName()) {
                return x;
            }
        }

        return -1;
    }
    /// <summary>
    /// Counts occupied cells, not units: a stack of 50 counts as 1.
    /// </summary>
    int GetNumberOfItemsHeld() {
        int count = 0;
        for (int x = 0; x < itemsHeld.Length; x++) {
            if (itemsHeld[x].theItem != null) {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// A viewport point exactly on a centre line (x or y equal to 0.5) matches none of the four
    /// strict tests and falls back to BOTTOM_LEFT.
    /// </summary>
    public quadrant getPlayersQuadrant() {
        Vector3 screenQuadrant = GameCamera.instance.GetCamera().WorldToViewportPoint(Player.instance.GetWorldPosition());
       
        if (screenQuadrant.x > .5f && screenQuadrant.y > .5f)
            playersQuadrant = quadrant.TOP_RIGHT;
        else if (screenQuadrant.x < .5f && screenQuadrant.y > .5f)
            playersQuadrant = quadrant.TOP_LEFT;
        else if (screenQuadrant.x < .5f && screenQuadrant.y < .5f)
            playersQuadrant = quadrant.BOTTOM_LEFT;
        else if (screenQuadrant.x > .5f && screenQuadrant.y < .5f)
            playersQuadrant = quadrant.BOTTOM_RIGHT;
        else
            playersQuadrant = quadrant.BOTTOM_LEFT;

        return playersQuadrant;
    }

    /// <summary>
    /// Containers are enabled before the labels are refreshed because UpdateAmountOfItemsHeldLabels
    /// skips labels that are not active.
    /// </summary>
    public void OpenInventory() {
        InfoBar.instance.SetActive(true);
        throwLabel.SetActive(false);
        displayingInventory = true;
        invContainer.SetActive(true);
        equippedContainer.SetActive(true);
        gameStatsContainer.SetActive(true);
        UpdateAmountOfItemsHeldLabels();
        SelectNewItem(itemsHeld[currentSelectedIndex].theSprite.transform.parent.transform);
    }

    /// <summary>
    /// Reached from Init too. The throw hint stays visible only when the selected item can be
    /// thrown, and the player is told which item is now selected so it can use it outside the menu.
    /// </summary>
    public void CloseInventory() {
        Player.instance.soundEmitters[2].Stop();

        InfoBar.instance.SetActive(false);
        // An empty selected cell leaves throwLabel in whatever state SelectNewItem last set.
        if (itemsHeld[currentSelectedIndex].theItem != null)
            throwLabel.SetActive(itemsHeld[currentSelectedIndex].theItem.GetIsThrowable());
        displayingInventory = false;
        ResetCombineValues();
        invContainer.SetActive(false);
        equippedContainer.SetActive(false);
        gameStatsContainer.SetActive(false);
        if (Player.instance != null) {
            Player.instance.SwitchedSelectedItems(itemsHeld[currentSelectedIndex].theItem);
        }
    }

    public bool isInvOpen() {
        return displayingInventory;
    }

    /// <summary>
    /// Central refresh after any change: moves the selector, sets currentSelectedIndex from the
    /// cell's name, and updates the preview, description, throw meter, InfoBar flags and throw
    /// hint. It expects the cell Transform itself, which is why callers pass the icon's parent.
    /// </summary>
    void SelectNewItem(Transform boxSelected) {
        //Display new yellow highlighter over the newly selected Item in the inventory
        Transform theChild = boxSelected.GetChild(0);
        string name = theChild.GetComponent<UI2DSprite>().name;
        theChild.name = name;
        selector.transform.position = boxSelected.position;
        selector.GetComponent<UI2DSprite>().color = Color.white;

        // Cell names are "grid" + index, so Substring(4) drops "grid". For example, "grid12" gives
        // 12.
        int.TryParse(boxSelected.name.Substring(4), out currentSelectedIndex);
        if (!isCombining) {
            currentSelectedSprite.name = name;
            Sprite sprite;
            // The preview sprite is looked up by the icon's name, so it depends on item sprite
            // names being keys in VisualBank.ItemSprites. For "EmptyItem" or any missing key,
            // TryGetValue leaves sprite null.
            VisualBank.instance.ItemSprites.TryGetValue(name, out sprite);
            currentSelectedSprite.sprite2D = sprite;
            currentSelectedAmountLabel.text = (itemsHeld[currentSelectedIndex].amount).ToString();
            // Counts below 2 are hidden, so single items and empty cells show no number.
            if (itemsHeld[currentSelectedIndex].amount < 2)
                currentSelectedAmountLabel.alpha = 0;
            else
                currentSelectedAmountLabel.alpha = 1;

            if (itemsHeld[currentSelectedIndex].theItem != null) {
                infoLabel.text = itemsHeld[currentSelectedIndex].theItem.GetDescription();

                if (itemsHeld[currentSelectedIndex].theItem.GetIsThrowable()) {
                    ThrowMeterScript.instance.ActivateSprites();
                }
                else {
                    ThrowMeterScript.instance.DisableSprites();
                }
            } else {
                infoLabel.text = " ";
                ThrowMeterScript.instance.DisableSprites();
            }
        } else {
            infoLabel.text = "Combine with what?";
        }

        //Set the infobar state for whatever item we've now selected. May None/False if it's an empty space
        Item item = itemsHeld[currentSelectedIndex].theItem;
        // Every held item is offered as combinable; equip and use depend on the item's own flags.
        if (item != null) {
            InfoBar.instance.SetEquippable(item.GetIsEquipable());
            InfoBar.instance.SetUseable(item.GetIsUseable());
            InfoBar.instance.SetCombinable(true);
        } else {
            InfoBar.instance.SetEquippable(false);
            InfoBar.instance.SetCombinable(false);
            InfoBar.instance.SetUseable(false);
        }

        //re-show the throw instruction if the newly selected item is throwable.
        if (itemsHeld[currentSelectedIndex].theItem != null) {
            // The throw hint only appears while the inventory is closed. OpenInventory hides it,
            // and CloseInventory decides it again.
            if (itemsHeld[currentSelectedIndex].theItem.GetIsThrowable()
                    && !displayingInventory) {
                throwLabel.SetActive(true);
            }
        } else
            throwLabel.SetActive(false);
    }

    /// <summary>
    /// Builds a fresh width * height grid under invContainer. It replaces itemsHeld, so anything
    /// stored before is lost unless the caller saved it first, as SetNewInventoryDimensions does.
    /// It also creates a new info box, infoLabel and selector each time.
    /// </summary>
    void DrawBox(int width, int height) {
        //Put the number of items in this box to the width * height.
        itemsHeld = new ItemHeld[width * height];

        int currentRow = 0;
        int currentColumn = 0;

        // Cells are filled row by row, with rows stacking upward from y = 0 in 18-unit steps. For
        // example, with width 4, x = 5 lands in row 1, column 1 at (18, 18).
        for (int x = 0, y = width * height; x < y; x++) {
            //Instantiate a slot and parent it to the InvContainer object, which encompasses the entire thing
            //This slot is an "empty slot" because its only contents is a UI2DSprite that's set to the "blank" sprite so it'll be transparent and used for when it's holding an item
            GameObject empty = new GameObject("grid" + x.ToString());
            empty.transform.parent = invContainer.transform;
            empty.layer = empty.transform.parent.gameObject.layer;

            //This if statement is shit. If we start a new row, reset the currentColumn to 0 so we start from the top of the new row. Then increment our y-pos so we start drawing on the next row down.
            if (currentColumn >= width) {
                // The wrap is checked before placing a cell, so cell index x always ends up at
                // column x % width and row x / width.
                currentColumn = 0;
                currentRow++;
            }

            int iconSize = 18;
            int xPos = currentColumn * iconSize;
            int yPos = currentRow * iconSize;
            empty.transform.localPosition = new Vector3(xPos, yPos, 0);

            // Each cell gets an 18x18 trigger collider the size of one cell, and
            // autoResizeBoxCollider below lets the sprite adjust it.
            BoxCollider box = empty.AddComponent<BoxCollider>();
            box.size = new Vector3(18, 18, 1);
            box.isTrigger = true;

            //Slap a UI2DSprite component on it. Our main "grid cell" needs to wrap an Item, even if it's empty.
            UI2DSprite img = empty.AddComponent<UI2DSprite>();

            //Manually change the Sprite &Material of the UIRawTexture to have the empty slot visual instead of a blank white square
            Sprite mySprite;
            VisualBank.instance.ItemSprites.TryGetValue("InventoryGrid", out mySprite);
            Material spriteUIMaterialCircumventingStencilBufferWhichHasNoUseBecauseTheYFlipBreaksIt = Resources.Load("Materials/SpriteWithAA_NoStencil", typeof(Material)) as Material;
            img.material = spriteUIMaterialCircumventingStencilBufferWhichHasNoUseBecauseTheYFlipBreaksIt;
            img.sprite2D = mySprite;
            img.MakePixelPerfect();

            img.autoResizeBoxCollider = true;

            // Grey-blue tint for the cell background, also used on the info box so the two match.
            img.color = new Color32(92, 92, 114, 255);

            //Add an empty space where the item icon will go, and parent it to the gridItem.
            GameObject item = new GameObject("EmptyItem");
            item.transform.parent = empty.transform;
            item.layer = item.transform.parent.gameObject.layer;
            item.transform.localPosition = Vector3.zero;

            UI2DSprite spr = item.AddComponent<UI2DSprite>();

            //set the renderer to a blank transparent pixel
            Sprite transparentSprite;
            VisualBank.instance.ItemSprites.TryGetValue("TransparentPixel", out transparentSprite);
            spr.sprite2D = transparentSprite;
            spr.MakePixelPerfect();
            // Only the icon child's sprite is stored. Its parent is the cell, which SelectNewItem
            // and MoveInventoryCursor reach through theSprite.transform.parent.
            itemsHeld[x].theSprite = spr;

            //Add an ItemAmount object to go in the center of the item
            GameObject ItemAmount = new GameObject("Amount");
            ItemAmount.transform.parent = empty.transform;
            ItemAmount.transform.localPosition = Vector3.zero;
            ItemAmount.layer = item.transform.parent.gameObject.layer;
            UILabel label = ItemAmount.AddComponent<UILabel>();
            label.width = spr.width;
            label.height = spr.height;
            // One depth above the icon so the count draws over it, anchored to the cell's
            // bottom-right corner by the pivot below.
            label.depth = spr.depth + 1;
            label.fontSize = 7;
            label.maxLineCount = 1;
            label.color = Color.white;
            label.effectStyle = UILabel.Effect.Shadow;
            label.effectColor = Color.black;
            label.effectDistance = new Vector2(0.5f, 0.5f);
            label.keepCrispWhenShrunk = UILabel.Crispness.Always;
            label.overflowMethod = UILabel.Overflow.ShrinkContent;
            label.ambigiousFont = VisualBank.instance.inGameUIFont;
            label.alignment = NGUIText.Alignment.Right;
            label.pivot = UIWidget.Pivot.BottomRight;

            label.text = "0";
            itemsHeld[x].amountLabel = label;
            itemsHeld[x].amount = 0;

            //We just finished drawing a single item spot in the inventory, so increment our counter.
            currentColumn++;
        }

        // Layer 5 is Unity's built-in UI layer. The info box sits one cell below the grid's bottom
        // row (y = -18).
        GameObject infobox = new GameObject("InfoBox");
        infobox.layer = 5;
        infobox.transform.parent = invContainer.transform;
        infobox.transform.localScale = new Vector3(1, 1, 1);
        if (gotBag) {
            // Centres the box under the grid. Cells are centred on their positions, so the grid's
            // left edge is at -9. For width 4 with a bag: 18 * 4 * 0.5 - 9 = 27.
            infobox.transform.localPosition = new Vector3((18 * width * 0.5f) - (9f), -18, 0);
        } else {
            // Without the bag it centres on width + 4 cells. For width 4 that is 18 * 8 * 0.5 - 9
            // = 63, which fits the 144-wide box below, spanning -9 to 135.
            infobox.transform.localPosition = new Vector3((18 * (width + 4) * 0.5f) - (9f), -18, 0);
        }
        UI2DSprite infoSprite = infobox.AddComponent<UI2DSprite>();
        infoSprite.type = UIBasicSprite.Type.Sliced;
        infoSprite.border = new Vector4(2f, 2f, 2f, 2f);

        //Manually change the Sprite &Material of the UIRawTexture to have the empty slot visual instead of a blank white square
        infoSprite.name = "InventoryGrid";
        Sprite spriteInfo;
        VisualBank.instance.ItemSprites.TryGetValue(infoSprite.name, out spriteInfo);
        Material mathis = Resources.Load("Materials/SpriteWithAA_NoStencil", typeof(Material)) as Material;
        infoSprite.material = mathis;
        infoSprite.sprite2D = spriteInfo;
        // The box is never narrower than 8 cells (144 units), so short grids still have room for
        // two lines of description.
        infoSprite.SetDimensions(18 * (Mathf.Max(width, 8)), 18);

        infoSprite.color = new Color32(92, 92, 114, 255);

        GameObject infoTextObject = new GameObject("InfoLabel");
        infoTextObject.layer = 5;
        infoTextObject.transform.parent = infobox.transform;
        infoTextObject.transform.localScale = new Vector3(1, 1, 1);
        infoTextObject.transform.localPosition = Vector3.zero;

        infoLabel = infoTextObject.AddComponent<UILabel>();

        infoLabel.width = infoSprite.width;
        infoLabel.height = infoSprite.height;
        infoLabel.depth = infoSprite.depth + 1;
        infoLabel.fontSize = 10;
        infoLabel.maxLineCount = 2;
        infoLabel.color = Color.white;
        infoLabel.effectStyle = UILabel.Effect.Shadow;
        infoLabel.effectColor = Color.black;
        infoLabel.effectDistance = new Vector2(0.5f, 0.5f);
        infoLabel.keepCrispWhenShrunk = UILabel.Crispness.Always;
        // With ResizeHeight, long descriptions grow the label downward instead of being cut off,
        // within maxLineCount.
        infoLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        infoLabel.ambigiousFont = VisualBank.instance.inGameUIFont;
        infoLabel.text = "";


        //Move the yellow Selector Object on top of the first inventory spot
        selector = new GameObject("Selector");
        selector.layer = 5;
        selector.transform.parent = invContainer.transform;
        // Starts on cell 0, which sits at local (0, 0). Depth 50 keeps the highlight above the
        // icons and count labels.
        selector.transform.localPosition = itemsHeld[0].theSprite.transform.localPosition;
        UI2DSprite selectSprite = selector.AddComponent<UI2DSprite>();
        selectSprite.name = "Selector";
        Sprite spriteSelector;
        VisualBank.instance.ItemSprites.TryGetValue(selectSprite.name, out spriteSelector);
        selectSprite.sprite2D = spriteSelector;
        Material mathiscrub = Resources.Load("Materials/SpriteWithAA_NoStencil", typeof(Material)) as Material;
        selectSprite.material = mathiscrub;
        selectSprite.MakePixelPerfect();
        selectSprite.depth = 50;

        // Puts the InfoBar at the info box's bottom-left corner: half the box width left of its
        // centre, and one box height down.
        InfoBar.instance.transform.localPosition = new Vector3(infobox.transform.localPosition.x - (infoSprite.width * 0.5f),
                                                                infobox.transform.localPosition.y - infoSprite.height, 0f);
    }

    /// <summary>
    /// Changes the grid size while keeping held stacks. Selection resets to cell 0, so stacks are
    /// re-added from the first cells in their old order, with gaps closed up.
    /// </summary>
    public void SetNewInventoryDimensions(int width, int height) {
        currentSelectedIndex = 0;
        numOfSlotsWide = width;
        numOfSlotsHigh = height;
        // Capacity is the cell count. Shrinking below the number of held stacks makes AddItem
        // refuse the extra stacks when they are re-added.
        maxCapacity = numOfSlotsWide * numOfSlotsHigh;

        // Offsets depend on the new width and height, so they are recomputed before anything reads
        // them in LateUpdate.
        SetOffsetValues();

        //If we have something in the inventory already (because we're updating the size), keep track of it before we destroy it
        List<ItemHeld> tempList = new List<ItemHeld>();
        // itemsHeld is null only on the first call from Init, which goes to the plain DrawBox
        // branch at the end.
        if (itemsHeld != null) {
            for (int x = 0; x < itemsHeld.Length; x++) {
                if (itemsHeld[x].theItem != null && itemsHeld[x].amount > 0) {
                    tempList.Add(itemsHeld[x]);
                }
            }

            //Resize the inventory
            itemsHeld = new ItemHeld[tempList.Count];

            //Destroy the old inventory container, if there is one
            if (invContainer != null) {
                foreach (Transform child in invContainer.transform) {
                    // The InfoBar and the three equipped-animation objects are kept, because other
                    // code holds references to them and they are reparented under invContainer.
                    if (child.gameObject.name != "InfoBar" && child.gameObject.name != "EquipAnimFeet" && child.gameObject.name != "EquipAnimBody" && child.gameObject.name != "EquipAnimHead") {
                        Destroy(child.gameObject);
                    }
                }
            }

            //Resize and draw the new inventory container
            DrawBox(numOfSlotsWide, numOfSlotsHigh);

            //Re-add our items back to the inventory
            foreach (ItemHeld itemStack in tempList) {
                if (itemStack.theItem != null) {
                    // playAnimation is false so a resize does not spawn pickup popups, and each
                    // stack comes back with its full amount.
                    AddItem(itemStack.theItem, itemStack.amount, false);

                    //Refresh the ItemStack instances that had Animations, so they appear in the proper grid in the inventory if it 
                    //was moved at some point
                    if (itemStack.theItem is EquipableItem) {
                        // After the items move, equipped animations are moved to follow their
                        // item's new cell.
                        refrestEquippedAnis((EquipableItem)itemStack.theItem);
                    }
                }
            }
        } else {
            // First build: there are no stacks to keep.
            DrawBox(numOfSlotsWide, numOfSlotsHigh);
        }
    }

    /// <summary>
    /// Offsets are in UI world units: 18 per cell horizontally and 16 per row vertically, times
    /// uiCamScale. Index 0 (TOP_RIGHT) shifts the grid left and down so it ends beside the player.
    /// For example, a 4x1 grid without a bag gives (-144 * scale, 0).
    /// </summary>
    void SetOffsetValues() {
        if (gotBag)
            offsetFromPlayer[0] = new Vector3((18 * uiCamScale) * -numOfSlotsWide, (16 * uiCamScale) * -(numOfSlotsHigh - 1), 0f);
        else
            offsetFromPlayer[0] = new Vector3((18 * uiCamScale) * -(numOfSlotsWide + 4), (16 * uiCamScale) * -(numOfSlotsHigh - 1), 0f);

        // TOP_LEFT: one cell to the right of the player, shifted down by the rows above the first.
        offsetFromPlayer[1] = new Vector3(18 * uiCamScale, (16 * uiCamScale) * -(numOfSlotsHigh - 1), 0f);
        // BOTTOM_LEFT: one cell right and one row up, so the grid grows upward from above the
        // player.
        offsetFromPlayer[2] = new Vector3(18 * uiCamScale, 16 * uiCamScale, 0f);

        offsetFromPlayer[3] = new Vector3((18 * uiCamScale) * -numOfSlotsWide, 16 * uiCamScale, 0f);

        // BOTTOM_RIGHT is set again here to add the 4 extra cells when there is no bag, matching
        // the wider info box.
        if (gotBag)
            offsetFromPlayer[3] = new Vector3((18 * uiCamScale) * -numOfSlotsWide, 16 * uiCamScale, 0f);
        else
            offsetFromPlayer[3] = new Vector3((18 * uiCamScale) * -(numOfSlotsWide + 4), 16 * uiCamScale, 0f);
    }

    /// <summary>
    /// Marks the selected cell as the first ingredient. It does nothing while the inventory is
    /// closed, and only cells whose icon is not named "EmptyItem" can be chosen.
    /// </summary>
    public void SelectItemForCombine(Transform boxSelected) {
        if (!displayingInventory) {
            return;
        }
        if (boxSelected.GetChild(0).name != "EmptyItem") {
            isCombining = true;
            // While isCombining is true, SelectNewItem leaves the preview and description alone,
            // so the prompt stays and the cursor moves freely.
            itemsHeld[currentSelectedIndex].theSprite.color = selectToCombineColor;
            itemSelectedToCombineIndex = currentSelectedIndex;
            infoLabel.text = "Combine with what?";
        } else
            infoLabel.text = "Nothing here to combine.";
    }

    /// <summary>
    /// Safe to call when no combine is pending, because the tint is only reset when an index is
    /// stored.
    /// </summary>
    void ResetCombineValues() {
        isCombining = false;
        if (itemSelectedToCombineIndex >= 0) {
            // Reaches the same icon as itemsHeld[index].theSprite by going through its cell's
            // first child.
            itemsHeld[itemSelectedToCombineIndex].theSprite.transform.parent.transform.GetChild(0).GetComponent<UI2DSprite>().color = Color.white;

            itemSelectedToCombineIndex = -1;
        }
    }
    /// <summary>
    /// Second step of a combine, using the cell marked by SelectItemForCombine and the cell under
    /// the cursor. It expects a first ingredient to be marked, so itemSelectedToCombineIndex is at
    /// least 0.
    /// </summary>
    public void CombineTwoItems(Transform boxSelected) {
        if (boxSelected.GetChild(0).name == "EmptyItem") {
            infoLabel.text = "Nothing here to combine.";
            return;
        }

        //If you select the same item twice, just reset the flags and continue.
        if (itemSelectedToCombineIndex == currentSelectedIndex) {
            infoLabel.text = "Choose another item...";
            return;
        }

        //Otherwise, combine the items
        Item item1 = itemsHeld[itemSelectedToCombineIndex].theItem;
        Item item2 = itemsHeld[currentSelectedIndex].theItem;
        // A null result means the pair has no recipe; both ingredients are then left untouched.
        Item combination = ItemCombinationMaster.instance.Combine(item1, item2);

        if (combination != null) {
            //Remove the items used in the combine
            RemoveItem(item1, itemSelectedToCombineIndex);
            RemoveItem(item2, currentSelectedIndex);

            //Add the combined item to the player's inventory, or give the ingredients back if it is refused
            if (!AddItem(combination, 1)) {
                // If the result is refused, one unit of each ingredient is given back without a
                // popup, so nothing is lost.
                AddItem(item1, 1, false);
                AddItem(item2, 1, false);
            }
        }

        // Clears the combine state before the refresh so SelectNewItem writes the normal
        // description again.
        ResetCombineValues();
        SelectNewItem(itemsHeld[currentSelectedIndex].theSprite.transform.parent.transform);
        //Just let the player know an item combination was unsuccessful (after SelectNewItem, which writes the description)
        if (combination == null)
            infoLabel.text = "Those do not combine together.";
    }


    /// <summary>
    /// Moves the selection one cell, wrapping at the edges. Rows stack upward in DrawBox, so "up"
    /// adds width. Unknown directions leave nextSelectedIndex at 0 and select the first cell.
    /// </summary>
    public void MoveInventoryCursor(string direction) {
        int width = numOfSlotsWide;
        int height = numOfSlotsHigh;
        int nextSelectedIndex = 0;

        switch (direction) {
            case "up":
                // Example with width 4, height 2: from 5, up gives 9, which is at least 8, so it
                // wraps to 1.
                nextSelectedIndex = (currentSelectedIndex + width);

                if (nextSelectedIndex >= itemsHeld.Length)
                    nextSelectedIndex -= width * height;

                break;

            case "down":
                // Example with width 4, height 2: from 1, down gives -3, which wraps to 5 on the
                // top row.
                nextSelectedIndex = currentSelectedIndex - width;

                if (nextSelectedIndex < 0)
                    nextSelectedIndex += width * height;

                break;

            case "right":
                // Stays in the same row. With width 4, from 3 the next index is 4, and 4 % 4 == 0,
                // so it wraps to 0.
                nextSelectedIndex = currentSelectedIndex + 1;

                //We're at the edge of the row
                if (nextSelectedIndex % width == 0)
                    nextSelectedIndex -= width;

                if (nextSelectedIndex >= itemsHeld.Length)
                    return;

                break;

            case "left":
                // Stays in the same row. With width 4, from 4 the next index is 3, and (3 + 1) % 4
                // == 0, so it wraps to 7. From 0 the next index is -1, and 0 % 4 == 0, so it wraps
                // to 3.
                nextSelectedIndex = currentSelectedIndex - 1;

                if ((nextSelectedIndex + 1) % width == 0)
                    nextSelectedIndex += width;

                if (nextSelectedIndex < 0)
                    return;

                break;
        }

        // Passes the cell Transform (the icon's parent), which is what SelectNewItem expects.
        SelectNewItem(itemsHeld[nextSelectedIndex].theSprite.transform.parent.transform);
    }

    /// <summary>
    /// Works as a toggle per equipment slot. If the slot is filled, the item in it is unequipped
    /// and the passed item is not equipped in the same call. Only an empty slot takes the new item.
    /// </summary>
    public void EquipNewItem(EquipableItem item) {
        int index = (int)item.GetEquipType();

        // The blank icon is used only if the slot icon still shows the old item's sprite, compared
        // by sprite name.
        if (itemsEquipped[index] != null) {
            //We need to replace the old item's icon on our gui with a blank icon, but only if the current icon belongs to
            //the old item
            if (itemsEquipped[index].GetSprite().name == equippedSprites[index].sprite2D.name) {
                Sprite sprite;
                VisualBank.instance.ItemSprites.TryGetValue("TransparentPixel", out sprite);
                equippedSprites[index].sprite2D = sprite;
            }

            itemsEquipped[index].Unequip();
            itemsEquipped[index] = null;

            //Hide the item that was cast onto the player
            equippedAnimations[index].transform.position = equippedSprites[index].transform.position;
            equippedAnimations[index].SetActive(false);

            // Uses the name of the item passed in, not the one being removed, to restore the
            // player's barefoot sprite sheet, with or without the bag.
            if (item.GetName().Equals("Trainers") || item.GetName().Equals("StolenTrainers")) {
                if (Player.instance.hasBackpack) {
                    Player.instance.reskinAnimation.spriteSheetName = "BarefootBagOn";
                } else {
                    Player.instance.reskinAnimation.spriteSheetName = "Barefoot";
                }
            }
        } else {
            // The overlay is placed over the cell the item was equipped from, using the selector's
            // current position, and saved so it can be restored.
            itemsEquipped[index] = item;

            //Set our gui's sprite to the new one
            equippedSprites[index].sprite2D = item.GetSprite();

            //Show the sprite that gets cast onto the player when the item is equipped
            equippedAnimations[index].SetActive(true);


            //Set the position of the Equipped item. Because of a bug that ON RARE OCCASION refuses to work properly.
            if (item.GetEquipType() == EquipableItem.TypeOfEquipment.FEET) {
                // The first equip of this type since Init restores a saved local position if one
                // exists (feetItemOnce). Otherwise it takes the selector's position and saves it.
                // The overlay is parented to invContainer first, so the local position is measured
                // in grid space.
                if (!setFeetAniOnce) {
                    equippedAnimations[index].transform.parent = invContainer.transform;
                    if (feetItemOnce) {
                        equippedAnimations[index].transform.localPosition = new Vector3(feetItemPositionX, feetItemPositionY);
                    } else {
                        feetItemPositionX = selector.transform.localPosition.x;
                        feetItemPositionY = selector.transform.localPosition.y;
                        equippedAnimations[index].transform.position = selector.transform.position;
                        feetItemOnce = true;
                    }
                    setFeetAniOnce = true;
                } else if (setFeetAniOnce) {
                    // Later equips always follow the selector and overwrite the saved position.
                    feetItemPositionX = selector.transform.localPosition.x;
                    feetItemPositionY = selector.transform.localPosition.y;
                    equippedAnimations[index].transform.position = selector.transform.position;
                }
            } else if (item.GetEquipType() == EquipableItem.TypeOfEquipment.BODY) {
                if (!setBodyAniOnce) {
                    equippedAnimations[index].transform.parent = invContainer.transform;
                    if (bodyItemOnce) {
                        equippedAnimations[index].transform.localPosition = new Vector3(bodyItemPositionX, bodyItemPositionY);
                    } else {
                        bodyItemPositionX = selector.transform.localPosition.x;
                        bodyItemPositionY = selector.transform.localPosition.y;
                        equippedAnimations[index].transform.position = selector.transform.position;
                        bodyItemOnce = true;
                    }
                    setBodyAniOnce = true;
                } else if (setBodyAniOnce) {
                    bodyItemPositionX = selector.transform.localPosition.x;
                    bodyItemPositionY = selector.transform.localPosition.y;
                    equippedAnimations[index].transform.position = selector.transform.position;
                }
            } else if (item.GetEquipType() == EquipableItem.TypeOfEquipment.HEAD) {
                if (!setHeadAniOnce) {
                    equippedAnimations[index].transform.parent = invContainer.transform;
                    if (headItemOnce) {
                        equippedAnimations[index].transform.localPosition = new Vector3(headItemPositionX, headItemPositionY);
                    } else {
                        headItemPositionX = selector.transform.localPosition.x;
                        headItemPositionY = selector.transform.localPosition.y;
                        equippedAnimations[index].transform.position = selector.transform.position;
                        headItemOnce = true;
                    }
                    setHeadAniOnce = true;
                } else if (setHeadAniOnce) {
                    headItemPositionX = selector.transform.localPosition.x;
                    headItemPositionY = selector.transform.localPosition.y;
                    equippedAnimations[index].transform.position = selector.transform.position;
                }
            }
            // Reparented on every equip, so the overlay moves with the grid when LateUpdate
            // repositions invContainer.
            equippedAnimations[index].transform.parent = invContainer.transform;
            item.Equip();
            Player.instance.EquippedNewItem(item);
        }
    }

    /// <summary>
    /// The animation is only moved when this item is the one shown as equipped, matched by sprite
    /// name.
    /// </summary>
    public void refrestEquippedAnis(EquipableItem item) {
        // Called after a resize, once items have been re-added to new cells, so the overlay and
        // its saved position follow the item to its new cell.
        int index = (int)item.GetEquipType();

        Transform[] transArray = invContainer.GetComponentsInChildren<Transform>();
        foreach (Transform trans in transArray) {
            // Looks for a child of invContainer named after the item, and moves the overlay to
            // that object's position.
            if (trans.name == item.GetName()) {
                //We only recalculate the values if it's currently equipped. Otherwise they'll end up in the 
                //wrong grid at the new dimensions.
                if (item.GetName() == equippedSprites[index].sprite2D.name) {
                    if (item.GetEquipType() == EquipableItem.TypeOfEquipment.FEET) {
                        equippedAnimations[index].transform.position = trans.position;
                        feetItemPositionX = equippedAnimations[index].transform.localPosition.x;
                        feetItemPositionY = equippedAnimations[index].transform.localPosition.y;
                    } else if (item.GetEquipType() == EquipableItem.TypeOfEquipment.BODY) {
                        equippedAnimations[index].transform.position = trans.position;
                        bodyItemPositionX = equippedAnimations[index].transform.localPosition.x;
                        bodyItemPositionY = equippedAnimations[index].transform.localPosition.y;
                    } else if (item.GetEquipType() == EquipableItem.TypeOfEquipment.HEAD) {
                        equippedAnimations[index].transform.position = trans.position;
                        headItemPositionX = equippedAnimations[index].transform.localPosition.x;
                        headItemPositionY = equippedAnimations[index].transform.localPosition.y;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Matches by name, so any Item instance with the same name counts as held.
    /// </summary>
    public bool CheckIfHoldingItem(Item item) {
        string itemName = item.GetName();
        return CheckIfHoldingItem(itemName);
    }
    public bool CheckIfHoldingItem(string itemName) {
        foreach (ItemHeld itemUnit in itemsHeld) {
            if (itemUnit.theItem != null) {
                if (itemUnit.theItem.GetName() == itemName) {
                    return true;
                }
            }
        }

        return false;
    }
    /// <summary>
    /// Returns the amount of the first stack with that name, or 0 when none is held.
    /// </summary>
    public int CheckHowManyHolding(string itemName) {
        foreach (ItemHeld itemUnit in itemsHeld) {
            if (itemUnit.theItem != null) {
                if (itemUnit.theItem.GetName() == itemName)
                    return itemUnit.amount;
            }
        }
        return 0;
    }

    /// <summary>
    /// Labels under an inactive container are skipped. That is why OpenInventory refreshes again
    /// after enabling the grid.
    /// </summary>
    void UpdateAmountOfItemsHeldLabels() {
        foreach (ItemHeld iHeld in itemsHeld) {
            // ItemHeld is a struct copied by foreach, but amountLabel is a component reference, so
            // changes to the label still reach the real UI.
            if (iHeld.amountLabel.isActiveAndEnabled) {
                iHeld.amountLabel.text = (iHeld.amount).ToString();
                if (iHeld.amount < 2)
                    iHeld.amountLabel.alpha = 0;
                else
                    iHeld.amountLabel.alpha = 1;
            }
        }
    }

    public int GetInventoryWidth() {
        return numOfSlotsWide;
    }

    public int GetInventoryHeight() {
        return numOfSlotsHigh;
    }

    public EquipableItem[] GetEquippedItems() {
        return itemsEquipped;
    }

    /// <summary>
    /// Creates a floating icon with a "+amount" label over the player, which rises and fades out
    /// over about a second. Several popups can run at once; each is tracked in itemsPickedUp until
    /// its tween finishes.
    /// </summary>
    private void PlayPickUpItemAnimation(Item theItem, int theAmount) {

        GameObject itemPickedUp = new GameObject("ItemPickedUp");

        // "ANTIDOTE" has 8 letters, so a plain "Antidote" plays GotItem. Only longer names that
        // contain it, such as "AntidoteX", play MixPotions.
        if (theItem.GetName().ToUpper().Contains("ANTIDOTE") && theItem.GetName().Length > 8) {
            FMODUnity.RuntimeManager.PlayOneShot("event:/Inventory/MixPotions", new Vector3(0, 0, 0));
        } else {
            FMODUnity.RuntimeManager.PlayOneShot("event:/Inventory/GotItem", new Vector3(0, 0, 0));
        }

        // Parented beside this manager rather than under invContainer, so popups stay visible
        // while the inventory is closed.
        itemPickedUp.transform.parent = transform.parent;
        itemPickedUp.layer = transform.parent.gameObject.layer;
        itemPickedUp.transform.localScale = new Vector3(30, 30, 30);

        // Same mapping from player position to UI space as LateUpdate, so the popup appears in
        // place on the first frame before LateUpdate takes over.
        itemPickedUp.transform.position = MainUiCamera.instance.GetCamera().ViewportToWorldPoint(GameCamera.instance.GetCamera().WorldToViewportPoint(Player.instance.GetWorldPosition()));
        itemPickedUp.transform.localPosition += itemOffsetFromPlayer;
        itemsPickedUp.Add(itemPickedUp);

        GameObject SpriteFace = new GameObject("Sprite");
        SpriteFace.layer = itemPickedUp.layer;
        SpriteFace.transform.parent = itemPickedUp.transform;
        SpriteFace.transform.localPosition = Vector3.zero;
        SpriteFace.transform.localScale = Vector3.one;
        SpriteRenderer spriteRend = SpriteFace.AddComponent<SpriteRenderer>();
        spriteRend.sprite = theItem.GetSprite();
        Material spriteMaterialCircumventingStencilBuffer = Resources.Load("Materials/SpriteWithAA_NoStencil", typeof(Material)) as Material;
        spriteRend.material = spriteMaterialCircumventingStencilBuffer;
        // The sprite rises 0.5 and moves 1 in z over 1 second. Finishing this tween is what
        // destroys the whole popup, so the 0.8 s fades end before it.
        SpriteFace.transform.DOLocalMove(new Vector3(SpriteFace.transform.localPosition.x,
                                                                SpriteFace.transform.localPosition.y + 0.5f,
                                                                SpriteFace.transform.localPosition.z + 1f), 1f, false).OnComplete(() => {
                                                                    SetItemAnimatingFalse(itemPickedUp);
                                                                });
        // InQuint keeps the icon mostly opaque and fades it sharply near the end.
        spriteRend.DOFade(0f, 0.8f).SetEase(Ease.InQuint);

        GameObject itemAmount = new GameObject("Amount");
        itemAmount.layer = itemPickedUp.layer;
        itemAmount.transform.parent = itemPickedUp.transform;
        itemAmount.transform.localPosition = new Vector3(0.4f, 0, 0);
        itemAmount.transform.localScale = new Vector3(0.02f, 0.02f, 0.02f);

        UILabel label = itemAmount.AddComponent<UILabel>();
        label.ambigiousFont = VisualBank.instance.inGameUIFont;
        label.keepCrispWhenShrunk = UILabel.Crispness.Always;
        // Shows the requested amount, which can be more than what AddItem actually stored if it
        // stopped early.
        label.text = "+" + theAmount;
        itemAmount.transform.DOLocalMove(new Vector3(itemAmount.transform.localPosition.x,
                                                                itemAmount.transform.localPosition.y + 0.5f, 0f), 1f, false);
        DOTween.ToAlpha(() => label.color, x => label.color = x, 0f, 0.8f).SetEase(Ease.InQuint);

        // Set after the popup is added to the list, so LateUpdate starts moving it on the next
        // frame.
        itemIsAnimating = true;
    }

    /// <summary>
    /// Completion callback for one popup: it destroys that popup and clears the animating flag only
    /// when no other popups remain.
    /// </summary>
    private void SetItemAnimatingFalse(GameObject theGo) {
        Destroy(theGo);
        itemsPickedUp.Remove(theGo);

        // While other popups are still in the list, LateUpdate keeps moving them to follow the
        // player.
        if (itemsPickedUp.Count < 1) {
            itemIsAnimating = false;
        }
    }
}
