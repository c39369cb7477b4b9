/*
 * Holds level state: it counts enemies and ghosts at Start into a total that calcEnemyCount
 * adjusts, toggles pause by freezing the time scale and showing the pause menu, and runs the
 * delayed game-over reload and game-won return to the menu. The end flag, read through
 * _canEndGame, latches once the count falls to zero or below.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public bool paused;
    private float currentTimeScale;
    public GameObject pauseMenu;
    public GameObject GameOverTitle;
    public GameObject ExitDoor;
    CommonFunctions _CommonFunctions = new CommonFunctions();

    private bool canEndGame;
    private int enemiesInGame;

    public string nextScene;
    public GameObject GameWonMenu;

    // Use this for initialization
    void Start ()
    {
        GameObject[] _ghosts = GameObject.FindGameObjectsWithTag("Ghost");
        GameObject[] _enemies = GameObject.FindGameObjectsWithTag("Enemy");

        // Each tagged object adds one; with none, the flag stays false until calcEnemyCount is
        // called.
        foreach (GameObject _ghost in _ghosts)
        {
            calcEnemyCount(1);
        }

        foreach (GameObject _enemy in _enemies)
        {
            calcEnemyCount(1);
        }

    }
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetButtonDown("Pause"))
        {
            pauseGame();
        }

    }

    public void calcEnemyCount(int amount)
    {
        enemiesInGame += amount;

        if(enemiesInGame <= 0)
        {
            canEndGame = true;
        }
    }

    public void pauseGame()
    {
        paused = !paused;

        if(paused == true)
        {
            // The previous scale is saved so unpausing restores it rather than assuming 1.
            currentTimeScale = Time.timeScale;
            Time.timeScale = 0;
        }
        else if (paused == false)
        {
            Time.timeScale = currentTimeScale;
        }

        pauseMenu.SetActive(paused);
        
    }

    public void gameOver()
    {
        GameOverTitle.SetActive(true);
        // The 5 second wait uses scaled time, so it does not advance while paused.
        StartCoroutine(_CommonFunctions._waitForSecondsThenMethod(5, gameObject, "GameManager", "ReloadScene"));
    }

    public void gameWon()
    {
        // Writes the saved Souls count into the first child of the menu's second child, e.g. "You
        // found 4 / 6 souls!".
        GameWonMenu.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "You found " + PlayerPrefs.GetInt("Souls") + " / 6 souls!";
        StartCoroutine(_CommonFunctions._waitForSecondsThenMethod(10, gameObject, "GameManager", "MMenu"));
    }

    public void MMenu()
    {
        SceneManager.LoadScene("Menu");
    }

    public void ReloadScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public bool _canEndGame()
    {
        return canEndGame;
    }
}
