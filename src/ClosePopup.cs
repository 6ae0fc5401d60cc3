/*
 * Sets a league-promotion message on the label at start, and destroys the assigned popup object
 * when clicked.
 */
using UnityEngine;

public class ClosePopup : MonoBehaviour {

    public GameObject _popup;
    public UILabel _label;

    void Start()
    {
        string ranking;
        // PRO players are told they reached the pro league, and every other level gets the
        // champion league text.
        switch (RunTimeData.Instance.Profil.Level)
        {
            case PlayerProfil.eLevel.PRO:
                ranking = "pro";
                break;
            default:
                ranking = "champion";
                break;
        }

        _label.text = "Congratulations!\nYou are now in the " + ranking + " league";
    }

    void  OnClick()
    {
        Destroy(_popup);
    }
}
