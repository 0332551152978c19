/*
 * Exits the application when Quit is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class QuitGame : MonoBehaviour
{
    public void Quit()
    {
        Application.Quit();
    }
}
