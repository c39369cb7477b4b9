/*
 * UI button handlers for loading scenes, toggling pause through the GameManager and quitting;
 * loading "Menu" or quitting resets the saved Souls count to 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonManager : MonoBehaviour
{
	// Use this for initialization
	void Awake () {
		
	}
	public void GoToScene(string Scene){
        if(Scene == "Menu")
        {
            PlayerPrefs.SetInt("Souls", 0);
        }

		SceneManager.LoadScene(Scene);
	}
    public void PauseGame()
    {
        // Finds the object named GameManager on each press.
        GameObject.Find("GameManager").GetComponent<GameManager>().pauseGame();
    }

    public void ChangeScene(string scene)
    {
        if (scene == "Menu")
        {
            PlayerPrefs.SetInt("Souls", 0);
        }

        SceneManager.LoadScene(scene);

    }

    public void ExitGame()
    {
        PlayerPrefs.SetInt("Souls", 0);
        Application.Quit();
    }
}
