using System.Collections.Generic;
using UnityEngine;

public class EditorPathScript : MonoBehaviour
{
    // The path's waypoints, in the order the train follows them.
    public List<Transform> path_Objs = new List<Transform>();
}
