/*
 * Provides a menu method that quits the running application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuCanvas : MonoBehaviour
{
    
    public void ExitApplication()
    {
        // Quit is ignored when running inside the Unity editor.
        Application.Quit();
    }
}
