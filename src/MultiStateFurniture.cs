/*
 * Furniture that swaps its sprite by index into spriteStates and saves the chosen index so loading
 * shows the same sprite.
 */
using UnityEngine;

public class MultiStateFurniture : Furniture
{
	public Sprite[] spriteStates;

	protected int currState;

	public virtual void GoToState(int stateIndex)
	{
		// Only indices 0 to Length-1 are applied. With three sprites, 3 or -1 leave the current
		// state and sprite unchanged, and an empty array rejects every index.
		if(stateIndex >= 0 && stateIndex <= spriteStates.Length - 1)
		{
			currState = stateIndex;
			theRenderer.sprite = spriteStates[currState];
		}
	}

	[System.Serializable]
	public class MultiStateFurnitureLoadPackage : FurnitureLoadPackage
	{
		public int currState;

		public MultiStateFurnitureLoadPackage(int theState)
		{
			currState = theState;
		}
	}

	public override FurnitureLoadPackage GetLoadPackage()
	{
		return new MultiStateFurnitureLoadPackage(currState);
	}

	public override void LoadPackageData(FurnitureLoadPackage package)
	{
		base.LoadPackageData(package);
		// The package must be a MultiStateFurnitureLoadPackage. GoToState then reapplies the
		// sprite.
		currState = ((MultiStateFurnitureLoadPackage)package).currState;
		GoToState(currState);
	}
}
