/*
 * Makes one button select a control mode. The button shows its default colour while that mode is
 * active and its disabled colour otherwise.
 */
using UnityEngine;

public class NationGameplayChange : MonoBehaviour {

    private UIButton _button;

    public RunTimeData.eControl _control;

    private Color _enabledColor;

    private Color _disabledColor;

    // Use this for initialization
    void Start () 
    {
        // The original colours are cached before MajButton overwrites defaultColor, or the enabled
        // colour would be lost.
        _button = this.transform.GetComponent<UIButton>();
        _enabledColor = _button.defaultColor;
        _disabledColor = _button.disabledColor;
        MajButton();
    }

    /// <summary>
    /// Polling each frame keeps this button in step when another button changes the control.
    /// </summary>
    void Update()
    {
        MajButton();
    }

    private void OnClick()
    {
        RunTimeData.Instance.Control = _control;
        MajButton();
    }

    private void MajButton()
    {
        _button.defaultColor = (_control == RunTimeData.Instance.Control) ? _enabledColor : _disabledColor;
    }
}
