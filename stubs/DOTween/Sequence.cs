// Stand-in for DOTween (DG.Tweening): Sequence, a timeline of tweens and callbacks at set times. A stand-in, not DOTween's code.
using System.Collections.Generic;

namespace DG.Tweening {
	public sealed class Sequence : Tween {
		class Item {
			public float at;
			public Tween tween;
			public TweenCallback callback;
		}

		readonly List<Item> items = new List<Item>();
		float last = -1f;

		internal void Add(float at, Tween tween, TweenCallback callback){
			int i = items.Count;
			while(i > 0 && items[i - 1].at > at) i--;
			items.Insert(i, new Item { at = at, tween = tween, callback = callback });
			float end = at + (tween != null ? tween.FullTime() : 0f);
			if(end > duration) duration = end;
		}

		internal override void Render(float pos){
			foreach(Item it in items){
				if(!active) return;
				if(it.callback != null){
					if(it.at > last && it.at <= pos) it.callback();
				} else if(pos >= it.at && it.tween.active){
					if(it.tween.TargetGone()) it.tween.KillNow();
					else it.tween.GoTo(pos - it.at);
				}
			}
			last = pos;
		}

		internal override void KillNow(){
			active = false;
			foreach(Item it in items)
				if(it.tween != null) it.tween.KillNow();
		}
	}
}
