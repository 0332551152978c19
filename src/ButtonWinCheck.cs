using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Polls the code each frame; once it matches, it shows the win image, blanks the clock and loads
/// the title scene after five seconds.
/// </summary>
public class ButtonWinCheck : MonoBehaviour
{
    private BombCodeInput BombInputManager;
    public Image EndingImage;
    public Sprite WinSprite;
    private BombTimer Bombtime;
    private float gameovertimer;
    // Start is called before the first frame update
    void Start()
    {
        BombInputManager = FindObjectOfType<BombCodeInput>();
        Bombtime = FindObjectOfType<BombTimer>();
        EndingImage.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log(BombInputManager.checkStatus());
        if (BombInputManager.checkStatus())
        {
            Debug.Log("WIN");
            EndingImage.enabled = true;
            EndingImage.sprite = WinSprite;
            // BombTimer is stopped, so it neither writes over "--:--" nor shows a loss inside
            // these five seconds.
            Bombtime.Timer.text = "--:--";
            Bombtime.enabled = false;
            gameovertimer += Time.deltaTime;
            if (gameovertimer >= 5)
            {
                SceneManager.LoadScene("title");
            }
        }
    }
}
