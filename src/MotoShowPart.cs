/*
 * Lists a shown model's body, boli and wheel objects for material assignment.
 */
using UnityEngine;

public class MotoShowPart : MonoBehaviour
{
	public GameObject[] rendersObj;
	public GameObject boli;
	public GameObject[] wheels;
}
