using UnityEngine;

/// <summary>
/// A squirrel: it leaps at the player and is lured by acorns. An antidote acorn pacifies it, a
/// poisoned one makes it hostile again. Emitter 0 is its jump sound, emitter 1 its eating sound.
/// </summary>
public class Squirrel : JumpAttackNPC
{
	public override void Init(Room startingRoom, bool dynamicCreation)
	{
		// Foods are added once, so a second Init does not list them twice.
		if (!foodItemTypes.Contains("Acorn"))
		{
			AddFoodTypes("Acorn", "AcornPoison", "AcornAntidote");
		}
		base.Init(startingRoom, dynamicCreation);
	}
}
