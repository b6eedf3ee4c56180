// Stand-in for the NGUI widgets and tweens the game's scripts use (UILabel, UISprite, UISlider,
// UIButton, UIFont, UIAtlas, UIViewport, UITweener, TweenPosition, TweenScale). Nothing is drawn:
// a widget holds its values, and a tween really moves its object over its duration.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text { get; set; } = "";
}

public class UISprite : MonoBehaviour
{
	float fill = 1f;

	public string spriteName { get; set; }
	/// <summary>Clamped to 0..1, as NGUI does.</summary>
	public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
}

public class UISlider : MonoBehaviour
{
	float current;

	/// <summary>Clamped to 0..1, as NGUI does.</summary>
	public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
}

public class UIButton : MonoBehaviour { }

public class UIFont : MonoBehaviour { }

public class UIAtlas : MonoBehaviour { }

public class UIViewport : MonoBehaviour
{
	public Transform topLeft;
	public Transform bottomRight;
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float factor;
	float direction = 1f;

	public void ResetToBeginning()
	{
		factor = 0f;
		direction = 1f;
		OnUpdate(0f);
	}

	void Update()
	{
		// As NGUI's tweens (ignoreTimeScale), on real time: they move while the game is paused.
		float delta = Time.unscaledDeltaTime;
		factor += (duration > 0f ? delta / duration : 1f) * direction;
		if (style == Style.PingPong && (factor > 1f || factor < 0f))
		{
			factor = factor > 1f ? 2f - factor : -factor;
			direction = -direction;
		}
		else if (style == Style.Once && factor >= 1f)
		{
			OnUpdate(1f);
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			return;
		}
		OnUpdate(Mathf.Clamp01(factor));
	}

	protected abstract void OnUpdate(float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f) { transform.localPosition = from * (1f - f) + to * f; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float f) { transform.localScale = from * (1f - f) + to * f; }
}
