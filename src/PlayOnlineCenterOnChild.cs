using UnityEngine;

public class PlayOnlineCenterOnChild : MonoBehaviour {

    private UICenterOnChild _coc;

    private string _current;

    // Use this for initialization
    void Start () {
        _coc = this.transform.GetComponent<UICenterOnChild>();
        if (ES2.Exists("centered"))
        {
            // The saved name must match an active object, or .transform on the null Find result
            // throws.
            _coc.CenterOn(GameObject.Find(ES2.Load<string>("centered")).transform);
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
