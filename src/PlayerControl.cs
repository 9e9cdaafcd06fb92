/*
 * Switches the rider between sitting on the bike and a physics ragdoll. Awake records every
 * skinned bone's local pose and turns the ragdoll root off. crashStrike detaches the rider,
 * enables the ragdoll and pushes it. renewDrive, which reset also calls, turns the ragdoll off,
 * reattaches the rider and restores the recorded pose.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {

	public Transform bonesRoot;
	private string[] playerTextureName = new string[]{"player_01","player_02","player_03","player_04","player_05"};
	
	private Transform playerTransform;
	private Vector3 originLocalPos;
	private Transform playerParent;
	public Transform playerMesh;
	private SkinnedMeshRenderer playerSkinnedMesh;
	private Vector3[] bonesOriginPos;
	private Vector3[] bonesOriginAngle;
	private Transform[] bones;
	private int len;
	
	void Awake () {
		
		disableBonesRoot();
		playerTransform = transform;
		playerParent = transform.parent;
		playerSkinnedMesh = playerMesh.GetComponent<SkinnedMeshRenderer>();
		bones = playerSkinnedMesh.bones;
		len = bones.Length;
		bonesOriginAngle = new Vector3[len];
		bonesOriginPos = new Vector3[len];
		
		for(int i=0;i<len;i++){
			bonesOriginAngle[i] = bones[i].localEulerAngles;
			bonesOriginPos[i] = bones[i].localPosition;
		}
	}
	
	/// <summary>
	/// Also records originLocalPos, the spot resetParent returns the rider to; until this runs,
	/// that spot is zero. id indexes the five texture names.
	/// </summary>
	public void setPlayerTexture(int id){
		if(GlobalData.isGoodDevice){
			// Only good devices swap in the playerTex material before the texture is applied.
			playerMesh.renderer.material = (Material)Resources.Load("materials/playerTex");
		}
		Texture playerTex = (Texture)Resources.Load("playerTexture/"+playerTextureName[id]);
		playerMesh.renderer.material.SetTexture("_MainTex",playerTex);
		originLocalPos = transform.localPosition;
	}
	
	public void reset(){
		renewDrive();
	}
	
	//撞击之后的调用方法
	public void crashStrike(Vector3 relativeVelocity){
		separateFromMoto();
		enableBonesRoot();
		// The impact velocity is scaled by 2000 into a force on the ragdoll root's rigidbody.
		bonesRoot.rigidbody.AddForce(relativeVelocity * 2000);
	}
	
	//重新走就调用的方法
	public void renewDrive(){
		disableBonesRoot();
		resetParent();
	}
	
	//对父级的处理
	void separateFromMoto(){
		// The layer changes only when it currently matches, so any other layer is left alone.
		if(playerMesh.gameObject.layer == LayerMask.NameToLayer("PlayerMoto")){
			playerMesh.gameObject.layer = LayerMask.NameToLayer("Default");
		}
		playerTransform.parent = null;
	}
	
	void resetParent(){
		playerTransform.parent = playerParent;
		if(playerMesh.gameObject.layer == LayerMask.NameToLayer("Default")){
			playerMesh.gameObject.layer = LayerMask.NameToLayer("PlayerMoto");
		}
		// After reparenting, local position and rotation are reset and each bone returns to its
		// Awake pose.
		playerTransform.localPosition = originLocalPos;
		playerTransform.localEulerAngles = Vector3.zero;
		for(int i=0;i<len;i++){
			bones[i].localEulerAngles = bonesOriginAngle[i];
			bones[i].localPosition = bonesOriginPos[i];
		}
	}

	void enableBonesRoot(){
		bonesRoot.gameObject.SetActiveRecursively(true);
	}
	
	void disableBonesRoot(){
		bonesRoot.gameObject.SetActiveRecursively(false);
	}
}
