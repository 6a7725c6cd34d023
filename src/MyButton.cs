using UnityEngine;

/// <summary>
/// Button on a GUITexture. A press inside makes it Actived and sets isPress; a release inside while
/// Actived sets isClick and makes it Normal again; a release outside only makes it Normal. The
/// consumer clears isPress and isClick. Disable and isIgnoreInput block input.
/// </summary>
[RequireComponent(typeof(GUITexture))]
public class MyButton : MonoBehaviour {

	public delegate void NormalMethod(int btID);
	public delegate void ActivedMethod(int btID);
	public delegate void DisableMethod(int btID);

	/// <summary>
	/// Called on each change to the matching state (MyButtonContainer registers them in Start).
	/// </summary>
	public NormalMethod normalMethod;
	public ActivedMethod activedMethod;
	public DisableMethod disableMethod;

	/// <summary>
	/// Passed to the state callbacks.
	/// </summary>
	public int btID;

	public ButtonState state = ButtonState.Normal;
	public bool isClick;
	public bool isPress;
	public bool isIgnoreInput;

	/// <summary>
	/// The colours tint the texture on a state change (its alpha stays what setAlpha set);
	/// activedScale is read by MyButtonContainer for its children.
	/// </summary>
	public Color normalColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	public Color activedColor = new Color(1.0f, 1.0f, 1.0f, 0.5f);
	public Vector2 activedScale = Vector2.one;

	void Update () {
		if (state == ButtonState.Disable || isIgnoreInput) {
			return;
		}

		Vector3 pos;
		bool isDown;
		bool isUp;
		bool isCancel = false;
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.touchCount == 0) {
				return;
			}
			Touch touch = Input.GetTouch(0);
			pos = new Vector3(touch.position.x, touch.position.y, 0);
			isDown = touch.phase == TouchPhase.Began;
			isUp = touch.phase == TouchPhase.Ended;
			isCancel = touch.phase == TouchPhase.Canceled;
		} else {
			pos = Input.mousePosition;
			isDown = Input.GetMouseButtonDown(0);
			isUp = Input.GetMouseButtonUp(0);
		}

		if (isDown) {
			if (guiTexture.HitTest(pos)) {
				isPress = true;
				setState(ButtonState.Actived);
			}
		} else if ((isUp || isCancel) && state == ButtonState.Actived) {
			// Only a release over the button clicks; sliding off first cancels the press.
			if (isUp && guiTexture.HitTest(pos)) {
				isClick = true;
			}
			setState(ButtonState.Normal);
		}
	}

	/// <summary>
	/// Setting Normal (or Disable) while Actived cancels the press: its release no longer clicks.
	/// </summary>
	public void setState(ButtonState newState) {
		state = newState;
		switch (newState) {
		case ButtonState.Normal:
			setColor(normalColor);
			if (normalMethod != null) {
				normalMethod(btID);
			}
			break;
		case ButtonState.Actived:
			setColor(activedColor);
			if (activedMethod != null) {
				activedMethod(btID);
			}
			break;
		case ButtonState.Disable:
			setColor(normalColor);
			if (disableMethod != null) {
				disableMethod(btID);
			}
			break;
		}
	}

	public void setAlpha(float alpha) {
		guiTexture.color = MathHelper.setAlpha(guiTexture.color, alpha);
	}

	public void changeMainTexture(Texture texture) {
		guiTexture.texture = texture;
	}

	private void setColor(Color color) {
		guiTexture.color = MathHelper.setAlpha(color, guiTexture.color.a);
	}
}
