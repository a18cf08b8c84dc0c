/*
 * Gathers an actor's sprite, deformer, shadow, light, particle, physics, collider and animator
 * references and hands them out through getters and virtual position properties. Nothing in the
 * class assigns the protected fields, so a subclass must fill them first, and the position
 * properties read theTransform.
 */
using UnityEngine;
using FMODUnity;
using Medvedya.SpriteDeformerTools;

public class Actor : MonoBehaviour
	{
	/// <summary>
	/// DialogManager checks the length before use, then plays index 1 for the speaker named Player
	/// and index 0 for every other speaker.
	/// </summary>
	public StudioEventEmitter[] soundEmitters;

	protected GameObject theGameObject;
	protected Transform theTransform;
	protected Rigidbody2D theRigidBody;
	protected SpriteRenderer theRenderer;
	protected SpriteDeformerAnimation theDeformerRenderer;
	protected SpriteRenderer theShadow;
	protected SpriteRenderer theLightSprite;
	protected SpriteRenderer theLightOverlay;
	protected ParticleSystem theParticleSystem;    
	protected ParticleSystemRenderer theParticlesRend;                     
	public Animator theAnimator;
	protected Collider2D theCollider;

	virtual public Vector3 WorldPosition
	{
		get
		{
			return theTransform.position;
		}
	}
	virtual public Vector3 LocalPosition
	{
		get
		{
			return theTransform.localPosition;
		}
	}

	public SpriteRenderer GetSpriteRenderer()
	{
		return theRenderer;
	}

	public SpriteDeformerAnimation GetDeformerRenderer()
	{
		return theDeformerRenderer;
    }

	public SpriteRenderer GetShadowRenderer()
	{
		return theShadow;
	}
	public SpriteRenderer GettheLightSpriteRenderer()
	{
		return theLightSprite;
	}
	public SpriteRenderer GettheLightOverlayRenderer()
	{
		return theLightOverlay;
    }
	public ParticleSystem GetParticleSystem()
	{
        return theParticleSystem;
	}
	public Collider2D GetCollider()
	{
        return theCollider;
    }
}
