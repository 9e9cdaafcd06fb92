using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows the end-of-run panel. show saves any new best score and drops the panel from y 480 to 0 at
/// downSpeed. It counts the score and best labels up for one second, ticks a countdown of 4, 3, 2,
/// 1, and after 4 s calls VRGameController reset.
/// </summary>
public class VRUIComplete : MonoBehaviour
{
	public UILabel scoreLabel;
	public UILabel bestLabel;
	public UILabel restartTime;
	private Vector3 tempPos;
	private int time = 5;
	private bool isChangeValue;
	private int tempBest;
	private float tempScore;
	private float tempBestScore;
	public float downSpeed;
	private float bestScoreChangeSpeed;
	void Update ()
	{
		if(isChangeValue)
		{
			// Adding currentScore times deltaTime brings tempScore to about currentScore after one
			// second. At that point completeChangeValue writes the exact values.
			tempScore += Time.deltaTime * VRGameController.instance.currentScore;
			scoreLabel.text = ((int)tempScore).ToString();
			tempBestScore += Time.deltaTime * bestScoreChangeSpeed;
			bestLabel.text = ((int)tempBestScore).ToString();
		}
		if(transform.localPosition.y > 0)
		{
			tempPos = transform.localPosition;
			tempPos -= downSpeed * Time.deltaTime * Vector3.up;
			if(tempPos.y < 0)
			{
				tempPos.y = 0;
			}
			transform.localPosition = tempPos;
		}
	}

	public void show()
	{
		scoreLabel.text = "0";
		tempScore = 0;
		tempBest = GameData.bestScore;
		tempBestScore = tempBest;
		if(VRGameController.instance.currentScore > tempBest)
		{
			GameData.bestScore = (int)VRGameController.instance.currentScore;
			GameData.setBestScore(GameData.bestScore);
			GameData.saveData();
		}
		// This is the gain in the best score, or 0 when there is no new record, so the best label
		// only counts up on a new record.
		bestScoreChangeSpeed = GameData.bestScore - tempBest;
		if(bestScoreChangeSpeed < 0)
			bestScoreChangeSpeed = 0;
		isChangeValue = true;
		transform.localPosition = new Vector3(0,480,0);
		time = 5;
		// The delays are 0, 1, 2 and 3 seconds, so the label shows 4, 3, 2 and 1.
		for(int i = 0; i < 4; i++)
		{
			Invoke("showTime",i);
		}
		GameData.saveData();
		Invoke("completeChangeValue",1.0f);
		StartCoroutine(restart());
	}

	IEnumerator restart()
	{
		yield return new WaitForSeconds(4);
		VRGameController.instance.reset();
	}

	void showTime()
	{
		time--;
		restartTime.text = time.ToString();
	}

	void completeChangeValue()
	{
		scoreLabel.text = ((int)VRGameController.instance.currentScore).ToString();
		bestLabel.text = GameData.bestScore.ToString();
		isChangeValue = false;
	}
}
