/*
 * Asset holding a list of icon sprites. GetIkon indexes the array directly, so any index outside 0
 * to count minus one throws.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Memo", menuName = "Create new task Memo")]
public class Memo : ScriptableObject
{
    [SerializeField] private Sprite[] ikons;

    public Sprite GetIkon(int index) 
    {
        return ikons[index];
    }
    public int GetIkonsCount() 
    {
        return ikons.Length;
    }
}
