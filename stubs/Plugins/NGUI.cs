// Stand-in for the NGUI interface kit: the widgets keep what the game sets; taps and presses reach
// the scripts as OnClick and OnPress, sent by the host.
using System.Linq;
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

    // Centres on the active child nearest to the centre when it starts, as NGUI does; a child
    // centred on before is where the view has moved to.
    void Start()
    {
        if (centeredObject != null) return;
        Transform nearest = transform.children.Where(c => c.gameObject.activeSelf)
            .OrderBy(c => (c.position - transform.position).magnitude).FirstOrDefault();
        if (nearest != null) CenterOn(nearest);
    }
}

public class TweenPosition : MonoBehaviour
{
    // True once played forward, false once played back.
    public bool forward { get; private set; }

    public void PlayForward() { forward = true; }
    public void PlayReverse() { forward = false; }
}
