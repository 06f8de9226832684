// Stand-in for the UI library's (NGUI-style) controls and containers: slider, input field, button,
// panel with its widget list, anchor, table, the dragged panel and camera with their spring, and the
// helpers BetterList and NGUITools. Nothing is drawn or dragged; they keep their state, the slider
// stretches its foreground, and the input field takes typed text through OnInput.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour
{
	float mValue = 1f;

	public Transform foreground;
	// The foreground's scale at a value of 1 (taken from the foreground when left unset).
	public Vector2 fullSize = Vector2.zero;

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			mValue = Mathf.Clamp01(value);
			ForceUpdate();
		}
	}

	// Stretches the foreground along x to the value's share of the full size.
	public void ForceUpdate()
	{
		if (foreground == null)
			return;
		Vector3 scale = foreground.localScale;
		if (fullSize == Vector2.zero)
			fullSize = new Vector2(scale.x, scale.y);
		scale.x = fullSize.x * mValue;
		foreground.localScale = scale;
	}
}

public class UIInput : MonoBehaviour
{
	string mText = "";

	// The label that shows the text.
	public UILabel label;

	public string text
	{
		get { return label != null ? label.text : mText; }
		set
		{
			mText = value ?? "";
			if (label != null)
				label.text = mText;
		}
	}

	// Typed characters, as the library sends them to the selected field ('\b' deletes one).
	void OnInput(string input)
	{
		string s = text;
		foreach (char c in input)
			s = c == '\b' ? (s.Length > 0 ? s.Substring(0, s.Length - 1) : s) : s + c;
		text = s;
	}
}

// The button's look on hover and press; clicks reach the object's scripts without it.
public class UIButton : MonoBehaviour
{
}

// What a scene's button calls by name on a script of its target when clicked (or pressed, or
// released, as its trigger says), with the button's object as the value (the method may take none).
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnPress,
		OnRelease
	}

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick()
	{
		if (trigger == Trigger.OnClick)
			Send();
	}

	void OnPress(bool isPressed)
	{
		if (trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease))
			Send();
	}

	void Send()
	{
		(target != null ? target : gameObject).SendMessage(functionName, gameObject);
	}
}

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping
	{
		None
	}
}

public class UIPanel : MonoBehaviour
{
	public enum DebugInfo
	{
		None
	}

	readonly BetterList<UIWidget> mWidgets = new BetterList<UIWidget>();

	public UIDrawCall.Clipping clipping;
	public DebugInfo debugInfo;
	// Centre x, y and size x, y of the clipped area.
	public Vector4 clipRange;

	// The widgets this panel draws.
	public BetterList<UIWidget> widgets
	{
		get { return mWidgets; }
	}

	public void AddWidget(UIWidget w)
	{
		if (w != null && !mWidgets.Contains(w))
			mWidgets.Add(w);
	}

	public void RemoveWidget(UIWidget w)
	{
		mWidgets.Remove(w);
	}

	// Rebuilds the panel's geometry; nothing is drawn here.
	public void Refresh()
	{
	}
}

// Keeps its object at a screen edge; the screen size is fixed here.
public class UIAnchor : MonoBehaviour
{
}

// Lays its children out in rows and columns; nothing is laid out here.
public class UITable : MonoBehaviour
{
}

public class UIDraggablePanel : MonoBehaviour
{
	// Where ResetPosition puts the content: (0, 0) its top left, (1, 1) its bottom right.
	public Vector2 relativePositionOnReset = Vector2.zero;
	// How far a drag moves the content along x and y (0 locks an axis).
	public Vector3 scale = Vector3.one;

	Vector3 dragged;

	// Takes the content back from where drags moved it.
	public void ResetPosition()
	{
		transform.localPosition -= dragged;
		dragged = Vector3.zero;
	}

	// Moves the content with a drag of delta screen pixels, along the axes scale lets, in the units of the UI's camera.
	public void Drag(Vector2 delta)
	{
		foreach (Camera cam in Camera.Active())
			if (cam.orthographic && (cam.cullingMask & (1 << transform.root.gameObject.layer)) != 0)
			{
				Vector3 move = new Vector3(delta.x * scale.x, delta.y * scale.y, 0f) * (2f * cam.orthographicSize / (cam.rect.height * Screen.height));
				transform.localPosition += move;
				dragged += move;
				return;
			}
	}
}

public class UIDraggableCamera : MonoBehaviour
{
	// How far a drag moves the camera along x and y (0 locks an axis).
	public Vector2 scale = Vector2.one;

	// Stops a spring back under way; there is no drag momentum here.
	public void ResetForMomentumAndSpring()
	{
		foreach (SpringPosition sp in GetComponents<SpringPosition>())
			sp.enabled = false;
	}

	// Moves the camera against a drag of delta screen pixels, along the axes scale lets, in the units its camera sees.
	public void Drag(Vector2 delta)
	{
		Camera cam = GetComponent<Camera>();
		float unit = cam.orthographic ? 2f * cam.orthographicSize / Screen.height : 1f;
		transform.localPosition -= new Vector3(delta.x * scale.x, delta.y * scale.y, 0f) * unit;
	}
}

// Drags on this object move the given camera.
public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}

// Moves its object's local position towards the target, ever slower, and stops there.
public class SpringPosition : MonoBehaviour
{
	const float Strength = 10f;

	public Vector3 target = Vector3.zero;

	void Update()
	{
		Transform t = transform;
		Vector3 pos = Vector3.Lerp(t.localPosition, target, 1f - (float)System.Math.Exp(-Strength * Time.deltaTime));
		if ((pos - target).magnitude < 0.001f)
		{
			pos = target;
			enabled = false;
		}
		t.localPosition = pos;
	}
}

public class BetterList<T> : IEnumerable<T>
{
	readonly List<T> mList = new List<T>();

	public int size
	{
		get { return mList.Count; }
	}

	public T this[int i]
	{
		get { return mList[i]; }
		set { mList[i] = value; }
	}

	public void Add(T item)
	{
		mList.Add(item);
	}

	public bool Remove(T item)
	{
		return mList.Remove(item);
	}

	public bool Contains(T item)
	{
		return mList.Contains(item);
	}

	public IEnumerator<T> GetEnumerator()
	{
		return mList.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}

public static class NGUITools
{
	public static void SetActiveChildren(GameObject go, bool state)
	{
		foreach (Transform child in go.transform)
			child.gameObject.SetActiveRecursively(state);
	}
}
