/*
 * Steps the manager's outfit forward on each click, or backward when _back is set. The back
 * instance also seeds the manager from the saved profile outfit at start, and the Outfit setter
 * handles wrap-around and saving.
 */
using UnityEngine;

public class NationChangeOutfit : MonoBehaviour {

    public NationManager _nmanager;
    public bool _back;

    // Use this for initialization
    void Start () 
    {
        if (_back)
        {
            _nmanager.Outfit = RunTimeData.Instance.Profil.Outfit;
        }
    }
    
    private void OnClick()
    {
        if (_back)
        {
            --_nmanager.Outfit;
        }
        else
        {
            ++_nmanager.Outfit;
        }
    }
}
