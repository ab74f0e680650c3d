/*
 * Stand-in for the NGUI user-interface plug-in: widgets, labels, sprites, textures, progress bars,
 * grids, buttons, toggles, text lists, tweens and the UI camera, holding what the game sets so the
 * host can print it. Nothing is drawn. Not the plug-in.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;
    public float alpha { get { return color.a; } set { color.a = value; } }
    public Vector2 localSize { get { return new Vector2(width, height); } }
    public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UILabel : UIWidget
{
    public string text = "";
    public Color gradientTop = Color.white;
    public Color gradientBottom = Color.white;
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    [SerializeField] float fill = 1f;
    public float fillAmount { get { return fill; } set { fill = Mathf.InverseLerp(0f, 1f, value); } }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public GameObject anchorTarget;

    /// <summary>Anchors the widget's edges to target with pixel offsets; kept, not laid out.</summary>
    public void SetAnchor(GameObject target, int left, int bottom, int right, int top) { anchorTarget = target; }
}

public class UIProgressBar : MonoBehaviour
{
    public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
    public UIWidget foregroundWidget;
    public FillDirection fillDirection = FillDirection.LeftToRight;
    [SerializeField] float current = 1f;
    public float value { get { return current; } set { current = Mathf.InverseLerp(0f, 1f, value); } }
}

public class UISlider : UIProgressBar { }

/// <summary>Lays its active children out in a column, cellHeight apart, in child order.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellHeight = 100f;
    public void Reposition()
    {
        int row = 0;
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf) child.localPosition = new Vector3(0f, -cellHeight * row++, 0f);
    }
}

public class UIButton : MonoBehaviour
{
    public Color defaultColor = Color.white;
}

public class UIToggle : MonoBehaviour
{
    public bool startsActive;
    public bool value { get { return startsActive; } set { startsActive = value; } }
}

public class UITextList : MonoBehaviour
{
    public int paragraphHistory = 100;
    public readonly List<string> lines = new List<string>();
    public void Add(string text)
    {
        lines.Add(text);
        if (lines.Count > paragraphHistory) lines.RemoveAt(0);
    }
}

public class UICamera : MonoBehaviour
{
    /// <summary>The camera of the active UI camera object, else the main camera.</summary>
    public static Camera currentCamera
    {
        get
        {
            foreach (GameObject go in Engine.SceneObjects)
                if (go.activeInHierarchy && go.GetComponent<UICamera>() != null) return go.GetComponent<Camera>();
            return Camera.main;
        }
    }
}

public abstract class UITweener : MonoBehaviour
{
    public GameObject tweenTarget;
    /// <summary>Jumps to the end (forward) or the start of the tween: nothing here runs over time.</summary>
    public abstract void Apply(bool forward);
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    public override void Apply(bool forward)
    {
        UIWidget w = (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UIWidget>();
        if (w != null) w.alpha = forward ? to : from;
    }
}

/// <summary>Plays the tweens on tweenTarget (or its own object): their end values forward, start values back.</summary>
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public bool includeChildren;
    public void Play(bool forward)
    {
        GameObject target = tweenTarget != null ? tweenTarget : gameObject;
        foreach (UITweener t in target.GetComponents<UITweener>()) t.Apply(forward);
    }
}
