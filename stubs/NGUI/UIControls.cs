// Stands in for NGUI's controls and containers (UIButton, UIButtonScale, UIPanel, UIScrollView, UIGrid,
// UIProgressBar): only what the game calls. Nothing is drawn, so clipping and scrolling have no effect.
using System.Collections.Generic;
using UnityEngine;

[StandInComponent]
public class UIButton : MonoBehaviour
{
    // The handlers a tap on this button calls (wired in the scene, as in NGUI's inspector).
    public List<EventDelegate> onClick = new List<EventDelegate>();

    // As in NGUI: the button takes taps while it is enabled and its collider is enabled.
    public bool isEnabled
    {
        get
        {
            if (!enabled)
                return false;
            BoxCollider col = GetComponent<BoxCollider>();
            return col != null && col.enabled;
        }
        set
        {
            BoxCollider col = GetComponent<BoxCollider>();
            if (col != null)
                col.enabled = value;
            else
                enabled = value;
        }
    }
}

[StandInComponent]
public class UIButtonScale : MonoBehaviour
{
}

[StandInComponent]
public class UIPanel : MonoBehaviour
{
    // x, y: centre of the clip region; z, w: its width and height.
    public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);
}

[StandInComponent]
public class UIScrollView : MonoBehaviour
{
    // Brings the content back to its start; the content is not drawn, so there is nothing to move.
    public void ResetPosition() { }
}

[StandInComponent]
public class UIGrid : MonoBehaviour
{
}

[StandInComponent]
public class UIProgressBar : MonoBehaviour
{
    float mValue;

    public float value
    {
        get { return mValue; }
        set { mValue = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }
}
