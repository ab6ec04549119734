// Stand-ins for the UI toolkit's widgets (UIWidget, UISprite, UILabel), UIAtlas and the DoNotObfuscateNGUI attribute.
using System;
using UnityEngine;

public class DoNotObfuscateNGUIAttribute : Attribute
{
}

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public UIAtlas atlas;
    public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
    public string text = "";
    public Color effectColor = Color.black;
}

// A sprite sheet asset; Resources.Load hands back one named after its path.
public class UIAtlas : UnityEngine.Object
{
}
