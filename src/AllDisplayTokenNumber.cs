/*
 * Mirrors RunTimeData's token count into this object's UILabel, rewritten every frame so a
 * purchase shows at once.
 */
using UnityEngine;

public class AllDisplayTokenNumber : MonoBehaviour {
    private UILabel _tokenLabel;

    // Use this for initialization
    void Start () {
        _tokenLabel = transform.GetComponent<UILabel>();
        _tokenLabel.text = RunTimeData.Instance.Token.ToString();
    }
	
    void Update()
    {
        _tokenLabel.text = RunTimeData.Instance.Token.ToString();
    }
}
