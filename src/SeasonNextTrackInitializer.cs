/*
 * Holds label and sprite references for a next-track panel, with no behaviour.
 */
using UnityEngine;

public class SeasonNextTrackInitializer : MonoBehaviour
{
    public UILabel _trackNameLabel;
    public UISprite _previewSprite;
    public UILabel _description;
}
