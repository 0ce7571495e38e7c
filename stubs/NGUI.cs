// Stand-in for the NGUI plug-in (not available here): labels, sprites, atlases, the UI root, a
// grid that lays its children out, a checkbox and a slider that tell their object of changes, and
// the scale and position tweens. Tweens run on real time, as NGUI's do by default.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public float alpha = 1f;
}

public class UIAtlas : MonoBehaviour
{
    public UIAtlas replacement;
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}

/// <summary>
/// Lays the children out in a column on the next Update after repositionNow is set.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public float cellHeight = 60f;

    public bool repositionNow;

    private void Update()
    {
        if (!repositionNow)
        {
            return;
        }
        repositionNow = false;
        for (int i = 0; i < transform.children.Count; i++)
        {
            transform.children[i].localPosition = new Vector3(0f, -i * cellHeight, 0f);
        }
    }
}

public class UICheckbox : MonoBehaviour
{
    private bool checkedState;

    /// <summary>
    /// A change sends OnActivate with the new state to this object.
    /// </summary>
    public bool isChecked
    {
        get { return checkedState; }
        set
        {
            if (checkedState != value)
            {
                checkedState = value;
                SendMessage("OnActivate", value, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}

public class UISlider : MonoBehaviour
{
    private float value = 1f;

    /// <summary>
    /// A change sends OnSliderChange with the new value to this object.
    /// </summary>
    public float sliderValue
    {
        get { return value; }
        set
        {
            float clamped = Mathf.Clamp01(value);
            if (this.value != clamped)
            {
                this.value = clamped;
                SendMessage("OnSliderChange", clamped, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}

public class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong
    }

    public Method method;

    public Style style;
}

public class TweenScale : UITweener
{
    private Vector3 from;
    private Vector3 to;
    private float duration;
    private float factor;

    public Vector3 scale
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    /// <summary>
    /// Scales the object from its current scale to the given one over the duration.
    /// </summary>
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
        tween.from = tween.scale;
        tween.to = scale;
        tween.duration = duration;
        tween.factor = 0f;
        tween.style = Style.Once;
        tween.enabled = true;
        return tween;
    }

    private void Update()
    {
        factor += Time.realDeltaTime / duration;
        if (style == Style.Once && factor >= 1f)
        {
            scale = to;
            enabled = false;
            return;
        }
        float t = style == Style.PingPong ? Mathf.PingPong(factor, 1f) : factor % 1f;
        scale = Vector3.Lerp(from, to, t);
    }
}

public class SpringPosition : MonoBehaviour
{
    private Vector3 target;
    private float strength;

    /// <summary>
    /// Moves the object's local position toward the target, faster with more strength.
    /// </summary>
    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition spring = go.GetComponent<SpringPosition>() ?? go.AddComponent<SpringPosition>();
        spring.target = pos;
        spring.strength = strength;
        spring.enabled = true;
        return spring;
    }

    private void Update()
    {
        transform.localPosition = Vector3.Lerp(transform.localPosition, target, strength * Time.realDeltaTime);
        if ((transform.localPosition - target).magnitude < 0.01f)
        {
            transform.localPosition = target;
            enabled = false;
        }
    }
}
