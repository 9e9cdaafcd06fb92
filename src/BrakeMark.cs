/*
 * Builds skid-mark strips as triangle meshes, cycling through the brakeMark filters as a ring.
 * initMesh starts a strip on the next filter, addPoint adds each wheel sample, and updateMesh
 * rebuilds the mesh from every point gathered so far. stopUpdate only clears hasInitMesh for
 * callers to check.
 */
using UnityEngine;
using System.Collections.Generic;

public class BrakeMark : MonoBehaviour {
	
	public static BrakeMark instance;
	public float wheelWidth;
	private List<Vector3> vertex = new List<Vector3>();
	private List<int> trianglesIndex = new List<int>();
	private Vector3 tempLeftPoint;
	private Vector3 tempRightPoint;
	private Vector2[] uvs;
	private float t;
	public float markSectionLength;
	[HideInInspector]public int currentMark;
	[HideInInspector]public int markSectionCount;
	public float groundOffset;
	public MeshFilter[] brakeMark;
	[HideInInspector]public bool hasInitMesh;
	
	void Awake(){
		instance = this;
	}
	
	void OnDestroy(){
		instance = null;
	}
	
	void Start () {
		currentMark = 0;
		for(int i=0; i<brakeMark.Length; i++){
			brakeMark[i].renderer.enabled = false;
		}
		hasInitMesh = false;
	}
	
	public void reset(){
		currentMark = 0;
		for(int i=0; i<brakeMark.Length; i++){
			brakeMark[i].renderer.enabled = false;
		}
		hasInitMesh = false;
	}
	
	public void addPoint(Vector3 pos,Vector3 sidewayDir){
		// Each sample adds two vertices, left then right, half a wheel width to either side and
		// lifted by groundOffset.
		tempLeftPoint = pos + groundOffset * Vector3.up - wheelWidth * sidewayDir * 0.5f;
		tempRightPoint = pos + groundOffset * Vector3.up + wheelWidth * sidewayDir * 0.5f;
		vertex.Add(tempLeftPoint);
		vertex.Add(tempRightPoint);
	}
		
	public void initMesh(){
		// The slot advances before use, so the first strip after reset goes to slot 1. Past the
		// last filter it wraps to 0, and the oldest mark is overwritten.
		currentMark ++;
		if(currentMark >= brakeMark.Length){
			currentMark = 0;
		}
		brakeMark[currentMark].renderer.enabled = true;
		vertex.Clear();
		trianglesIndex.Clear();
		markSectionCount = 0;
		hasInitMesh = true;
	}
	
	public void stopUpdate(){
		hasInitMesh = false;
	}
		
	public void updateMesh(){
		if(currentMark >= brakeMark.Length){
			return;
		}
		if(brakeMark[currentMark].sharedMesh == null){
			return;
		}
		// At least two samples (four vertices) are needed to form the first quad.
		if(vertex.Count < 4){
			return;
		}
		uvs = new Vector2[vertex.Count];
		brakeMark[currentMark].mesh.Clear();
		
		// Each pair of samples spans two triangles; with four vertices, i = 0 gives (2,1,0) and
		// (2,3,1).
		for(int i = 0;i < vertex.Count - 2;i += 2){
			trianglesIndex.Add(i + 2);
			trianglesIndex.Add(i + 1);
			trianglesIndex.Add(i);	
			trianglesIndex.Add(i + 2);
			trianglesIndex.Add(i + 3);
			trianglesIndex.Add(i + 1);	
		}
		for(int i = 0;i < vertex.Count/2;i ++){
			// Left vertices run u from 0 toward 1 at v = 1, and right ones do the same at v = 0.
			// With six vertices, t is 0, 1/3 and 2/3.
			t = 2 * i / (float)vertex.Count;
			uvs[2*i] = Vector2.Lerp(Vector2.up,Vector2.one,t);
			uvs[2*i + 1] = Vector2.Lerp(Vector2.zero,Vector2.right,t);	
		}
		
		brakeMark[currentMark].mesh.vertices = vertex.ToArray();
		brakeMark[currentMark].mesh.triangles = trianglesIndex.ToArray();
		brakeMark[currentMark].mesh.uv = uvs;
		brakeMark[currentMark].mesh.RecalculateBounds();
		brakeMark[currentMark].renderer.material.mainTextureScale = new Vector2(markSectionCount,1);
	}
}
