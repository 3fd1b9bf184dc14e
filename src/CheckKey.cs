/*
 * Compares a submitted key with a fixed value and records the outcome on the RegistrationManager
 * found at Start. A mismatch sets invalidKey but leaves accessGranted unchanged.
 */
using System.Security.Cryptography;
using TMPro;
using UnityEngine;

public class CheckKey : MonoBehaviour
{
    private RegistrationManager registrationManager;
    private void Start()
    {
        registrationManager = FindObjectOfType<RegistrationManager>();
    }
    public void checkKey(string key) 
    {
        if(key == "1234") 
        {
            registrationManager.accessGranted = true;
            registrationManager.invalidKey = false;

        }
        else 
        {
            registrationManager.invalidKey = true;
        }
    }
}
