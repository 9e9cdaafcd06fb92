/*
 * Counts whole seconds from DateTime.Now ticks divided by TicksPerSecond. The caller keeps the
 * stamp from StartCountTime and passes it back to GetPassedTime or GetTimeLeft, which clamp
 * negatives to 0; for example, a total of 60 with 75 passed returns 0.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
	
	private long timeLeft;
	private long timePassed; 
	private long startTime;
	
	public static Timer instance;
	
	void Awake()
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	
    public long StartCountTime() {

        return startTime = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond;
    }

    public long GetTimeLeft(long thisAllTime, long thisStartTime)
    {
        timeLeft = thisAllTime - GetPassedTime(thisStartTime);
        if (timeLeft < 0)
            timeLeft = 0;
        return timeLeft;
    }

    public long GetPassedTime(long thisStartTime)
    {
        timePassed = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond - thisStartTime;
        if (timePassed < 0)
            timePassed = 0;
        return timePassed;
    }
}
