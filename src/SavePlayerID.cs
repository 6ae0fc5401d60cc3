/*
 * Tags a result row with the ID of the racer shown on it.
 */
using UnityEngine;

public class SavePlayerID : MonoBehaviour {

	public int PlayerID { get; set; }
}
