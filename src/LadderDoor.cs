using UnityEngine;

/// <summary>
/// Ladder that acts as a door, climbable only from below and roughly level with it.
/// </summary>
public class LadderDoor : Door
{
    //Store stuff
    private bool isClimbing;
    private SitOnTopOf sitOnTopOfScript;

    public TreehouseTree treehouseTree;

    public override void Init(Room theParent)
    {
        base.Init(theParent);

        //Get component
        sitOnTopOfScript = gameObject.GetComponent<SitOnTopOf>();
    }

    public override void InteractWith()
    {
        //So the ladder door only works from the right side

        //Values first
        Vector3 doorCenter = GetColliderCenterWorldPosition();
        Vector3 playerCenter = Player.instance.GetColliderCenterWorldPosition();

        // The player must be below the door and within 0.4 units across. At 0.5 units the player
        // is told to stand closer.
        if (playerCenter.y < doorCenter.y && Mathf.Abs(playerCenter.x - doorCenter.x) < 0.4f)
        {
            //Do climb
            base.InteractWith();

            //Set Animator
            Player.instance.theAnimator.SetBool("Climb", true);
        }
        //Player is to far away
        else if (playerCenter.y < doorCenter.y && Mathf.Abs(playerCenter.x - doorCenter.x) >= 0.4f)
        {
            DialogManager.instance.DisplayDialog("ladderStandCloser", new Actor[] { Player.instance }, false, null, true);
        }
        else if (playerCenter.y > doorCenter.y)
        {
            DialogManager.instance.DisplayDialog("ladderBack", new Actor[] { Player.instance }, false, null, true);
        }
    }

    public override void SetSpriteDepth(int spriteDepth)
    {
        //Player is climbing, so set to higher priority
        if (isClimbing)
        {
            // While climbing, the ladder stays at least one order behind the player, so the player
            // draws in front of it.
            base.SetSpriteDepth(Mathf.Min(spriteDepth, Player.instance.GetSpriteRenderer().sortingOrder - 1));
        }
        //Just set normally
        else
        {
            base.SetSpriteDepth(spriteDepth);
        }
    }

    //Same as door but disables sitOntopOf and set climbing variables
    public override void OpenAnimation(float initialDelay)
    {
        //Disable sit on top off script
        sitOnTopOfScript.enabled = false;

        //Set climbing on
        isClimbing = true;

        //Enable sit behind of tree for climb mode
        treehouseTree.SetSitBehindEnabled(true);

        //Do door
        base.OpenAnimation(initialDelay);
    }

    /// <summary>
    /// Undoes the climb settings when the room wakes again.
    /// </summary>
    public override void RoomAwake()
    {
        base.RoomAwake();

        //Enable sit on top off
        sitOnTopOfScript.enabled = true;

        //Set climbing off
        isClimbing = false;

        //Stop sit behind of tree for climb mode
        treehouseTree.SetSitBehindEnabled(false);
    }
}
