// Stand-in for the NGUI interface kit: the widgets keep what the game sets; taps and presses reach
// the scripts as OnClick and OnPress, sent by the host.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color { get; set; } = Color.white;
    public int width { get; set; }
    public int height { get; set; }
}

public class UILabel : UIWidget
{
    public string text { get; set; } = "";
}

public class UISprite : UIWidget
{
    public string spriteName { get; set; }
}

public class UIButton : MonoBehaviour
{
    public Color defaultColor = Color.white;
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f);

    public bool isEnabled { get; set; } = true;
}

public class UICamera : MonoBehaviour
{
    public static Camera mainCamera { get; set; }
}

public class UICenterOnChild : MonoBehaviour
{
    public GameObject centeredObject { get; private set; }

    public void CenterOn(Transform target) { centeredObject = target.gameObject; }
}

public class TweenPosition : MonoBehaviour
{
    // True once played forward, false once played back.
    public bool forward { get; private set; }

    public void PlayForward() { forward = true; }
    public void PlayReverse() { forward = false; }
}
