// Stand-in for the loft mesher plug-in: the loft and its scatter layer keep what they are given.
using UnityEngine;

public class MegaShapeLoft : MonoBehaviour
{
    public bool rebuild;
}

public class MegaLoftLayerScatter : MonoBehaviour
{
    public MegaShapeLoft surfaceLoft;
    public int surfaceLayer;
}
