/*
 * Checks at start-up that a saved license file exists under the persistent data path and that its
 * machine identifier, after AES decryption, equals this device's identifier. A missing folder or
 * file sends the player to scene 4; a different identifier deletes the file and folder, then also
 * loads scene 4. When the file is present the start button is made interactable. A separate button
 * toggles a deactivation panel against the start button.
 */
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.SceneManagement;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StartManager : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI txtSystemInfo;
    [SerializeField] private TextMeshProUGUI txtSystemTime;
    [SerializeField] private GameObject panelDeactiveApp;
    [SerializeField] private Button btnAppStart;

    private GameManager gameManager;
    private AESEncryption aesEncryption;

    public PrefsGameData prefsGameData;

    private string directoryName;
    private string saveName;

    private string machineId;
    private bool accessGranted;
    private bool panelDeactiveAppVisible;

    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
        aesEncryption = FindObjectOfType<AESEncryption>();

        directoryName = gameManager.directoryName;
        saveName = gameManager.saveName;

        btnAppStart.interactable = false;

        CheckLicense();

        panelDeactiveAppVisible = false;
        CheckDirectoryExists();
        CheckFileExists();
    }

    public void LoadSelectedScene(int sceneBuildIndex)
    {
        gameManager.LoadScene(sceneBuildIndex);
    }

    /// <summary>
    /// Flips the panel and start button against each other and returns the new panel visibility for
    /// BtnDeactiveClick to store; from hidden (false) it shows the panel, hides the button and
    /// returns true.
    /// </summary>
    private bool SetOptionsPanelDeactiveApp()
    {
        if (panelDeactiveAppVisible)
        {
            btnAppStart.gameObject.SetActive(true);
            panelDeactiveApp.gameObject.SetActive(false);
            return false;
        }
        else
        {
            panelDeactiveApp.gameObject.SetActive(true);
            btnAppStart.gameObject.SetActive(false);
            return true;
        }
    }

    public void BtnDeactiveClick()
    {
        panelDeactiveAppVisible = SetOptionsPanelDeactiveApp();
    }

    public bool CheckDirectoryExists()
    {
        // Paths are persistentDataPath/directoryName/saveName.bin, with both names read from
        // GameManager, where they default to "prefs".
        if (Directory.Exists(Application.persistentDataPath + "/" + directoryName))
        {
            return true;
        }

        return false;
    }
    public bool CheckFileExists()
    {
        if(File.Exists(Application.persistentDataPath + "/" + directoryName + "/" + saveName + ".bin"))
        {
            return true;
        }

        return false;
    }

    public void CheckLicense()
    {
        if(!CheckDirectoryExists() || !CheckFileExists())
        {
            SceneManager.LoadScene(4);
        }
        else
        {
            LoadFromFile();

            // Ties the file to this device, so a file carried over from another machine is
            // removed.
            if (machineId != SystemInfo.deviceUniqueIdentifier)
            {
                DeleteToFilePrefsGameData();
            }

            btnAppStart.interactable = true;
        }

    }

    public void LoadFromFile()
    {
        // Deserialises the whole PrefsGameData object; only idMachine is used here.
        BinaryFormatter bf = new BinaryFormatter();

        using (FileStream fs = File.Open(Application.persistentDataPath + "/" + directoryName + "/" + saveName + ".bin", FileMode.Open))
        {
            PrefsGameData data = (PrefsGameData)bf.Deserialize(fs);

            try
            {
                machineId = aesEncryption.AES_Decryption(data.idMachine);
            }
            catch
            {
                // A failed decryption leaves machineId null, so CheckLicense then sees a mismatch
                // and deletes the file as well.
                SceneManager.LoadScene(4);
            }
        }
    }

    /// <summary>
    /// Deletes the file before its folder, since Directory.Delete without recursion throws on a
    /// folder that still holds files, then loads scene 4.
    /// </summary>
    public void DeleteToFilePrefsGameData()
    {
        File.Delete(Application.persistentDataPath + "/" + directoryName + "/" + saveName + ".bin");
        Directory.Delete(Application.persistentDataPath + "/" + directoryName);
        SceneManager.LoadScene(4);
    }
}
