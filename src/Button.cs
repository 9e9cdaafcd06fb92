/*
 * Turns a GUITexture into a pressable button that reports its state through the public isEnter and
 * isClick flags. Each frame, Update reads touches on Android or the left mouse button elsewhere,
 * then hit-tests the point against the texture's screen rectangle. It then swaps the tint only
 * when the pressed state changes.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
	public bool isEnter;

	public bool isClick;

	/// <summary>
	/// When false, Update returns at once, so the flags and the tint stay frozen.
	/// </summary>
	public bool isAccepetInput = true;

	public bool canChangeColor = true;

	private Vector3 normalScale;

	private Color32 normalColor = new Color32(128, 128, 128, 128);

	private Color32 activedColor = new Color32(64, 64, 64, 128);

	/// <summary>
	/// Captured in Start. The hit rectangle takes its width and height from this stored value, but
	/// its offset from the live pixel inset.
	/// </summary>
	private Rect normalPixelInset;

	/// <summary>
	/// Multiply the screen-pixel edges before the inset offset is added; 1 leaves the edge as
	/// drawn.
	/// </summary>
	public float leftScale = 1f;

	public float rightScale = 1f;

	public float topScale = 1f;

	public float bottomScale = 1f;

	public Camera BtCamera;

	/// <summary>
	/// Together with hasSetActive, this makes the tint change only on a transition. Both start
	/// false, so the first idle frame applies the normal look once.
	/// </summary>
	private bool hasSetNormal;

	private bool hasSetActive;

	private void Start()
	{
		this.normalScale = base.transform.localScale;
		this.normalPixelInset = base.guiTexture.pixelInset;
	}

	private void Update()
	{
		if (!this.isAccepetInput)
		{
			return;
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.touchCount > 0)
			{
				if (Input.touchCount == 1)
				{
					this.TouchEvent(Input.GetTouch(0));
				}
				else if (Input.touchCount == 2)
				{
					if (this.isTexturePos(Input.GetTouch(0).position, this.BtCamera))
					{
						this.TouchEvent(Input.GetTouch(0));
					}
					else if (this.isTexturePos(Input.GetTouch(1).position, this.BtCamera))
					{
						this.TouchEvent(Input.GetTouch(1));
					}
				}
			}
			else
			{
				this.isEnter = false;
			}
		}
		else
		{
			this.HitEvent();
		}
		if (this.canChangeColor && this.isEnter)
		{
			if (!this.hasSetActive)
			{
				this.hasSetActive = true;
				this.hasSetNormal = false;
				this.SetActived();
			}
		}
		else if (!this.hasSetNormal)
		{
			this.hasSetNormal = true;
			this.hasSetActive = false;
			this.SetNormal();
		}
	}

	private void SetNormal()
	{
		base.guiTexture.color = this.normalColor;
		base.transform.localScale = this.normalScale;
	}

	private void SetActived()
	{
		base.guiTexture.color = this.activedColor;
	}

	/// <summary>
	/// A click needs the touch to begin and end over the button. Sliding off in between clears
	/// isEnter, so a release back inside does not count. isClick stays true until the next touch
	/// begins.
	/// </summary>
	private void TouchEvent(Touch touch)
	{
		Vector2 position = touch.position;
		if (touch.phase == TouchPhase.Began)
		{
			this.isEnter = this.isTexturePos(position, this.BtCamera);
			this.isClick = false;
		}
		if (touch.phase == TouchPhase.Moved && !this.isTexturePos(position, this.BtCamera))
		{
			this.isEnter = false;
			this.isClick = false;
		}
		if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		{
			if (this.isTexturePos(position, this.BtCamera) && this.isEnter)
			{
				this.isClick = true;
			}
			this.isEnter = false;
		}
	}

	/// <summary>
	/// Mouse version of the touch rule, without the slide-off check: if the press began inside,
	/// only the release position decides.
	/// </summary>
	private void HitEvent()
	{
		Vector2 position = Input.mousePosition;
		if (Input.GetMouseButtonDown(0))
		{
			this.isEnter = this.isTexturePos(position, this.BtCamera);
			this.isClick = false;
		}
		if (Input.GetMouseButtonUp(0))
		{
			if (this.isTexturePos(position, this.BtCamera) && this.isEnter)
			{
				this.isClick = true;
			}
			this.isEnter = false;
		}
	}

	private bool isTexturePos(Vector3 pos, Camera cam)
	{
		if (cam == null)
		{
			cam = Camera.main;
		}
		return this.isTexturePos(new Vector2(pos.x, pos.y), cam);
	}

	/// <summary>
	/// Rejects points outside the camera's viewport rect, then maps the transform's x and y (which
	/// must be 0..1) into that rect and on to pixels. Example: 800x480 screen, full rect, position
	/// (0.25, 0.5), stored inset size 100x50, live offset (-50, -25), scales 1 gives x 150..250 and
	/// y 215..265.
	/// </summary>
	private bool isTexturePos(Vector2 pos, Camera cam)
	{
		if (cam == null)
		{
			cam = Camera.main;
		}
		Vector2 viewportPos = new Vector2(pos.x / Screen.width, pos.y / Screen.height);
		if (viewportPos.x < cam.rect.xMin || viewportPos.x > cam.rect.xMax || viewportPos.y < cam.rect.yMin || viewportPos.y > cam.rect.yMax)
		{
			return false;
		}
		Vector3 buttonPos;
		if (cam)
		{
			if (base.transform.position.x < 0f || base.transform.position.x > 1f || base.transform.position.y < 0f || base.transform.position.y > 1f)
			{
				return false;
			}
			buttonPos = new Vector3(cam.rect.x + base.transform.position.x * cam.rect.width, cam.rect.y + base.transform.position.y * cam.rect.height, 0f);
		}
		else
		{
			buttonPos = base.transform.position;
		}
		Vector2 minPos = new Vector2(buttonPos.x * Screen.width, buttonPos.y * Screen.height);
		Vector2 maxPos = new Vector2(buttonPos.x * Screen.width + this.normalPixelInset.width, buttonPos.y * Screen.height + this.normalPixelInset.height);
		return pos.x >= minPos.x * this.leftScale + base.guiTexture.pixelInset.x && pos.x <= maxPos.x * this.rightScale + base.guiTexture.pixelInset.x && pos.y >= minPos.y * this.bottomScale + base.guiTexture.pixelInset.y && pos.y <= maxPos.y * this.topScale + base.guiTexture.pixelInset.y;
	}
}
