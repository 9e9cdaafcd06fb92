// Stand-in for NGUI: the widgets, tweens, event listener and helpers that the game calls, as plain
// state; UICamera delivers a touch on a widget's object as NGUI does (OnPress, OnClick, OnDrag).
using System;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100, height = 100, depth;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public float fillAmount = 1;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
	bool on = true;
	/// <summary>A disabled button takes no touch.</summary>
	public bool isEnabled { get { return on && enabled; } set { on = value; } }
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 480, manualWidth = 800;
}

public class UIPanel : MonoBehaviour
{
	public Transform cachedTransform { get { return transform; } }
	public static UIPanel Find(Transform t, bool createIfMissing)
	{
		for (; t != null; t = t.parent) if (t.GetComponent<UIPanel>() != null) return t.GetComponent<UIPanel>();
		return null;
	}
}

public class UIScrollView : MonoBehaviour { }

/// <summary>Centres the given child of its object.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject;
	public void CenterOn(Transform t)
	{
		if (t == null) return;
		centeredObject = t.gameObject;
		transform.localPosition -= Vector3.Scale(t.localPosition, Vector3.one) + transform.localPosition;
	}
}

/// <summary>Moves its object's local position from 'from' to 'to' over 'duration' while enabled.</summary>
public class TweenPosition : MonoBehaviour
{
	public Vector3 from, to;
	public float duration = 1, delay;
	float factor;
	void OnEnable() { factor = 0; }
	void Update()
	{
		factor = Mathf.Clamp01(factor + Time.deltaTime / Mathf.Max(duration, 0.0001f));
		transform.localPosition = Vector3.Lerp(from, to, factor);
		if (factor >= 1) enabled = false;
	}
}

public class SpringPosition : MonoBehaviour { }

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public VoidDelegate onClick;
	public BoolDelegate onPress;
	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool pressed) { if (onPress != null) onPress(gameObject, pressed); }
	public static UIEventListener Get(GameObject go)
	{
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}
}

/// <summary>Delivers touches on widgets: the host names the object touched.</summary>
public class UICamera : MonoBehaviour
{
	public enum ClickNotification { Always, BasedOnDelta }
	public class MouseOrTouch
	{
		public Vector2 pos;
		public ClickNotification clickNotification = ClickNotification.Always;
	}
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static RaycastHit lastHit;
	public static Camera currentCamera { get { UICamera c = FindObjectOfType<UICamera>(); return c != null ? c.camera : Camera.main; } }

	static bool takes(GameObject go)
	{
		UIButton b = go.GetComponent<UIButton>();
		return go.activeInHierarchy && (b == null || b.isEnabled);
	}
	static void begin(GameObject go)
	{
		Camera cam = currentCamera;
		Vector3 p = go.transform.position;
		currentTouch.pos = cam != null ? (Vector2)cam.WorldToScreenPoint(p) : new Vector2(Screen.width / 2, Screen.height / 2);
		lastHit = new RaycastHit { point = p };
	}
	/// <summary>Press on an object's widget: OnPress(true).</summary>
	public static bool press(GameObject go)
	{
		if (!takes(go)) return false;
		begin(go);
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		return true;
	}
	/// <summary>Release: OnPress(false), then OnClick when the touch did not move away.</summary>
	public static void release(GameObject go, bool click)
	{
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (click && go.activeInHierarchy) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>Drag while held: OnDrag(delta) with the touch moved by delta pixels.</summary>
	public static void drag(GameObject go, Vector2 delta)
	{
		currentTouch.pos += delta;
		go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActiveRecursively(state); }
	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }
	public static bool GetActive(Behaviour b) { return b != null && b.enabled && b.gameObject.activeInHierarchy; }
}

/// <summary>Exponential springs: the share of the way covered in deltaTime at a given strength.</summary>
public static class NGUIMath
{
	static float share(float strength, float deltaTime) { return 1f - (float)Math.Exp(-strength * deltaTime); }
	public static float SpringLerp(float from, float to, float strength, float deltaTime) { return from + (to - from) * share(strength, deltaTime); }
	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime) { return from + (to - from) * share(strength, deltaTime); }
	/// <summary>Decays the velocity and returns the distance it covered meanwhile.</summary>
	public static Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
	{
		Vector3 covered = velocity * (share(strength, deltaTime) / strength);
		velocity *= 1f - share(strength, deltaTime);
		return covered;
	}
}
