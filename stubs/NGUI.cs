// Stand-in for the NGUI library: the widgets' state (label text, sprite fill, enabled flag), the
// selected object, unscaled frame time, and UIButtonMessage, which on a click sends its function name
// to its target. Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour { }

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public float fillAmount = 1;
}

public class UIRoot : MonoBehaviour
{
    public float pixelSizeAdjustment = 1;
}

public class UICamera : MonoBehaviour
{
    /// <summary>The object last pressed.</summary>
    public static GameObject selectedObject;
}

public static class RealTime
{
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (enabled) target.SendMessage(functionName, gameObject);
    }
}
