using UnityEngine;

/// <summary>
/// Keeps one point on the map for each rider, at its track position scaled down.
/// </summary>
public class MiniMap : MonoBehaviour {
	
	public static MiniMap instance;
	public Transform[] motoPoint = new Transform[GameController.motoNum];
	public float mapScale = 0.01f;
	Transform[] motos;
	
	void Awake(){
		instance = this;
	}
	
	void OnDestroy(){
		instance = null;
	}
	
	public void init(){
		motos = new Transform[GameController.motoNum];
		for(int i = 0; i < motos.Length; i++){
			if(GameController.instance.motoCtrl[i] != null){
				motos[i] = GameController.instance.motoCtrl[i].transform;
			}
		}
		reset();
	}
	
	public void reset(){
		LateUpdate();
	}
	
	void LateUpdate(){
		if(motos == null){
			return;
		}
		for(int i = 0; i < motos.Length; i++){
			if(motos[i] != null){
				motoPoint[i].localPosition = new Vector3(motos[i].position.x, motos[i].position.z, 0) * mapScale;
			}
		}
	}
}
