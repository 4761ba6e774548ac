// Small working replacement for the NGUI classes that UIManager uses: only the members it calls.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	float panelAlpha = 1f;
	public float alpha { get { return panelAlpha; } set { panelAlpha = System.Math.Clamp (value, 0f, 1f); } }
}

public class UISlider : MonoBehaviour
{
	float sliderValue;
	public float value { get { return sliderValue; } set { sliderValue = System.Math.Clamp (value, 0f, 1f); } }
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIButton : MonoBehaviour
{
	// The button being clicked; the host sets it for the click.
	public static UIButton current;
}

public class UIScrollView : MonoBehaviour
{
}

public class UISprite : MonoBehaviour
{
}

// Moves from "from" (factor 0) to "to" (factor 1) over duration seconds, after delay.
public abstract class UITweener : MonoBehaviour
{
	public Vector3 from, to;
	public float duration = 1f, delay;
	float factor, wait;
	int direction;

	public void Play () { direction = 1; wait = delay; }
	public void PlayReverse () { direction = -1; wait = delay; }

	public void Update ()
	{
		if (direction == 0 || (wait -= Time.deltaTime) > 0)
			return;
		factor = System.Math.Clamp (factor + direction * Time.deltaTime / duration, 0f, 1f);
		Apply (Vector3.Lerp (from, to, factor));
		if (factor == 0 || factor == 1)
			direction = 0;
	}

	protected abstract void Apply (Vector3 value);
}

public class TweenPosition : UITweener
{
	protected override void Apply (Vector3 value) { transform.localPosition = value; }
}

public class TweenScale : UITweener
{
	protected override void Apply (Vector3 value) { transform.localScale = value; }
}

// Springs its object's localPosition toward target while enabled, and turns itself off on arrival.
public class SpringPanel : MonoBehaviour
{
	public static SpringPanel instance;
	public Vector3 target;

	void Awake () { instance = this; }

	void Update ()
	{
		transform.localPosition = Vector3.Lerp (transform.localPosition, target, Time.deltaTime * 8f);
		if (Vector3.Distance (transform.localPosition, target) < 0.5f) {
			transform.localPosition = target;
			enabled = false;
		}
	}
}
