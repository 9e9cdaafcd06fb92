// Stand-in for the Android bridge (AndroidJavaClass, AndroidJavaObject) and for the Java app shell
// behind "com.unity3d.player.UnityPlayer".currentActivity: one method for each name Platform.cs
// calls. No ad is shown; billing never completes a purchase; the reward video ends at once; the
// daily bonus is a day tracker kept in PlayerPrefs; notifications are recorded. It answers as
// UnitySendMessage does: a message to the object named "Platform", at the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal object target;
		public AndroidJavaObject(string className, params object[] args) { }
		internal AndroidJavaObject(object target) { this.target = target; }
		MethodInfo find(string name, object[] args)
		{
			MethodInfo m = target.GetType().GetMethods().FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
			if (m == null) throw new Exception("java.lang.NoSuchMethodError: no method with name='" + name + "'");
			return m;
		}
		public void Call(string name, params object[] args) { find(name, args).Invoke(target, args); }
		public T Call<T>(string name, params object[] args) { return (T)Convert.ChangeType(find(name, args).Invoke(target, args), typeof(T)); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public T GetStatic<T>(string name)
		{
			if (typeof(T) == typeof(AndroidJavaObject) && name == "currentActivity") return (T)(object)new AndroidJavaObject(AppShell.activity);
			return default(T);
		}
	}

	/// <summary>The app shell's activity, as the game's Platform class reaches it.</summary>
	public class AppShell
	{
		public static AppShell activity = new AppShell();
		/// <summary>Whether the shell can reach its bonus server (SHELL_OFFLINE=1 says no); the daily bonus needs it.</summary>
		public static bool online = Environment.GetEnvironmentVariable("SHELL_OFFLINE") != "1";
		/// <summary>The notifications set and not cancelled, by id.</summary>
		public Dictionary<int, string> notifications = new Dictionary<int, string>();

		static void say(string what) { Debug.Log("[shell] " + what); }
		static void reply(string method, string arg)
		{
			Engine.post(() =>
			{
				GameObject p = GameObject.Find("Platform");
				if (p != null) p.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
			});
		}

		/// <summary>How long, in ms, the shell's own loading screen has shown; a reward video is ready.</summary>
		public float internalGetLeftTime() { reply("setVideoButton", "1"); return Time.realtimeSinceStartup * 1000f; }
		public void callBilling(int id) { say("billing asked for product " + (id + 1) + "; not paid"); }
		/// <summary>The video ends at once; the next one is ready straight after.</summary>
		public void internalPlayReward() { say("reward video played"); reply("videoReward", ""); reply("setVideoButton", "1"); }
		public bool internalCanVedioBtShow() { return true; }

		public void internalShowFullScreenSmall() { }
		public void internalShowFullScreenExitSmall() { }
		public void internalHideFullScreenSmall() { }
		public bool internalIsFullScreenSmallShowing() { return false; }
		public bool internalIsFulScreenSmallReady() { return false; }
		public void internalShowFeatureView(int pos) { }
		public void internalHideFeatureView() { }
		public void internalSetAdFreeTrue() { PlayerPrefs.SetInt("shell.adFree", 1); }
		public bool internalGetAdFree() { return PlayerPrefs.GetInt("shell.adFree", 0) == 1; }

		public float GetScreenInchesWidth() { return 4.29f; }
		public float GetScreenInchesHeight() { return 2.57f; }

		public void internalMoreGames() { say("more games shown"); }
		public void internalDirectToMarket() { say("store page opened for rating"); }
		public void internalQuitGame() { Application.Quit(); }

		public void internalSetNotification(int id, int hasGetReward, long delay, string title, string message)
		{
			notifications[id] = message;
			say("notification " + id + " set: " + message);
		}
		public void internalCancelNotification(int id)
		{
			if (notifications.Remove(id)) say("notification " + id + " cancelled");
		}

		public int internalGetGoldAmounts() { return PlayerPrefs.GetInt("shell.gold", 0); }
		public void internalSaveGoldAmounts(int gold) { PlayerPrefs.SetInt("shell.gold", gold); }
		public int internalGetMoneyAmounts() { return PlayerPrefs.GetInt("shell.money", 0); }
		public void internalSaveMoneyAmounts(int money) { PlayerPrefs.SetInt("shell.money", money); }

		// The daily bonus: one claim a day; the slot is the claim count in a 7-day cycle, and the count
		// the game reads is of the claims before today's.
		int claims { get { return PlayerPrefs.GetInt("shell.bonusCount", 0); } }
		bool claimedToday { get { return PlayerPrefs.GetString("shell.bonusDate", "") == DateTime.Today.ToString("yyyyMMdd"); } }
		public bool internalCanShowBonus() { return online; }
		public int internalGetDailyBonusDay() { return claimedToday ? -1 : claims % 7; }
		public int internalGetBonusAlreadyGetCount() { return claimedToday ? claims - 1 : claims; }
		public void internalSetDailyBonusDay()
		{
			if (claimedToday) return;
			PlayerPrefs.SetInt("shell.bonusCount", claims + 1);
			PlayerPrefs.SetString("shell.bonusDate", DateTime.Today.ToString("yyyyMMdd"));
		}

		/// <summary>No limited-time offer runs: nothing in the game starts one.</summary>
		public int internalGetRemainLimitedTime() { return -1; }

		public void flurryEvent_onRetryTime(int levelID) { }
	}
}
