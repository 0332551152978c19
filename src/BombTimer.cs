using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Counts BombFuseTime down to zero, then shows the lose image and returns to the title scene five
/// seconds later.
/// </summary>
public class BombTimer : MonoBehaviour
{
    public Text Timer;
    public float BombFuseTime;
    private float timer;
    public Image EndingImage;
    public Sprite LoseSprite;

    private float gameovertimer;
    // Start is called before the first frame update
    void Start()
    {
        timer = BombFuseTime;
    }

    // Update is called once per frame
    void Update()
    {
        // Stops at zero, so the clock shows 00:00 while the lose image is up.
        timer = Mathf.Max(timer - Time.deltaTime, 0);

        // Worked example: timer 125.7 gives 2 minutes and 125.7 % 60 = 5.7, floored to 5, shown as
        // "02:05".
        int MinuteNumber = Mathf.FloorToInt(timer / 60);
        int SecondNumber = Mathf.FloorToInt(timer % 60);

        Timer.text = MinuteNumber.ToString("00") + ":" + SecondNumber.ToString("00");


        if (timer <= 0)
        {
            Debug.Log("GAMEOVER");
            EndingImage.enabled = true;
            EndingImage.sprite = LoseSprite;
            // Keeps counting every frame while timer stays at zero, so the title scene
            // loads about five seconds after the lose image appears.
            gameovertimer += Time.deltaTime;
            if (gameovertimer >= 5)
            {
                SceneManager.LoadScene("title");
            }
        }
    }
}
