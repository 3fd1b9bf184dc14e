/*
 * Serializable record of a key and a machine id that SavePrefs writes to disk.
 */
using UnityEngine;

[System.Serializable]
public struct PrefsGameData
{
    public string key;
    public string idMachine;
}
