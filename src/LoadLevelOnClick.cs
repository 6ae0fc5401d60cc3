using UnityEngine;

/// <summary>
/// Very simple script that will load the specified level when OnClick() event gets sent.
/// </summary>

[AddComponentMenu("NGUI/Examples/Load Level On Click")]
public class LoadLevelOnClick : MonoBehaviour
{
	public string levelName;
	/// <summary>
	/// A null or empty level name makes the click do nothing.
	/// </summary>
	void OnClick () { if (!string.IsNullOrEmpty(levelName)) Application.LoadLevel(levelName); }
}
