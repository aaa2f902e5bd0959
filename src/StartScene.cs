/*
 * Title screen: plays the main music at normal pitch, and menuSceneOn loads the Main scene. On
 * Android the first back press plays the exit animation and sets bExit. A second press while bExit
 * is set quits the app. Otherwise the timer clears bExit after exitTimer seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartScene : MonoBehaviour
{
    public Animator exitAni;

    public bool bExit;

    float timer = 0.0f;
    float exitTimer = 3.0f;
    // Start is called before the first frame update
    void Start()
    {
        SoundManager.Instance.playBGM(SoundManager.Instance.mainBgm);
        SoundManager.Instance.bgmOutput.pitch = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (bExit == false)
                {
                    bExit = true;
                    exitAni.Play("ExitAnimation");
                }
                else
                    Application.Quit();
            }
        }

        if(bExit == true)
        {
            if (timer < exitTimer)
            {
                timer += Time.deltaTime;
            }
            else
            {
                // Resetting the timer lets the next back press start a new full window.
                bExit = false;
                timer = 0.0f;
            }
        }
    }

    public void menuSceneOn()
    {
        SoundManager.Instance.playEFT(SoundManager.Instance.eft_UI_button);
        SceneManager.LoadScene("Main");
    }
}
