/*
 * Arrow button that steps NationManager's nation back or forward, wrapping at the ends; a back
 * button also copies the profile's nation into the manager at Start.
 */
using UnityEngine;

public class NationChangeButton : MonoBehaviour {

    public NationManager _nmanager;
    public bool _back;

    // Use this for initialization
    void Start () {
        if (_back)
        {
            _nmanager.Nation = RunTimeData.Instance.Profil.Nation;
        }
    }
	
    void OnClick()
    {
        PlayerProfil.eNation tmp;
        if (_back)
        {
            // tmp holds the unchecked step so the wrap test reads it; stepping back below 0, for
            // example to -1, becomes US.
            tmp = (PlayerProfil.eNation)((int)_nmanager.Nation - 1);
            _nmanager.Nation = (PlayerProfil.eNation)((int)_nmanager.Nation - 1);
            if ((int)tmp < 0)
            {
                _nmanager.Nation = PlayerProfil.eNation.US;
            }
        }
        else
        {
            // Stepping past US wraps round to ALLEMAGNE.
            tmp = (PlayerProfil.eNation)((int)_nmanager.Nation + 1);
            _nmanager.Nation = (PlayerProfil.eNation)((int)_nmanager.Nation + 1);
            if ((int)tmp > (int)PlayerProfil.eNation.US)
            {
                _nmanager.Nation = PlayerProfil.eNation.ALLEMAGNE;
            }
        }
    }
}
