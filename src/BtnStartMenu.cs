/*
 * On Start, finds the GameManager and makes this object's Button load scene index 0 through it
 * when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnStartMenu : MonoBehaviour
{
    private GameManager gameManager;
    private void Start()
    {
        gameManager = FindObjectOfType<GameManager>();

        gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            gameManager.LoadScene(0);
        });
    }
}
