using UnityEngine;

/// <summary>
/// NPC that acts on whatever stays inside its trigger collider; subclasses say what happens.
/// </summary>
public abstract class TriggerZoneNPC : NPC
{
	void OnTriggerStay2D(Collider2D other)
	{
		TriggerStay(other);
	}

	protected abstract void TriggerStay(Collider2D other);
}
