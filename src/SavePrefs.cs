/*
 * Writes PrefsGameData to a binary file under Application.persistentDataPath, and deletes that
 * file again. Start must run first, because it finds the GameManager and AESEncryption instances
 * and copies the directory and save names the path is built from.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SavePrefs : MonoBehaviour
{
    private GameManager gameManager;
    private AESEncryption aesEncryption;
    private string saveName;
    private string directoryName;
    public PrefsGameData prefsGameData;

    private void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
        aesEncryption = FindObjectOfType<AESEncryption>();
        directoryName = gameManager.directoryName;
        saveName = gameManager.saveName;
    }

    public void SaveToFilePrefsGameData()
    {
        try
        {
            prefsGameData.idMachine = aesEncryption.AES_Encryption(SystemInfo.deviceUniqueIdentifier);
        }
        catch
        {
            // If encryption fails, scene 4 is requested, yet the method goes on to write the file
            // with idMachine left at its previous value.
            SceneManager.LoadScene(4);
        }


        if (!Directory.Exists(Application.persistentDataPath + "/" + directoryName))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/" + directoryName);
        }

        BinaryFormatter formatter = new BinaryFormatter();
        string path = Application.persistentDataPath + "/" + directoryName + "/" + saveName + ".bin";
        // File.Create overwrites an existing save of the same name.
        FileStream stream = File.Create(path);

        formatter.Serialize(stream, prefsGameData);
        stream.Close();
    }

    public void DeleteToFilePrefsGameData()
    {
        // The file is deleted first because Directory.Delete without the recursive flag throws on
        // a non-empty directory.
        File.Delete(Application.persistentDataPath + "/" + directoryName + "/" + saveName + ".bin");
        Directory.Delete(Application.persistentDataPath + "/" + directoryName);
        SceneManager.LoadScene(0);
    }

}
