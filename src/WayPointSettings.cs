/*
 * Data-only component: two objects, a box collider and a radius.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WayPointSettings : MonoBehaviour
{
	public GameObject _go1;
	public GameObject _go2;
	public BoxCollider _box;
	public float _radius;


}
