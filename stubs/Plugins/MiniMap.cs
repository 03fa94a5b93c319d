// Stand-in for the minimap plug-in: it only holds the target that the minimap points at.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public static Transform MyTarget;
}
