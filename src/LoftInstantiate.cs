/*
 * Instantiates _prefab at the origin under this object's parent, points its MegaLoftLayerScatter
 * at layer 0 of _loft and flags the loft for a rebuild.
 */
using UnityEngine;

public class LoftInstantiate : MonoBehaviour
{
    public GameObject _prefab;
    public MegaShapeLoft _loft;
    MegaLoftLayerScatter _obj;

    void Awake()
    {
        _obj = ((GameObject)Instantiate(_prefab, Vector3.zero, Quaternion.Euler(Vector3.zero))).GetComponent<MegaLoftLayerScatter>();
        _obj.transform.parent = transform.parent;
        _obj.surfaceLoft = _loft;
		_obj.surfaceLayer = 0;
        _obj.transform.GetComponent<MegaShapeLoft>().rebuild = true;
        // After two seconds, destroyAll disables the loft and scatter components and destroys this
        // object.
        Invoke("destroyAll", 2);
    }

    void destroyAll()
    {
        _obj.transform.GetComponent<MegaShapeLoft>().enabled = false;
        _obj.enabled = false;
        Destroy(gameObject);
    }
}
