// A small working replacement for the NGUI widgets that the scripts use: labels, sprites, sliders,
// panels, buttons, draggable panels, grids, scroll bars and the alpha and scale tweens. Nothing is
// drawn; each widget keeps the state that a screen would show.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	float _alpha = 1f;
	public float alpha { get { return _alpha; } set { _alpha = Mathf.Clamp01(value); } }
}

public class UILabel : UIWidget {
	public string text = "";
	public Color color = new Color(1f, 1f, 1f);
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIWidget {
	public string spriteName;
	public UIAtlas atlas;
	public Texture mainTexture;
}

public class UISlider : UIWidget {
	public float value = 1f;
	public Transform foreground;
}

public class UIPanel : MonoBehaviour {
	float _alpha = 1f;
	public float alpha { get { return _alpha; } set { _alpha = Mathf.Clamp01(value); } }
	public Vector4 clipRange;
	public void Refresh() { }
}

// A disabled button can't be touched: its collider is switched off, as NGUI does.
public class UIImageButton : MonoBehaviour {
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	bool _isEnabled = true;

	public bool isEnabled {
		get { return collider != null ? collider.enabled : _isEnabled; }
		set {
			_isEnabled = value;
			if (collider != null) collider.enabled = value;
		}
	}
}

// ResetPosition puts the panel back where it started.
public class UIDraggablePanel : MonoBehaviour {
	Vector3 startPosition;

	void Awake() { startPosition = transform.localPosition; }

	public void ResetPosition() { transform.localPosition = startPosition; }
}

// Reposition lays the active children out in a row.
public class UIGrid : MonoBehaviour {
	public float cellWidth = 200f;

	public void Reposition() {
		int i = 0;
		for (int c = 0; c < transform.childCount; c++) {
			Transform child = transform.GetChild(c);
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(i * cellWidth, 0f, 0f);
			i++;
		}
	}
}

public class UIScrollBar : MonoBehaviour {
	public delegate void OnDragFinished();
	public float value = 0.5f;
	// Called when the player lets go of the bar.
	public OnDragFinished onDragFinished;
}

public class UIPlaySound : MonoBehaviour {
	public AudioClip audioClip;
}

public class SpringPanel : MonoBehaviour { }

// Moves the alpha of the object's panel or widget to the target over the duration.
public class TweenAlpha : MonoBehaviour {
	float from, to, duration, elapsed;
	float _value = 1f;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha) {
		TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
		tween.from = tween.value;
		tween.to = alpha;
		tween.duration = duration;
		tween.elapsed = 0f;
		tween.enabled = duration > 0f;
		if (duration <= 0f) tween.value = alpha;
		return tween;
	}

	public float value {
		get {
			UIPanel panel = GetComponent<UIPanel>();
			if (panel != null) return panel.alpha;
			UIWidget widget = GetComponent<UIWidget>();
			return widget != null ? widget.alpha : _value;
		}
		set {
			_value = value;
			UIPanel panel = GetComponent<UIPanel>();
			if (panel != null) panel.alpha = value;
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null) widget.alpha = value;
		}
	}

	void Update() {
		elapsed += Host.step;
		float t = Mathf.Clamp01(elapsed / duration);
		value = from + (to - from) * t;
		if (t >= 1f) enabled = false;
	}
}

// Moves the object's local scale to the target over the duration.
public class TweenScale : MonoBehaviour {
	Vector3 from, to;
	float duration, elapsed;

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) {
		TweenScale tween = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
		tween.from = go.transform.localScale;
		tween.to = scale;
		tween.duration = duration;
		tween.elapsed = 0f;
		tween.enabled = duration > 0f;
		if (duration <= 0f) go.transform.localScale = scale;
		return tween;
	}

	void Update() {
		elapsed += Host.step;
		transform.localScale = Vector3.Lerp(from, to, elapsed / duration);
		if (elapsed >= duration) enabled = false;
	}
}
