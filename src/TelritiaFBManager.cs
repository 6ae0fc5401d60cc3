using System;

/// <summary>
/// Facebook session of the player: login, logout, posts, and the user's email once it is known.
/// </summary>
public class TelritiaFBManager
{
    public event Action infoRdy;

    public string UserEmail { get; private set; }

    public TelritiaFBManager()
    {
        UserEmail = string.Empty;
    }

    public bool IsConnected()
    {
        return FacebookCombo.isSessionValid();
    }

    public void Login(string[] permissions)
    {
        FacebookCombo.login(permissions);
        FacebookCombo.requestEmail(emailReceived);
    }

    public void Logout()
    {
        FacebookCombo.logout();
        UserEmail = string.Empty;
    }

    public void PostMsg(string message, string link, string picture)
    {
        FacebookCombo.postMessage(message, link, picture);
    }

    void emailReceived(string email)
    {
        UserEmail = email;
        if (infoRdy != null)
            infoRdy();
    }
}
