using UnityEngine;
using DG.Tweening;

//for use with the bathroom sink, maybe these will be combined again 
public class BathroomMirror : MultiStateFurniture {

	/// <summary>
	/// Both overrides only defer to the base; the sink drives this mirror's states.
	/// </summary>
	public override void Init(Room theParent) {
	
		base.Init (theParent);
	}

	#region Interactions

	public override void InteractWith () {

		base.InteractWith ();
	}

	//the closing is handled in BathroomSink
	void ReturnToClosed() {
	}

	#endregion 
}
