/*
 * Writes the screen resolution, system and graphics memory, and shader level into four GUIText
 * labels once, at Start.
 */
using UnityEngine;

public class TestDeveices : MonoBehaviour {

	public GUIText screenSize;
	public GUIText memory;								
	public GUIText graphicMemory;
	public GUIText shaderlevel;
	
	/// <summary>
	/// Each label must be assigned, or Start throws at the first unassigned one.
	/// </summary>
	void Start () {

		screenSize.text = "Screen: | " + Screen.width + " x " + Screen.height ;
		memory.text = "memory: | " + SystemInfo.systemMemorySize;
		graphicMemory.text = "graphsic memory: | " + SystemInfo.graphicsMemorySize;
		shaderlevel.text = "shader level: | " + SystemInfo.graphicsShaderLevel;
	}

}
