/*
 * Drives a hopping vehicle from player input. Each frame UpdateVehicle reads both axes: any held
 * direction launches a jump with a fixed velocity, the jump button hops in place, and the interact
 * button dismounts. A jump clears canJump, so all input is ignored until AllowJump, scheduled by
 * Invoke after jumpTime, stops the body and accepts input again. The visible hop is faked with
 * DOTween: spriteHeight rises to jumpHeight over the first half of jumpTime and falls back over
 * the second, SpriteHeightUpdate offsets the sprite from its rest position, and the shadow fades
 * in and out in step. Init must run first, because it caches the sprite transform, rest position
 * and shadow.
 */
using DG.Tweening;
using UnityEngine;

public class PogoStick : Vehicle
{
	public override void Init(VehicleNPC attatchedNpc)
	{
		// Base Init must run first: it finds the Sprite child whose renderer transform is cached
		// on the next line.
		base.Init(attatchedNpc);
		this.spriteTransform = this.theRenderer.transform;
		// Baseline for every height offset, so the sprite returns exactly here when spriteHeight
		// is back at 0.
		this.spriteRestPosition = this.spriteTransform.localPosition;
		foreach (Transform child in this.theTransform)
		{
			if (child.gameObject.name == "Shadow")
			{
				this.shadowSprite = child.gameObject.GetComponent<SpriteRenderer>();
				// The shadow starts fully transparent and only shows while a jump is under way.
				this.shadowSprite.color = new Color(1f, 1f, 1f, 0f);
			}
		}
	}

	public override void UpdateVehicle()
	{
		base.UpdateVehicle();
		if (!this.canJump)
		{
			return;
		}
		Vector2 inputDirection = Vector2.zero;
		// Each axis counts when its button is held with a matching raw sign, or when the smoothed
		// axis passes 0.15 either way. Opposite directions cancel: up and down together give zero
		// and fall through to the button checks.
		if ((Input.GetButton("VERTICAL") && Input.GetAxisRaw("VERTICAL") > 0f) || Input.GetAxis("VERTICAL") >= 0.15f)
		{
			inputDirection += Vector2.up;
		}
		if ((Input.GetButton("VERTICAL") && Input.GetAxisRaw("VERTICAL") < 0f) || Input.GetAxis("VERTICAL") <= -0.15f)
		{
			inputDirection -= Vector2.up;
		}
		if ((Input.GetButton("HORIZONTAL") && Input.GetAxisRaw("HORIZONTAL") > 0f) || Input.GetAxis("HORIZONTAL") >= 0.15f)
		{
			inputDirection += Vector2.right;
		}
		if ((Input.GetButton("HORIZONTAL") && Input.GetAxisRaw("HORIZONTAL") < 0f) || Input.GetAxis("HORIZONTAL") <= -0.15f)
		{
			inputDirection -= Vector2.right;
		}
		if (inputDirection != Vector2.zero)
		{
			// Vertical input wins for facing, so a diagonal such as (1,1) gives direction 1. Only
			// left flips the sprite horizontally.
			if (inputDirection.y < 0f)
			{
				this.direction = 3;
				this.spriteTransform.localScale = new Vector3(1f, 1f, 1f);
			}
			else if (inputDirection.y > 0f)
			{
				this.direction = 1;
				this.spriteTransform.localScale = new Vector3(1f, 1f, 1f);
			}
			else if (inputDirection.x > 0f)
			{
				this.direction = 0;
				this.spriteTransform.localScale = new Vector3(1f, 1f, 1f);
			}
			else
			{
				this.direction = 2;
				this.spriteTransform.localScale = new Vector3(-1f, 1f, 1f);
			}
			this.Jump(inputDirection);
			return;
		}
		if (Input.GetButtonDown("JUMP/ACTION"))
		{
			this.VerticalJump();
			return;
		}
		if (Input.GetButtonDown("INTERACT"))
		{
			this.GetOffVechicle();
		}
	}

	private void Jump(Vector2 jumpDirection)
	{
		this.canJump = false;
		this.theAnimator.SetTrigger("Jump");
		this.theAnimator.SetInteger("Direction", this.direction);
		// Ends the jump after the full jumpTime; each height tween below takes half of it.
		base.Invoke("AllowJump", this.jumpTime);
		DOTween.To(delegate()
		{
			return this.spriteHeight;
		}, delegate(float x)
		{
			this.spriteHeight = x;
		}, this.jumpHeight, this.jumpTime * 0.5f).OnUpdate(delegate()
		{
			this.SpriteHeightUpdate();
		}).SetEase(Ease.OutCubic);
		// The descent is delayed by the rise's length so it starts at the apex: with jumpTime 0.5
		// the sprite is 0.5 units up at 0.25 s and lands at 0.5 s.
		DOTween.To(delegate()
		{
			return this.spriteHeight;
		}, delegate(float x)
		{
			this.spriteHeight = x;
		}, 0f, this.jumpTime * 0.5f).SetDelay(this.jumpTime * 0.5f).OnUpdate(delegate()
		{
			this.SpriteHeightUpdate();
		}).SetEase(Ease.InCubic);
		this.shadowSprite.DOColor(new Color(1f, 1f, 1f, 0.5f), this.jumpTime * 0.5f).SetEase(Ease.OutCubic);
		this.shadowSprite.DOColor(new Color(1f, 1f, 1f, 0f), this.jumpTime * 0.5f).SetDelay(this.jumpTime * 0.5f).SetEase(Ease.InCubic);
		// Normalizing keeps diagonal hops as fast as straight ones: (1,1) becomes about
		// (0.71,0.71), times jumpSpeed 3 gives speed 3.
		this.theRigidBody.velocity = jumpDirection.normalized * this.jumpSpeed;
	}

	/// <summary>
	/// Same animation, timing and shadow as Jump, but sets no velocity.
	/// </summary>
	private void VerticalJump()
	{
		this.canJump = false;
		this.theAnimator.SetTrigger("Jump");
		this.theAnimator.SetInteger("Direction", this.direction);
		base.Invoke("AllowJump", this.jumpTime);
		DOTween.To(delegate()
		{
			return this.spriteHeight;
		}, delegate(float x)
		{
			this.spriteHeight = x;
		}, this.jumpHeight, this.jumpTime * 0.5f).OnUpdate(delegate()
		{
			this.SpriteHeightUpdate();
		}).SetEase(Ease.OutCubic);
		DOTween.To(delegate()
		{
			return this.spriteHeight;
		}, delegate(float x)
		{
			this.spriteHeight = x;
		}, 0f, this.jumpTime * 0.5f).SetDelay(this.jumpTime * 0.5f).OnUpdate(delegate()
		{
			this.SpriteHeightUpdate();
		}).SetEase(Ease.InCubic);
		this.shadowSprite.DOColor(new Color(1f, 1f, 1f, 0.5f), this.jumpTime * 0.5f).SetEase(Ease.OutCubic);
		this.shadowSprite.DOColor(new Color(1f, 1f, 1f, 0f), this.jumpTime * 0.5f).SetDelay(this.jumpTime * 0.5f).SetEase(Ease.InCubic);
	}

	/// <summary>
	/// Zeroing the velocity here is what ends a directional hop; input is read again from the next
	/// UpdateVehicle.
	/// </summary>
	private void AllowJump()
	{
		this.theRigidBody.velocity = Vector2.zero;
		this.canJump = true;
		this.theAnimator.SetTrigger("GoToIdle");
	}

	private void SpriteHeightUpdate()
	{
		this.spriteTransform.localPosition = this.spriteRestPosition + new Vector3(0f, this.spriteHeight, 0f);
	}

	private Transform spriteTransform;

	private Vector3 spriteRestPosition;

	private float spriteHeight;

	private SpriteRenderer shadowSprite;

	private float jumpCooldown = 0.5f;

	private bool canJump = true;

	/// <summary>
	/// Facing code sent to the animator: 0 right, 1 up, 2 left, 3 down, as set in UpdateVehicle;
	/// starts facing down.
	/// </summary>
	private int direction = 3;

	private float jumpSpeed = 3f;

	private float jumpHeight = 0.5f;

	private float jumpTime = 0.5f;
}
