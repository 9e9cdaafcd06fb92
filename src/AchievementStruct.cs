/*
 * Value-type record; copying it shares the achieveValue and reward arrays, not their contents.
 */
using UnityEngine;

public struct AchievementStruct
{
	public int id;
	public int num;
	public int[] achieveValue;
	public string content;
	public int[] reward;
}
