/*
 * Menu button handler that returns to scene 0 through the shared GameManager, which also plays the
 * click sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    private GameManager gameManager;

    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
    }

    public void LoadStartScene()
    {
        gameManager.LoadScene(0);
    }

}
