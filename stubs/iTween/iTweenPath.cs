/*
 * Small working replacement for the iTween plugin's path component: a named list of node
 * positions that GetPath finds while the component is enabled, and SetPath moves one node to a
 * transform's position.
 */
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    void OnEnable() => paths[pathName] = this;

    void OnDisable()
    {
        if (paths.TryGetValue(pathName, out iTweenPath path) && path == this) paths.Remove(pathName);
    }

    public static Vector3[] GetPath(string requestedName)
        => paths.TryGetValue(requestedName, out iTweenPath path) ? path.nodes.ToArray() : null;

    public void SetPath(int index, Transform transform) => nodes[index] = transform.position;
}
