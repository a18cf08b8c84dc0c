/*
 * Animates a sprite sheet laid out as one vertical column of frames by shifting the material's
 * texture offset. Init measures the frame height from the texture and indexes the serialized
 * sequences by name. PlayAnimation stops any running coroutine and starts PlayAnimationSequence,
 * which steps frame by frame toward the end frame and can loop. SetFrame and StopAnimation share
 * the running flags, so setting a frame by hand halts playback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class AnimationSequence {
	public int startFrame;
	public int endFrame = 1;
	public string animationName = string.Empty;

	public AnimationSequence(string theName, int theStart, int theEnd){
		this.animationName = theName;
		this.startFrame = theStart;
		this.endFrame = theEnd;
	}
}

public class SpriteAnimation : MonoBehaviour {
	
	
	private Material theMaterial;
	public AnimationSequence [] Animations;
	public SpriteDimensions SpriteDimensions;
	public MeshRenderer theRenderer;

	private float frameSize;
	private int currFrame;
	private bool animationRunning = false;
	
	Dictionary<string,AnimationSequence> animationDictionary = new Dictionary<string, AnimationSequence>();
	AnimationSequence activeAnimation;
	IEnumerator activeAnimationRoutine;
	
	public virtual void Awake () {
		Init(theRenderer.material);
	}
	
	public virtual void Init(Material spriteMaterial){
		theMaterial = spriteMaterial;
		// Rows is the texture height divided by the frame height: 512 / 64 gives 8 rows and a
		// frameSize of 0.125 in UV space. Integer division drops any remainder.
		int rows = theMaterial.mainTexture.height / SpriteDimensions.Height;
		frameSize = 1f / rows;
		
		for(int x=0;x<Animations.Length;x++){
			// Dictionary.Add throws on a duplicate animation name.
			animationDictionary.Add(Animations[x].animationName,Animations[x]);
		}
	}
	
	public virtual void StopAnimation(){
		if(animationRunning){
			StopCoroutine(activeAnimationRoutine);
			activeAnimationRoutine = null;
			activeAnimation = null;
			animationRunning = false;
		}
	}
	
	
	public virtual void PlayAnimation(string animationName, bool looping, float frameChangeRate){
		// A request for the animation already playing is ignored, so calling this every frame does
		// not restart it; an unknown name throws KeyNotFoundException.
		if(activeAnimation == animationDictionary[animationName]){
			return;
		}
		
		StopAnimation();
		
		activeAnimationRoutine = PlayAnimationSequence(animationDictionary[animationName], looping, frameChangeRate);
		StartCoroutine(activeAnimationRoutine);
	}

	protected virtual IEnumerator PlayAnimationSequence(AnimationSequence theSequence, bool looping, float frameChangeRate) {
		animationRunning = true;
		activeAnimation = theSequence;
		do {
			currFrame = theSequence.startFrame;
			// UV y runs bottom-up, so frame 0 sits at offset 1 - frameSize. With 8 rows, frame 2
			// gives 1 - 3 * 0.125 = 0.625.
			theMaterial.mainTextureOffset = new Vector2(0, 1 - (currFrame + 1) * frameSize);
			// The step is +1 or -1, so sequences can play backwards; when start and end are equal,
			// the while loop below never runs.
			int frameDelta = (int)Mathf.Sign(theSequence.endFrame - theSequence.startFrame);

			while( theSequence.endFrame > theSequence.startFrame ? currFrame < theSequence.endFrame : currFrame > theSequence.endFrame ) {
				yield return new WaitForSeconds(frameChangeRate);
				currFrame += frameDelta;
				theMaterial.mainTextureOffset = new Vector2(0, 1 - (currFrame + 1) * frameSize);
			}
			// Holds the last frame for one extra interval before jumping back to the start frame.
			if(looping){
				yield return new WaitForSeconds(frameChangeRate);
			}
		} while(looping);
		
		activeAnimation = null;
		animationRunning = false;

		yield return null;
	}


	/// <summary>
	/// Stops playback first so the coroutine cannot overwrite the chosen frame.
	/// </summary>
	public virtual void SetFrame(int frameIndex) {
        StopAnimation();
		currFrame = frameIndex;
		theMaterial.mainTextureOffset = new Vector2(0, 1 - (frameIndex + 1) * frameSize);
	}
	
	
	public virtual AnimationSequence GetActiveAnimationSequence(){
		return activeAnimation;
	}

	public virtual AnimationSequence GetAnimationSequence(string animationName){
		return animationDictionary[animationName];
	}	
}
