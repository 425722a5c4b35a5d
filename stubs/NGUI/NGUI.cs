// Replacement of the NGUI user-interface library, written from the project's callers: widgets
// keep their state (no drawing), buttons run their onClick delegates, tweens move transforms over
// game time, and the typewriter reveals its label's text a few characters at a time.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1f;

	/// <summary>With no atlas to size from, this snaps the widget to whole pixels.</summary>
	public void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour { }

public class UIToggle : MonoBehaviour
{
	public bool value;
}

public class UISlider : MonoBehaviour
{
	[SerializeField] float mValue = 1f;
	/// <summary>Kept within 0..1.</summary>
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }
	public State state = State.Normal;
	public void SetState(State state, bool instant) { this.state = state; }
}

public class UIButton : UIButtonColor
{
	/// <summary>The button whose click is being handled.</summary>
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback callback;

	public EventDelegate(Callback call) { callback = call; }

	public void Execute()
	{
		MonoBehaviour target = callback.Target as MonoBehaviour;
		if (target == null && callback.Target is MonoBehaviour) return;
		callback();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume = 1f;

	public void Play()
	{
		AudioSource.PlayClipAtPoint(audioClip, transform.position, volume);
	}
}

/// <summary>Moves from where it was to the target along animationCurve over duration seconds of game time, then stops.</summary>
public abstract class UITweener : MonoBehaviour
{
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	public float duration = 1f;
	[SerializeField] protected float factor;

	protected abstract void Apply(float value);

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.duration = duration;
		tween.factor = 0f;
		tween.enabled = true;
		return tween;
	}

	void Update()
	{
		factor = duration > 0f ? Mathf.Clamp01(factor + Time.deltaTime / duration) : 1f;
		Apply(animationCurve.Evaluate(factor));
		if (factor >= 1f)
		{
			enabled = false;
			factor = 0f;
		}
	}
}

public class TweenScale : UITweener
{
	public Vector3 from, to = Vector3.one;
	protected override void Apply(float v) { transform.localScale = Vector3.LerpUnclamped(from, to, v); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale t = Begin<TweenScale>(go, duration);
		t.from = go.transform.localScale;
		t.to = scale;
		return t;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Apply(float v) { transform.localPosition = Vector3.LerpUnclamped(from, to, v); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition t = Begin<TweenPosition>(go, duration);
		t.from = go.transform.localPosition;
		t.to = pos;
		return t;
	}
}

public class TweenRotation : UITweener
{
	public Quaternion from = Quaternion.identity, to = Quaternion.identity;
	protected override void Apply(float v) { transform.localRotation = Quaternion.SlerpUnclamped(from, to, v); }

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation t = Begin<TweenRotation>(go, duration);
		t.from = go.transform.localRotation;
		t.to = rot;
		return t;
	}
}

/// <summary>Shows its label's text a few characters at a time, from empty to whole.</summary>
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	UILabel mLabel;
	string mFullText;
	float mShown;

	void Update()
	{
		if (mLabel == null)
		{
			mLabel = GetComponent<UILabel>();
			if (mLabel == null) { enabled = false; return; }
			mFullText = mLabel.text;
			mShown = 0f;
		}
		mShown += charsPerSecond * Time.deltaTime;
		int count = Mathf.Clamp((int)mShown, 0, mFullText.Length);
		mLabel.text = mFullText.Substring(0, count);
		if (count >= mFullText.Length) enabled = false;
	}
}
