/*
 * A plain item shown as "Tissue Spider" whose sprite key has no space.
 */
using UnityEngine;

public class TissueSpider : Item {

	public TissueSpider() {
		name = "Tissue Spider";
		description = "I've caught a spider.";
		
		SetSprite("TissueSpider");
	}
	
	public override void Use() {
		base.Use ();
	}
}
