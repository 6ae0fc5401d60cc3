using UnityEngine;

public class PlayOnlineCenterOnChild : MonoBehaviour {

    private UICenterOnChild _coc;

    private string _current;

    // Use this for initialization
    void Start () {
        _coc = this.transform.GetComponent<UICenterOnChild>();
        if (ES2.Exists("centered"))
        {
            // A null name, or one no active object has, leaves the centring as it is.
            string saved = ES2.Load<string>("centered");
            GameObject centered = saved != null ? GameObject.Find(saved) : null;
            if (centered != null)
            {
                _coc.CenterOn(centered.transform);
            }
        }
        if (_coc.centeredObject != null)
        {
            _current = _coc.centeredObject.name;
        }
    }

    // Update is called once per frame
    void Update () 
    {
        if (_coc.centeredObject != null)
        {
            if (_current != _coc.centeredObject.name)
            {
                _current = _coc.centeredObject.name;
            }
        }
    }

    /// <summary>
    /// Saves the last centered child name for the next visit. It is null if nothing was ever
    /// centered.
    /// </summary>
    void OnDestroy()
    {
        ES2.Save<string>(_current, "centered");
    }
}
