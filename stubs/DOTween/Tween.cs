// Stand-in for DOTween (DG.Tweening): Tween, the base of tweeners and sequences, with their clock. A stand-in, not DOTween's code.
using System;

namespace DG.Tweening {
	public abstract class Tween {
		internal float delay, duration, elapsed;
		internal int loops = 1;
		internal bool yoyo, independentUpdate;
		internal Ease ease = Ease.OutQuad;
		internal float amplitude = 1.70158f;
		internal bool active = true, playing = true, started, complete, nested;
		internal TweenCallback onStart, onUpdate, onComplete;

		// Start values are read when the delay is over, as the tween starts.
		internal virtual void Startup(){}
		// position: time within the current loop, 0..duration.
		internal abstract void Render(float position);
		internal virtual bool TargetGone(){ return false; }

		internal float FullTime(){ return delay + duration * Math.Max(loops, 1); }

		// Moves the clock to e seconds since the tween was first played, delay included.
		internal void GoTo(float e){
			if(complete || !active) return;
			elapsed = e;
			if(elapsed < delay) return;
			if(!started){
				started = true;
				Startup();
				if(onStart != null) onStart();
				if(!active) return;
			}
			float t = elapsed - delay;
			bool done = duration <= 0f || (loops >= 0 && t >= duration * loops);
			int loop;
			float pos;
			if(done){
				loop = Math.Max(loops, 1) - 1;
				pos = duration;
			} else {
				loop = (int)(t / duration);
				pos = t - loop * duration;
			}
			if(yoyo && loop % 2 == 1) pos = duration - pos;
			Render(pos);
			if(onUpdate != null) onUpdate();
			if(done){
				complete = true;
				if(onComplete != null) onComplete();
				if(!nested) KillNow();
			}
		}

		internal virtual void KillNow(){
			active = false;
		}
	}
}
