/*
 * Waits startDelay seconds, then fades the sprite's alpha back and forth between 0 and 1. The
 * first rise runs at 1 per second and later rises and falls run at alphaChangeSpeed.
 */
using UnityEngine;

public class UIGoldGlitterShare : MonoBehaviour {
	
	public float startDelay = 0f;
	public bool startShare = false;
	public float alphaChangeSpeed = 1f;
	
	private UISprite thisSprite;
	
	private float t = 0f;
	private float speed = 1f;
	
	// Use this for initialization
	void Start () {
		thisSprite = this.GetComponent<UISprite>();
		Invoke("setStartTrue",startDelay);
	}
	
	void setStartTrue(){
		startShare = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(startShare){
			t += speed * Time.deltaTime;
			// Clamping at each end reverses direction, so alpha never leaves 0..1.
			if(t>= 1.0f){
				t = 1f;
				speed = -alphaChangeSpeed;
			}
			else if(t<= 0f){
				t = 0f;
				speed = alphaChangeSpeed;
			}
			thisSprite.alpha = t;
		}
	
	
	}
}
