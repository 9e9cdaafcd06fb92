/*
 * Advances AnimationStates by real time instead of scaled game time, so they keep playing when
 * Time.timeScale is zero. Callers register a state, optionally with an end callback. Each Update
 * moves every state's time forward by the real frame interval. Once a non-looping state runs past
 * its length, it is reset and disabled and its callback runs. Three parallel lists hold, at the
 * same index, the state, its callback and its remaining seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayAnimationWhenPause : MonoBehaviour {
	#region define
	public delegate void AnimtionEndMethod(AnimationState anim);
	
	#endregion
	#region data
	private static PlayAnimationWhenPause _instance;
	/// <summary>
	/// 获取一个单例对象
	/// </summary>
	public static PlayAnimationWhenPause instance{
		get{
			if(_instance==null)
			{
				Debug.LogError("PlayAnimationWhenPause instance is null, please assgin it to a gameobject");
			}
			return _instance;
		}
	}
	/// <summary>
	/// Starts at 0, so the first Update's interval is the whole real time since startup.
	/// </summary>
	private float lastRealTime;

	/// <summary>
	/// 播放中的动画队列
	/// </summary>
	List<AnimationState> animList = new List<AnimationState>();
	/// <summary>
	/// 动画对应播放完调用的代理队列
	/// </summary>
	List<AnimtionEndMethod> animEndDelegateList = new List<AnimtionEndMethod>();
	/// <summary>
	/// 加速到播放完的时间
	/// </summary>
	List<float> animTimeFlagList = new List<float>();
	#endregion

	#region mono
	void Awake()
	{
		if(_instance!=null)
		{
			Debug.LogError("PlayAnimationWhenPause should be singleton");
			return;
		}
		
		_instance = this;
	}

	void OnDestroy()
	{
		if(_instance == this)
			_instance = null;
	}


	/// <summary>
	/// 计算时间，播放动画
	/// </summary>
	void Update () {
		// 当前帧时间
		float time = Time.realtimeSinceStartup - lastRealTime;
		lastRealTime = Time.realtimeSinceStartup;

		// 计算播放完成时间，播放动画时间
		for(int i = animList.Count - 1;i >= 0;--i)
		{
			// The loop runs backwards so RemoveAt doesn't shift entries not yet visited. Loop and
			// PingPong states never expire here and leave only through stopAnimation.
			if(animTimeFlagList[i] < 0 && !isContinuousAnim(animList[i]))
			{
				onAnimEnd(animList[i], animEndDelegateList[i]);
				animList.RemoveAt(i);
				animEndDelegateList.RemoveAt(i);
				animTimeFlagList.RemoveAt(i);
			}
			else
			{
				animList[i].time += time;
				animTimeFlagList[i] -= time;
			}
		}
	}
	#endregion

	#region PublicMethod
	/// <summary>
	/// 添加一个播放的动画
	/// </summary>
	/// <param name="anim">动画</param>
	public void playAnimation(AnimationState anim)
	{
		if(playAnimImp(anim))
		{
			// Seconds left to play: length 2 at time 0.5 gives 1.5. playAnimImp has already added
			// the state, so these two adds keep the three lists aligned.
			animTimeFlagList.Add(anim.length - anim.time);
			animEndDelegateList.Add(null);
		}
	}
	
	/// <summary>
	/// 添加一个播放的动画，并设置这个动画播放完成之后的额外代理回调
	/// </summary>
	/// <param name="anim">Animation: 动画</param>
	/// <param name="method">AnimtionEndMethod: 回调代理</param>
	public void playAnimation(AnimationState anim, AnimtionEndMethod method)
	{
		if(playAnimImp(anim))
		{
			animTimeFlagList.Add(anim.length - anim.time);
			animEndDelegateList.Add(method);
		}
	}

	/// <summary>
	/// Removes the first match and still runs its end callback, as a natural finish would.
	/// </summary>
	public void stopAnimation(AnimationState anim)
	{
		for(int i = 0; i < animList.Count; i++)
		{
			if(animList[i] == anim)
			{
				onAnimEnd(animList[i], animEndDelegateList[i]);
				animList.RemoveAt(i);
				animEndDelegateList.RemoveAt(i);
				animTimeFlagList.RemoveAt(i);
				break;
			}
		}
	}
	#endregion

	#region PrivateMethod
	private bool playAnimImp(AnimationState anim)
	{
		// A state already playing is ignored, and the caller then adds no time or callback for it.
		if(animList.Contains(anim))
			return false;
		
		anim.enabled = true;
		anim.weight = 1.0f;
		animList.Add(anim);
		
		return true;
	}

	/// <summary>
	/// 判断动画是不是循环播放的
	/// </summary>
	/// <param name="anim">判断的动画</param>
	/// <returns>true/是</returns>
	private bool isContinuousAnim(AnimationState anim)
	{
		// 动画是循环播放的，返回true
		return anim.wrapMode == WrapMode.Loop || anim.wrapMode == WrapMode.PingPong;
	}
	
	/// <summary>
	/// 动画播放结束后的处理
	/// </summary>
	/// <param name="anim">此次播放的动画</param>
	/// <param name="endMethod">额外的动画播放完后的处理回调</param>
	private void onAnimEnd(AnimationState anim, AnimtionEndMethod endMethod)
	{
		anim.time = 0;
		anim.enabled = false;
		anim.weight = 0.0f;
		
		if(endMethod != null)
		{
			endMethod(anim);
		}
	}
	#endregion
}
