/*
 * Base type for room objects. Init caches the transform, renderers, animator and collider, and
 * works out a center offset from the collider shape. Subclasses override the interaction, update,
 * visual lookup and save hooks. Init must run before the position helpers, since they read the
 * cached transform and collider.
 */
using UnityEngine;
using Medvedya.SpriteDeformerTools;

public class Furniture : MonoBehaviour
{
	protected Transform theTransform;

	protected Room parentRoom;

	protected SpriteRenderer theRenderer;
	protected SpriteDeformerAnimation theDeformerRenderer;
	protected Animator theAnimator;
	protected Collider2D theCollider;

	protected Vector3 centerOffset = Vector3.zero;

	public Room ParentRoom
	{
		get
		{
			return parentRoom;
		}
	}

	public virtual void Init(Room theParent)
	{
		parentRoom = theParent;
		theTransform = this.transform;
		GetVisualReferences();

		theCollider = this.gameObject.GetComponent<Collider2D>();
		if (theCollider != null)
		{
			Vector2 offset = Vector2.zero;
			// Box and circle colliders use their offset directly. Polygons use the average of the
			// first path's points, e.g. (0,0),(2,0),(2,2),(0,2) sum to (4,4) and divide by 4 to
			// give (1,1). Other collider types leave the offset at zero.
			if (theCollider is BoxCollider2D || theCollider is CircleCollider2D)
			{
				centerOffset = (Vector3)theCollider.offset;
			}
			else if (theCollider is PolygonCollider2D)
			{
				foreach (Vector2 v in ((PolygonCollider2D)theCollider).GetPath(0))
				{
					offset += v;
				}

				offset /= ((PolygonCollider2D)theCollider).GetPath(0).Length;
				centerOffset = (Vector3)offset;
			}
		}	
	}

	protected virtual void GetVisualReferences()
	{
		// A plain SpriteRenderer wins. The deformer is only looked up when there is none, so at
		// most one of the two is set.
		if(this.gameObject.GetComponent<SpriteRenderer>() != null)
		{
			theRenderer = this.gameObject.GetComponent<SpriteRenderer>();
		}
		else if (this.gameObject.GetComponent<SpriteDeformerAnimation>() != null)
		{
			theDeformerRenderer = this.gameObject.GetComponent<SpriteDeformerAnimation>();
		}
		theAnimator = this.gameObject.GetComponent<Animator>();
	}

	public virtual Transform GetTransform()
	{
		return theTransform;
	}

	public virtual Vector3 GetObjectCenter()
	{
		return theTransform.position + centerOffset;
	}

	public virtual void SetSpriteDepth(int spriteDepth)
	{
		// Depth goes to whichever renderer was found. With neither present, the call does nothing.
		if(theRenderer != null)
		{
			theRenderer.sortingOrder = spriteDepth;
		}else if(theDeformerRenderer != null)
		{
			theDeformerRenderer.meshRender.sortingOrder = spriteDepth;
		}
	}

	public virtual void InteractWith()
	{
	}

	public virtual void UpdateFurniture()
	{
	}

	public virtual void RoomAwake()
	{
	}

	/// <summary>
	/// Recomputes the center on every call with the same averaging used in Init. It requires
	/// theCollider to have been set.
	/// </summary>
	public virtual Vector3 GetColliderCenterWorldPosition()
	{
		Vector2 offset = new Vector2();
		if (theCollider is PolygonCollider2D)
		{
			foreach (Vector2 v in ((PolygonCollider2D)theCollider).GetPath(0))
			{
				offset += v;
			}

			offset /= ((PolygonCollider2D)theCollider).GetPath(0).Length;
			return theTransform.position + (Vector3)offset;
		}
		return theTransform.position + (Vector3)theCollider.offset;
	}

	//For saving and loading furniture states
	public virtual FurnitureLoadPackage GetLoadPackage()
	{
		return new FurnitureLoadPackage();
	}
	public virtual void LoadPackageData(FurnitureLoadPackage package)
	{
	}

}
