// Stand-in for the EZGUI controls the scripts use: they keep their state; nothing is drawn.
// Buttons reach their handlers by name through GameObject.SendMessage, as EZGUI controls do.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    public string text = string.Empty;
    public string Text { get => text; set => text = value; }
}

public class AutoSpriteControlBase : MonoBehaviour
{
    public bool hidden;
    public void Hide(bool tf) => hidden = tf;
}

public class UIButton : AutoSpriteControlBase
{
    public bool controlIsEnabled = true;
}

public class UIStateToggleBtn : AutoSpriteControlBase
{
    public int StateNum;
    public void SetToggleState(int s) => StateNum = s;
}

public class PackedSprite : MonoBehaviour
{
    public Color Color = Color.white;
    public int anim;
    public bool hidden;
    public void PlayAnim(int index) => anim = index;
    public void Hide(bool tf) => hidden = tf;
}

public class SimpleSprite : MonoBehaviour
{
    public Color Color = Color.white;
    public int lowerLeftX, lowerLeftY, pixelWidth, pixelHeight;
    public void SetLowerLeftPixel(int x, int y) { lowerLeftX = x; lowerLeftY = y; }
    public void SetPixelDimensions(int x, int y) { pixelWidth = x; pixelHeight = y; }
}

public class UIManager : MonoBehaviour
{
    public bool blockInput;
}
