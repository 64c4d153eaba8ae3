/*
 * Cycles a SpriteRenderer through the sprites array. Awake shows the first sprite, ChangeSprite
 * steps forward and wraps back to the start, and StartPlay begins advancing one frame every 1 /
 * autoPlayFPS seconds, so 10 FPS gives one change every 0.1 seconds.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class SpriteControl : MonoBehaviour {
	public Sprite[] sprites;
	public float autoPlayFPS;
	
	private SpriteRenderer sprite;
	private int index;
	private bool autoPlay;
	private float SPF;
	private float curTime;
	
	private void Awake(){
		sprite = GetComponent<SpriteRenderer>();
		index = 0;
		if (sprites != null && sprites.Length > 0) {
		    sprite.sprite = sprites [index];
		} 
		autoPlay = false;
	}

	public void StartPlay(){
		autoPlay = true;
		SPF = 1 / autoPlayFPS;
		curTime = 0;
	}
	
	private void Update(){
		if(autoPlay){
			curTime += Time.deltaTime;
			if(curTime >= SPF){
				ChangeSprite();
				// Resetting to 0 rather than subtracting SPF drops the leftover time, so at most
				// one sprite change happens per frame.
				curTime = 0;
			}
		}
	}

	public void InitSprites(string[] strPath){

	}
	
	public void ChangeSprite(){
		index++;
		// Wrapping at the end makes the animation loop, for example index 3 of a 3-sprite array
		// goes back to 0.
		if(index >= sprites.Length){
			index = 0;
		}
		sprite.sprite = sprites[index];
	}
}
