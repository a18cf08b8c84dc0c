/*
 * Base for throwable items. It sets isThrowable and provides an empty Throw for subclasses.
 */
using UnityEngine;

public abstract class ThrowableItem : Item {
	
	protected ThrowableItem() {
        isThrowable = true;
	}
	
	public virtual void Throw() {
	}
}
