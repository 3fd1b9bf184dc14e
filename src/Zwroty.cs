/*
 * Asset describing one board: a text image with its audio clip, plus drag sprites with grey twins
 * read by the same index. GetDragSpriteCount counts only DragImage.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Zwroty", menuName = "Create new task Zwroty")]
public class Zwroty : ScriptableObject
{
    [SerializeField] private Sprite[] DragImage;
    [SerializeField] private Sprite[] DragImageGrey;
    [SerializeField] private AudioClip txtClip;
    [SerializeField] private Sprite imageTxt;
    public Sprite GetTxtImage() 
    {
        return imageTxt;
    }
    public Sprite GetDragSprite(int index)
    {
        return DragImage[index];
    }
    public Sprite GetDragSpriteGrey(int index) 
    {
        return DragImageGrey[index];
    }
    public int GetDragSpriteCount()
    {
        return DragImage.Length;
    }
    public AudioClip GetClip()
    {
        return txtClip;
    }
}
