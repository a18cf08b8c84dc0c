/*
 * A throwable yellow ball item whose Use and Throw only defer to the base classes.
 */
using UnityEngine;

public class YellowBall : ThrowableItem {
	
	public YellowBall() {
		name = "YellowBall";
		description = "This is fun to kick around.";
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}
	
	public override void Throw() {
		base.Throw ();
	}
}
