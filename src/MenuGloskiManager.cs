/*
 * Menu handler that loads a scene by build index through the shared GameManager, so the click
 * sound plays as the scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuGloskiManager : MonoBehaviour
{
    private GameManager gameManager;

    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
    }

    public void LoadSelectedScene(int sceneBuildIndex)
    {
        gameManager.LoadScene(sceneBuildIndex);
    }
}
