/*
 * Groups objects under one parent. AddObject reparents objects beneath it, and Hide, Show, Freeze
 * and UnFreeze only set private flags. CleanUp destroys the group object, and with it all its
 * children, immediately.
 */
using UnityEngine;

// Class for group objects

public class qb_Group : MonoBehaviour
{
    public string groupName;
    bool visible;
    bool frozen;

    public void AddObject(GameObject newObject)
    {
        newObject.transform.parent = transform; // add object under this group object
    }

    public void Hide()
    {
        visible = false;
    }

    public void Show()
    {
        visible = true;
    }

    public void Freeze()
    {
        frozen = true;
    }

    public void UnFreeze()
    {
        frozen = false;
    }

    public void CleanUp()
    {
        DestroyImmediate(gameObject);
    }
}
