/*
 * Marks a drop target with a name that Draggable compares against "1" and "2".
 */
using UnityEngine;

public class DraggableSpot : MonoBehaviour
{
    [SerializeField] string objName;

    public string GetName()
    {
        return objName;
    }

}
