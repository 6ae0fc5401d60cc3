/*
 * Replaces this placeholder object with an instance of the resource at Builder/ plus its own name,
 * copying its parent, scale, rotation and position, then destroys the placeholder.
 */
using UnityEngine;

public class BuildPrefab : MonoBehaviour
{
    void Awake ()
    {
        Build();
        Destroy(gameObject);
    }

    void Build()
    {
        GameObject obj = Instantiate(Resources.Load("Builder/" + gameObject.name)) as GameObject;

        obj.name = obj.name.Replace("(Clone)", string.Empty);
        obj.transform.parent = transform.parent;
        obj.transform.localScale = transform.localScale;
        obj.transform.rotation = transform.rotation;
        obj.transform.position = transform.position;
    }

    public void LaunchAwake()
    {
        Build();
        // DestroyImmediate removes the object at once, whereas Destroy waits until the end of the
        // frame.
        DestroyImmediate(gameObject);
    }
}
