/*
 * Closes the rating popup and resets the track counter for both answers. A yes also records the
 * review, adds 3 tokens and opens the store page.
 */
using UnityEngine;

public class RatingPopupButton : MonoBehaviour {

    public GameObject _popup;
    
    public bool _yes;

    void OnClick()
    {
        RunTimeData.Instance.TrackDone = 0;
        // Destroy is deferred to the end of the frame, so the reward steps below still run.
        Destroy(this.transform.parent.parent.gameObject);
        if (_yes)
        {
            Skianalytics.Instance.SendReview(true);
            SkiAchOverload.review();
            // Get some coins
            RunTimeData.Instance.DidReview = true;
            RunTimeData.Instance.Token += 3;
            Application.OpenURL(string.Format("market://details?id={0}", "com.telritia.skiracing"));
        }
    }
}
