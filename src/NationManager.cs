/*
 * Holds the nation and outfit chosen on this screen and pushes each change into the runtime
 * profile. Setting Nation refreshes the flag sprite through setDataForNation. Setting Outfit wraps
 * the value, shows it on the label and stores it. getSpriteNameForNation is static, so other
 * screens reuse it to show a track's flag.
 */
using UnityEngine;
using System;

public class NationManager : MonoBehaviour {

    public UISprite _flag;

    public UILabel _outfitNumber;

    private PlayerProfil.eNation _nation;

    public PlayerProfil.eNation Nation
    {
        get
        {
            return _nation;
        }

        set
        {
            _nation = value;
            setDataForNation();
        }
    }

    private int _outfit;

    public int Outfit
    {
        get
        {
            return _outfit;
        }

        set
        {
            _outfit = value;
            // Outfits cycle through 0 to 5: going below 0 gives 5 and going above 5 gives 0, so -1
            // becomes 5 and 6 becomes 0.
            if (_outfit < 0)
            {
                _outfit = 5;
            }
            else if (_outfit > 5)
            {
                _outfit = 0;
            }
            // The label is one-based, so outfit 0 shows as 1 and outfit 5 as 6.
            _outfitNumber.text = (_outfit + 1).ToString();
            RunTimeData.Instance.Profil.Outfit = _outfit;
        }
    }

    // Use this for initialization
	void Start () 
    {
        // Applies the flag for whatever nation is held at load time, before any assignment to
        // Nation, and copies it into the profile.
        setDataForNation();
        ES2.Save<bool>(true, "First");
	}
	
    // Set infos for the current nation
    private void setDataForNation()
    {
        _flag.spriteName = getSpriteNameForNation(_nation);
        RunTimeData.Instance.Profil.Nation = _nation;
    }

    public static String getSpriteNameForNation(PlayerProfil.eNation nation)
    {
        // Each listed nation maps to its own flag sprite, and any nation without a case here gets
        // the US flag sprite.
        switch (nation)
        {
            case PlayerProfil.eNation.AUSTRALIE:
                return "flag_australia";
            case PlayerProfil.eNation.ALLEMAGNE:
                return "flag_germany";
            case PlayerProfil.eNation.AUTRICHE:
                return "flag_austria";
            case PlayerProfil.eNation.CANADA:
                return "flag_canada";
            case PlayerProfil.eNation.CHINE:
                return "flag_china";
            case PlayerProfil.eNation.COREE:
                return "flag_korea";
            case PlayerProfil.eNation.CROATIE:
                return "flag_croatia";
            case PlayerProfil.eNation.ESPAGNE:
                return "flag_spain";
            case PlayerProfil.eNation.FINLANDE:
                return "flag_finland";
            case PlayerProfil.eNation.FRANCE:
                return "flag_france";
            case PlayerProfil.eNation.ITALIE:
                return "flag_italia";
            case PlayerProfil.eNation.NORVEGE:
                return "flag_norway";
            case PlayerProfil.eNation.PAYSBAS:
                return "flag_netherlands";
            case PlayerProfil.eNation.POLOGNE:
                return "flag_polska";
            case PlayerProfil.eNation.RUSSIE:
                return "flag_russia";
            case PlayerProfil.eNation.SLOVENIE:
                return "flag_slovenia";
            case PlayerProfil.eNation.SUEDE:
                return "flag_suede";
            case PlayerProfil.eNation.SUISSE:
                return "flag_switzerland";
            case PlayerProfil.eNation.UK:
                return "flag_uk";
            default:
                return "flag_usa";
        }
    }
}
