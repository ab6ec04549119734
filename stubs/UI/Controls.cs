// Stand-ins for the UI toolkit's UIGrid, UIProgressBar, UIInput, UIButton and SpringPanel.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 200f;

    // Lays the active children out top to bottom, one cell apart, in child order.
    public void Reposition()
    {
        int n = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf) child.localPosition = new Vector3(0f, -cellHeight * n++, 0f);
        }
    }
}

public class UIProgressBar : MonoBehaviour
{
    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Math.Clamp(value, 0f, 1f); }
    }
}

public class UIInput : MonoBehaviour
{
    public string value = "";
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
}

public class UIButton : MonoBehaviour
{
    public Color hover = Color.white;
    public Color pressed = Color.white;
    Color mDefault = Color.white;

    // The colour at rest; the button's widget shows it at once.
    public Color defaultColor
    {
        get { return mDefault; }
        set
        {
            mDefault = value;
            GetComponent<UIWidget>().color = value;
        }
    }
}

// Scrolls a panel: moves its object to the target position over a few frames (unscaled time).
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;
    bool moving;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.moving = true;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        if (!moving) return;
        Vector3 p = transform.localPosition;
        float k = 1f - MathF.Exp(-strength * Time.unscaledDeltaTime);
        p = new Vector3(p.x + (target.x - p.x) * k, p.y + (target.y - p.y) * k, p.z + (target.z - p.z) * k);
        float dx = target.x - p.x, dy = target.y - p.y, dz = target.z - p.z;
        if (dx * dx + dy * dy + dz * dz < 0.01f)
        {
            p = target;
            moving = false;
        }
        transform.localPosition = p;
    }
}
