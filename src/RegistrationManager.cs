/*
 * Runs the registration screen: submit is enabled only while the key field holds exactly four
 * characters, and submitting hands the text to CheckKey. The result is read from the invalidKey
 * and accessGranted fields, which this class only resets. Once accessGranted becomes true, Update
 * saves the game data and loads scene 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class RegistrationManager : MonoBehaviour
{
    private CheckKey checkK;

    [SerializeField] private Button btnRegistrationSubmit;

    [SerializeField] TextMeshProUGUI txtInvalidKey;

    private GameManager gameManager;
    private SavePrefs savePrefs;

    public TMP_InputField keyField;

    public bool accessGranted;
    public bool invalidKey;

    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
        savePrefs = FindObjectOfType<SavePrefs>();
        checkK = FindObjectOfType<CheckKey>();

        btnRegistrationSubmit.interactable = false;

        txtInvalidKey.gameObject.SetActive(false);
        accessGranted = false;
        invalidKey = false;
    }

    private void Update()
    {
        // Checked every frame, so a grant set by another component leads to saving and loading
        // scene 0.
        if(accessGranted)
        {
            savePrefs.SaveToFilePrefsGameData();
            SceneManager.LoadScene(0);
        }
    }

    public void BtnSubmitOnClick()
    {
        checkK.checkKey(keyField.text);

        // Read right after checkKey returns, so the message matches this submit only if checkKey
        // sets the flag before returning.
        if (invalidKey)
        {
            txtInvalidKey.gameObject.SetActive(true);
        }
        else
        {
            txtInvalidKey.gameObject.SetActive(false);
        }
    }

    public void VerifiRegInputs()
    {
        // Only length is checked; any four characters enable submit.
        if(keyField.text.Length == 4)
        {
            btnRegistrationSubmit.interactable = true;
        }
        else
        {
            btnRegistrationSubmit.interactable = false;
        }
    }
}
