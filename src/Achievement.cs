using System;

/// <summary>
/// One achievement as the inspector lists it: the name the game uses and the service's id.
/// </summary>
[Serializable]
public class Achievement
{
    public string _name;
    public string _id;
}
