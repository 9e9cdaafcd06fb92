/*
 * Keeps this object 3 units above the player's bike each frame, facing straight down and turned to
 * the bike's yaw. init must run after SceneLoader has set playerMoto, because Update reads it.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {
	
	
	public static Shadow instance;
	
	private Transform playerMoto;
	
	private Transform myTransform;
	
	
	void Awake()
	{
		instance = this;
		myTransform = transform;
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	
	public void init()
	{
		playerMoto = SceneLoader.playerMoto.transform;
		transform.position = playerMoto.position + Vector3.up * 3;
		transform.eulerAngles = new Vector3(90 , playerMoto.eulerAngles.y , 0);
	}
	
	
	void Update()
	{
		myTransform.position = playerMoto.position + Vector3.up * 3;
		myTransform.eulerAngles = new Vector3(90 , playerMoto.eulerAngles.y , 0);
	}
	
}
