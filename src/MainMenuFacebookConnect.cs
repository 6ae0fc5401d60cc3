/*
 * Toggle button for the Facebook session: a click logs in asking for basic_info and email, or logs
 * out. Update polls the session each frame to relabel the button and run connected, which calls
 * SkiAchOverload.facebook, sets DidFBConnect and, only the first time as tracked by the ES2 key
 * "fbpub", asks for publish permission. When infoRdy fires, a non-empty user email is posted as an
 * "email" form field to _emailUrl.
 */
using UnityEngine;
using System.Collections;

public class MainMenuFacebookConnect : MonoBehaviour {

    /// <summary>
    /// Static, so the known connection state carries across scene loads and menu visits.
    /// </summary>
    private static bool _connect = false;

    public string _emailUrl = "http://203.0.113.10/main/fbmail";

	void Start () {
        // Removed again in OnDestroy so the event stops calling into a destroyed button.
        TelritiaTool.FBManager.infoRdy += rdyToUpload;
        if (TelritiaTool.FBManager.IsConnected()) {
            _connect = true;
            transform.FindChild("Label").GetComponent<UILabel>().text = "Logout";
        }
    }

    void OnDestroy()
    {
        TelritiaTool.FBManager.infoRdy -= rdyToUpload;
    }

    void OnClick()
    {
        if (_connect)
        {
            TelritiaTool.FBManager.Logout();
            // Deleting the key lets the next connect request publish permission again.
            if (ES2.Exists("fbpub"))
            {
            	ES2.Delete("fbpub");
            }
        }
        else
        {
            TelritiaTool.FBManager.Login(new string[]{"basic_info", "email"});
        }
    }

    void Update()
    {
        if (!_connect && TelritiaTool.FBManager.IsConnected())
        {
            connected();
        }
        else if (_connect && !TelritiaTool.FBManager.IsConnected())
        {
            _connect = false;
            transform.FindChild("Label").GetComponent<UILabel>().text = "Facebook Connect";
        }
    }

    void connected()
    {
        SkiAchOverload.facebook();
        RunTimeData.Instance.DidFBConnect = true;
        transform.FindChild("Label").GetComponent<UILabel>().text = "Logout";
        _connect = true;
        
        if (!ES2.Exists("fbpub"))
        {
            ES2.Save(true, "fbpub");
            FacebookCombo.reauthorizeWithPublishPermissions(new string[]{"publish_actions"}, FacebookSessionDefaultAudience.Everyone);
        }
    }

    void rdyToUpload()
    {
        if (TelritiaTool.FBManager.UserEmail != string.Empty)
            StartCoroutine("uploadEmail", TelritiaTool.FBManager.UserEmail);
    }

    System.Collections.IEnumerator uploadEmail(string email)
    {
        WWWForm myform = new WWWForm();

        myform.AddField("email", email);

        WWW netPage = new WWW(_emailUrl, myform);

        yield return netPage;
    }
}
