/*
 * Toggles a pause panel with Escape. Pausing shows the panel, sets Time.timeScale to 0, and frees
 * and shows the cursor; unpausing reverses all three. Start wires the panel's buttons to resume,
 * load the title scene, quit, or reload the active scene by build index.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    public GameObject PausePanel;

    //buttons
    public Button CancelPause;
    public Button MenuReturn;
    public Button QuitButton;
    public Button RestartButton;

    bool PauseOpen;
    public AudioSource bombTick;


    // Start is called before the first frame update
    void Start()
    {
        PauseOpen = false;
        // Time.timeScale is static and survives scene loads, so restarting or returning to the
        // menu from the pause panel would otherwise keep the game frozen.
        Time.timeScale = 1;
        PausePanel.SetActive(false);
        CancelPause.onClick.AddListener(PauseUnclicked);
        MenuReturn.onClick.AddListener(ReturnToMenu);
        QuitButton.onClick.AddListener(QuitGame);
        RestartButton.onClick.AddListener(RestartGame);
        Cursor.visible = false;

    }

    void PauseClicked()
    {
        PauseOpen = true;
        PausePanel.SetActive(true);
        Time.timeScale = 0;
        // The cursor is unlocked so the panel buttons can be clicked; unpausing locks and hides it
        // again.
        Cursor.lockState = CursorLockMode.None;
    }


    void PauseUnclicked()
    {
        PauseOpen = false;
        PausePanel.SetActive(false);
        Time.timeScale = 1;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    void ReturnToMenu()
    {
        SceneManager.LoadScene("title");
    }

    void QuitGame()
    {
        Application.Quit();
    }

    void RestartGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    // Update is called once per frame
    void Update()
    {
        // The else branch ensures one Escape press toggles only once per frame, because
        // PauseClicked sets PauseOpen before the second check could see it.
        if (!PauseOpen)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                PauseClicked();
                Cursor.visible = true;
            }
        }
        else if(PauseOpen)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                PauseUnclicked();
                Cursor.visible = false;

            }
        }
    }
}
