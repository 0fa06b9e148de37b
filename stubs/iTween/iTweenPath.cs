// Stand-in for iTween's iTweenPath component: a list of path nodes set by the scene.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour {
    public List<Vector3> nodes = new List<Vector3>();

    public int nodeCount { get { return nodes.Count; } }
}
