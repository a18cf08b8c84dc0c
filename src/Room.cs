/*
 * Groups everything under a room object. Init finds the doors, furniture, saveables and all active
 * renderers, colliders and particle systems, and registers the room's name with NPCManager.
 * SetRenderersEnabled switches those collections on or off together, and the Add and Remove
 * methods keep them in step with objects that enter or leave. OrganizeFurniture sorts furniture by
 * y and derives furnitureYRange. Each LateUpdate then uses that range to give furniture and NPCs
 * sorting orders in front of or behind the player's sprite. Init must run before the other
 * methods, since the arrays and lists are null until then.
 */
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;
using Medvedya.SpriteDeformerTools;

public class Room : MonoBehaviour
{
    public GameObject baseSpriteObj;
    protected Transform theTransform;

    /// <summary>
    /// Sorted by ascending world y once OrganizeFurniture has run.
    /// </summary>
    protected Furniture[] roomFurniture;
    protected Door[] roomDoors;
    protected UniqueSaveable[] roomUniqueSaveable;
    protected List<SpriteRenderer> allRenderers;
    protected List<SpriteDeformerAnimation> allDeformRenderers;
    protected List<MeshRenderer> allMeshRenderers;
    protected List<Collider2D> allColliders2D;
    protected List<ParticleSystem> allParticleSystems;

    protected float maxFurnitureY;
    protected float minFurnitureY;
    protected float furnitureYRange;
    protected float playersSpriteDepth;
    /// <summary>
    /// Number of sorting orders spread on each side of the player's band.
    /// </summary>
    protected float depthRange = 40;
    protected AstarPath thePath;

    public virtual void Init()
    {
        theTransform = transform;
        thePath = gameObject.GetComponentInChildren<AstarPath>();

        // Snapshot of the player's sorting order at Init; later changes to the player's order are
        // not picked up.
        playersSpriteDepth = Player.instance.GetSpriteRenderer().sortingOrder;
        InitDoors();
        OrganizeFurniture();
        InitUniqueSaveable();
        // Inactive children are skipped here, so objects activated or created later must be
        // registered through the Add methods.
        allRenderers = new List<SpriteRenderer>(gameObject.GetComponentsInChildren<SpriteRenderer>(false));
        allDeformRenderers = new List<SpriteDeformerAnimation>(gameObject.GetComponentsInChildren<SpriteDeformerAnimation>(false));
        allMeshRenderers = new List<MeshRenderer>(gameObject.GetComponentsInChildren<MeshRenderer>(false));
        allColliders2D = new List<Collider2D>(gameObject.GetComponentsInChildren<Collider2D>(false));
        allParticleSystems = new List<ParticleSystem>(gameObject.GetComponentsInChildren<ParticleSystem>(false));
        NPCManager.instance.AddNewRoomToDictionary(gameObject.name);
	}

    public virtual string GetRoomName()
    {
        return gameObject.name;
    }

    public virtual void SetRenderersEnabled(bool newState)
	{
		foreach (SpriteRenderer spriteRender in allRenderers)
		{
			if (spriteRender != null)
			{
                // When showing, DoorHeader and TheEntityFlicker sprites are left as they are; when
                // hiding, they are disabled like the rest.
                if (spriteRender.gameObject.name.StartsWith("DoorHeader") && newState)
                {
                    continue;
                }
                if (spriteRender.gameObject.name.StartsWith("TheEntityFlicker") && newState)
                {
                    continue;
                }
                spriteRender.enabled = newState;
            }
		}

        foreach (SpriteDeformerAnimation spriteDeformerRender in allDeformRenderers)
        {
            if(spriteDeformerRender != null)
            {
                spriteDeformerRender.meshRender.enabled = newState;
            }
        }

        foreach (MeshRenderer meshRender in allMeshRenderers)
        {
            if (meshRender != null)
            {
                meshRender.enabled = newState;
            }
        }

        foreach (Collider2D collider2D in allColliders2D)
        {
            // Colliders on HiddenUnderItem objects are left alone. For every other collider,
            // BabyBro's wander is paused on hide and resumed on show; while BabyBro is in the
            // crib, its collider is disabled instead. This runs once per collider.
            if (collider2D != null && collider2D.gameObject.GetComponent<HiddenUnderItem>() == null)
            {
                collider2D.enabled = newState;
                if (!BabyBro.instance.IsInCrib)
                {
                    if (!newState)
                    {
                        BabyBro.instance.PauseWander();
                    }
                    else
                    {
                        BabyBro.instance.ResumeWander();
                    }
                }
                else
                {
                    BabyBro.instance.GetCollider().enabled = false;
                }
            }
        }

        foreach (ParticleSystem particleSystem in allParticleSystems)
        {
            if (particleSystem != null)
            {
                // Only the particle renderer is toggled, so the system keeps simulating while
                // hidden.
                particleSystem.gameObject.GetComponent<ParticleSystemRenderer>().enabled = newState;
            }
        }
    }

    protected virtual void InitDoors()
    {
        roomDoors = gameObject.GetComponentsInChildren<Door>();
        for(int i = 0; i < roomDoors.Length; i++)
        {
            roomDoors[i].Init(this);
        }
    }

    protected virtual void InitUniqueSaveable()
    {
        roomUniqueSaveable = gameObject.GetComponentsInChildren<UniqueSaveable>();
    }

    public virtual Door[] GetDoors()
    {
        return roomDoors;
    }

    /// <summary>
    /// Returns the first door whose GameObject name matches exactly, or null if none does.
    /// </summary>
    public virtual Door GetDoorByName(string doorName)
    {
        for(int i = 0; i < roomDoors.Length; i++)
        {
            if(roomDoors[i].gameObject.name == doorName)
            {
                return roomDoors[i];
            }
        }
        return null;
    }


    /// <summary>
    /// Initialises every furniture piece, then insertion-sorts the pieces by y. Each piece goes
    /// before the first sorted piece with a greater y, and equal y keeps discovery order. For
    /// example, ys 2, 0, 1 give [2], then [0, 2], then [0, 1, 2].
    /// </summary>
    protected virtual void OrganizeFurniture()
    {
        Furniture[] allUnsortedFurni = gameObject.GetComponentsInChildren<Furniture>();
        if(allUnsortedFurni.Length > 0)
        {
            for(int i = 0; i < allUnsortedFurni.Length; i++)
            {
                allUnsortedFurni[i].Init(this);
            }
            List<Furniture> allSortedFurni = new List<Furniture>(allUnsortedFurni.Length);
            allSortedFurni.Add(allUnsortedFurni[0]);
            if(allUnsortedFurni.Length > 1)
            {
                for(int unsortedIndex = 1; unsortedIndex < allUnsortedFurni.Length; unsortedIndex++)
                {
                    bool addedInMiddle = false;
                    for(int sortIndex = 0; sortIndex < allSortedFurni.Count; sortIndex++)
                    {
                        if(allUnsortedFurni[unsortedIndex].GetTransform().position.y < allSortedFurni[sortIndex].GetTransform().position.y)
                        {
                            allSortedFurni.Insert(sortIndex, allUnsortedFurni[unsortedIndex]);
                            addedInMiddle = true;
                            break;
                        }
                    }
                    if(addedInMiddle == false)
                    {
                        allSortedFurni.Add(allUnsortedFurni[unsortedIndex]);
                    }
                }
            }
            roomFurniture = allSortedFurni.ToArray();
            // The list is ascending, so the first entry gives the minimum y and the last gives the
            // maximum.
            minFurnitureY = roomFurniture[0].GetTransform().position.y;
            maxFurnitureY = roomFurniture[roomFurniture.Length - 1].GetTransform().position.y;
            // The range is padded by 10% so the lerp fraction stays below 1 inside the furniture
            // span. If there is one item or all share the same y, it is kept just above 0, so that
            // an object level with the player sorts next to him and any other at the full offset.
            furnitureYRange = Mathf.Max((maxFurnitureY - minFurnitureY) * 1.1f, Mathf.Epsilon);
        }
        else
        {
            // With no furniture the array is empty, and the Epsilon range sends anything off the
            // player's y to the full offset in LateUpdate.
            roomFurniture = allUnsortedFurni;
            furnitureYRange = Mathf.Epsilon;
        }
    }

    /// <summary>
    /// Objects at or above the player's y are drawn behind, from depth − 10 down to depth − 50;
    /// those below are drawn in front, from depth + 10 up to + 50. With player depth 100 and a
    /// range of 2.2, a piece 1.1 above gets Lerp(90, 50, 0.5) = 70, and one 1.1 below gets 130.
    /// Mathf.Lerp clamps, so anything beyond the range gets the full offset.
    /// </summary>
    protected virtual void LateUpdate()
    {
        float playersY = Player.instance.GetColliderCenterWorldPosition().y;
        for (int i = 0; i < roomFurniture.Length; i++)
        {
            int theSpriteDepth = 0;
            // Furniture is measured from its object centre, while the player and NPCs use their
            // collider centres.
            Vector3 furniturePosition = roomFurniture[i].GetObjectCenter();
            if (furniturePosition.y >= playersY)
            {
                theSpriteDepth = (int)Mathf.Lerp(playersSpriteDepth - 10, (playersSpriteDepth - 10 - depthRange), ((furniturePosition.y - playersY) / furnitureYRange));
            }
            else
            {
                theSpriteDepth = (int)Mathf.Lerp(playersSpriteDepth + 10, (playersSpriteDepth + 10 + depthRange), ((playersY - furniturePosition.y) / furnitureYRange));
            }

            roomFurniture[i].SetSpriteDepth(theSpriteDepth);
        }

        // NPCs are fetched by room name from NPCManager each frame, and null entries are skipped.
        NPC[] roomNPCS = NPCManager.instance.GetAllNPCsInRoom(gameObject.name);
        for (int i = 0; i < roomNPCS.Length; i++)
        {
            if (roomNPCS[i] != null && roomNPCS[i].gameObject != null)
            {
                int theSpriteDepth = 0;
                Vector3 NPCPosition = roomNPCS[i].GetColliderCenterWorldPosition();
                if (NPCPosition.y >= playersY)
                {
                    theSpriteDepth = (int)Mathf.Lerp(playersSpriteDepth - 10, (playersSpriteDepth - 10 - depthRange), ((NPCPosition.y - playersY) / furnitureYRange));
                }
                else
                {
                    theSpriteDepth = (int)Mathf.Lerp(playersSpriteDepth + 10, (playersSpriteDepth + 10 + depthRange), ((playersY - NPCPosition.y) / furnitureYRange));
                }
                roomNPCS[i].SetSpriteDepth(theSpriteDepth);
            }
        }
    }

    public virtual Transform GetTransform()
    {
        return theTransform;
    }

    /// <summary>
    /// The Add methods ignore objects already listed, and the Remove methods ignore objects that
    /// are not listed.
    /// </summary>
    public virtual void AddRendererToRoom(SpriteRenderer rend)
    {
        if (!allRenderers.Contains(rend))
        {
            allRenderers.Add(rend);
        }
    }

    public virtual void AddDeformRendererToRoom(SpriteDeformerAnimation deform)
    {
        if (!allDeformRenderers.Contains(deform))
        {
            allDeformRenderers.Add(deform);
        }
    }

	public virtual void AddColliderToRoom(Collider2D col)
	{
		if (!allColliders2D.Contains(col))
		{
            allColliders2D.Add(col);
        }
	}

	public virtual void AddParticlesToRoom(ParticleSystem part)
	{
		if (!allParticleSystems.Contains(part))
		{
			allParticleSystems.Add(part);
		}
	}

	public virtual void RemoveRendererFromRoom(SpriteRenderer rend)
    {
        if (allRenderers.Contains(rend))
        {
            allRenderers.Remove(rend);
        }
    }

    public virtual void RemoveDeformRendererFromRoom(SpriteDeformerAnimation deform)
    {
        if (allDeformRenderers.Contains(deform))
        {
            allDeformRenderers.Remove(deform);
        }
    }

	public virtual void RemoveParticlesFromRoom(ParticleSystem part)
	{
		if (allParticleSystems.Contains(part))
		{
			allParticleSystems.Remove(part);
		}
	}

	public virtual void RemoveColliderFromRoom(Collider2D col)
    {
        if (allColliders2D.Contains(col))
        {
            allColliders2D.Remove(col);
        }
    }

    /// <summary>
    /// Forwards to every furniture piece in ascending-y order.
    /// </summary>
    public virtual void UpdateFurniture()
	{
		for (int i = 0; i < roomFurniture.Length; i++)
		{
			roomFurniture[i].UpdateFurniture();
		}
	}

    public virtual void RoomAwake()
	{
		for (int i = 0; i < roomFurniture.Length; i++)
		{
			roomFurniture[i].RoomAwake();
		}
	}

	/// <summary>
	/// Returns the room's own sorted array, not a copy.
	/// </summary>
	public Furniture[] GetFurniture()
	{
        return roomFurniture;
	}

    public UniqueSaveable[] GetUniqueSaveable()
    {
        return roomUniqueSaveable;
    }
}
