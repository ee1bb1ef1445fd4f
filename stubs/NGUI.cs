// Stand-in for NGUI 2.x (Tasharen Entertainment's UI kit): plain widgets, tweens, the example's
// window history and the strings file, with only the members the scripts call. No drawing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
	public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
	public string spriteName = string.Empty;

	/// <summary>There is no atlas to size the sprite from, so nothing changes.</summary>
	public void MakePixelPerfect() { }
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
}

public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;
}

/// <summary>Lays its children out in one column, sorted by name when sorted is set.</summary>
public class UITable : MonoBehaviour
{
	public bool repositionNow;
	public bool sorted;
	public float padding = 1f;

	public void Reposition()
	{
		repositionNow = false;
		List<Transform> children = transform.Cast<Transform>().ToList();
		if (sorted) children = children.OrderBy(c => c.name).ToList();
		// Each child is placed exactly padding units below the one before it, in a single column.
		// NGUI's UITable instead spaces children by the size of their widgets and can lay them out
		// in several columns.
		for (int i = 0; i < children.Count; i++) children[i].localPosition = new Vector3(0f, -i * padding, 0f);
	}
}

public class UICheckbox : MonoBehaviour
{
	public delegate void OnStateChange(bool state);
	public OnStateChange onStateChange;
	bool mChecked = true;

	public bool isChecked {
		get { return mChecked; }
		set {
			if (mChecked == value) return;
			mChecked = value;
			if (onStateChange != null) onStateChange(value);
		}
	}

	void OnClick() { isChecked = !isChecked; }
}

public class UIImageButton : MonoBehaviour
{
	public bool isEnabled {
		get { return collider != null && collider.enabled; }
		// Setting this only turns the collider on or off. NGUI's UIImageButton also switches the
		// button's sprite to its normal or disabled look.
		set { if (collider != null) collider.enabled = value; }
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}

/// <summary>Moves a value from its start to its end over duration seconds, then calls onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
	public delegate void OnFinished(UITweener tween);
	public OnFinished onFinished;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	float mFactor;
	float mDirection = 1f;

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	public void Reset()
	{
		mFactor = mDirection < 0f ? 1f : 0f;
		OnUpdate(mFactor);
	}

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		mFactor = Mathf.Clamp01(mFactor + mDirection * (duration > 0f ? delta / duration : 1f));
		OnUpdate(mFactor);
		if ((mDirection > 0f && mFactor >= 1f) || (mDirection < 0f && mFactor <= 0f)) {
			enabled = false;
			if (onFinished != null) onFinished(this);
		}
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	protected override void OnUpdate(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.alpha = Mathf.Lerp(from, to, factor);
	}
}

/// <summary>One window shows at a time; the history lets GoBack return to the one before.</summary>
public static class UIWindow
{
	static readonly List<UIPanel> history = new List<UIPanel>();

	public static UIPanel current {
		get {
			history.RemoveAll(p => p == null);
			return history.Count > 0 ? history[history.Count - 1] : null;
		}
	}

	public static void Show(UIPanel panel)
	{
		UIPanel last = current;
		if (last == panel) return;
		if (last != null) NGUITools.SetActive(last.gameObject, false);
		history.Add(panel);
		NGUITools.SetActive(panel.gameObject, true);
	}

	public static void GoBack()
	{
		UIPanel last = current;
		if (last == null || history.Count < 2) return;
		history.RemoveAt(history.Count - 1);
		NGUITools.SetActive(last.gameObject, false);
		NGUITools.SetActive(current.gameObject, true);
	}

	public static void Close()
	{
		UIPanel last = current;
		if (last == null) return;
		history.RemoveAt(history.Count - 1);
		NGUITools.SetActive(last.gameObject, false);
	}
}

/// <summary>Reads "key = value" lines from the strings file Resources/English; a missing key reads as itself.</summary>
public class Localization
{
	static Localization mInstance;
	readonly Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	public static Localization instance {
		get {
			if (mInstance == null) mInstance = new Localization((TextAsset)Resources.Load("English", typeof(TextAsset)));
			return mInstance;
		}
	}

	Localization(TextAsset asset)
	{
		if (asset == null) return;
		foreach (string line in asset.text.Split('\n')) {
			int split = line.IndexOf('=');
			if (split > 0) mDictionary[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
		}
	}

	public string Get(string key)
	{
		string value;
		return mDictionary.TryGetValue(key, out value) ? value : key;
	}

	public static string Localize(string key) { return instance.Get(key); }
}
