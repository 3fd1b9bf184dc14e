/*
 * Keeps one instance alive across scene loads, holds the save names and board background sprite,
 * and forwards sound and scene requests to the SoundManager found at start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public string saveName = "prefs";
    public string directoryName = "prefs";

    [SerializeField] Sprite imgPlanszaNr;
    public Sprite imgPlanszaTlo;

    private SoundManager soundManager;

    private void Awake()
    {
        // A second copy from a reloaded scene destroys itself, leaving the first instance in
        // place.
        if (FindObjectsOfType<GameManager>().Length > 1)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);

    }

    void Start()
    {
        soundManager = FindObjectOfType<SoundManager>();
    }

    public void LoadScene(int sceneBuildIndex)
    {
        soundManager.PlaySound(0);
        SceneManager.LoadScene(sceneBuildIndex);
    }

    public void PlaySound(int soundIndex)
    {
        soundManager.PlaySound(soundIndex);
    }

    public void PlaySelectedClip(AudioClip clip)
    {
        soundManager.PlaySelectedClip(clip);
    }
}
