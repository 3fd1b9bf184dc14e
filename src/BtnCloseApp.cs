/*
 * Button handler that quits the running application through Application.Quit.
 */
using UnityEngine;

public class BtnCloseApp : MonoBehaviour
{
    public void CloseApp()
    {
        Application.Quit();
    }
}
