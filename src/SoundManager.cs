/*
 * Keeps one persistent audio object for the music and effect clips and their on/off volumes. Awake
 * keeps the first instance as the singleton, marks it to survive scene loads and applies the saved
 * volumes. Any later copy destroys itself. Awake also makes sure an object named mapData exists,
 * instantiating the assigned prefab when none is found.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public GameObject mapData;

    //싱글톤 사용
    static SoundManager instance;
    public static SoundManager Instance
    {
        get
        {
            // Only logs; callers dereference the result directly, so a SoundManager must have run
            // Awake before them.
            if (instance == null)
            {
                Debug.Log("instance is null");
            }

            return instance;
        }
    }

    void Awake()
    {
        GameObject objInScene = GameObject.Find("mapData");
        if (objInScene == null)
        {
            this.mapData = Instantiate(mapData);
            // Renaming drops the "(Clone)" suffix so GameObject.Find("mapData") finds this object
            // on later scene loads.
            this.mapData.name = "mapData";
        }

        if (instance == null)
        {
            instance = this;
            bgmVolumeSetting();
            eftVolumeSetting();
            DontDestroyOnLoad(this.gameObject);
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }
    }

    public AudioSource bgmOutput;
    public AudioSource eftOutput;

    public AudioClip mainBgm;
    public AudioClip gameBgm;

    public AudioClip eft_throwFrog;
    public AudioClip eft_buttonClick;
    public AudioClip eft_breakWall;
    public AudioClip eft_throwItem;
    public AudioClip eft_talking;
    public AudioClip eft_bookOpen;
    public AudioClip eft_jumpBrook;
    public AudioClip eft_tankMove;
    public AudioClip eft_change;
    public AudioClip eft_fireGun ;
    public AudioClip eft_jumpFrog;
    public AudioClip eft_getGhost;
    public AudioClip eft_ghostEnd;
    public AudioClip eft_clearGame;
    public AudioClip eft_getItem;
    public AudioClip eft_touchStiller;
    public AudioClip eft_flowerBurn;
    public AudioClip eft_dogSound;

    public AudioClip eft_UI_clear;
    public AudioClip eft_UI_fail;
    public AudioClip eft_UI_button;

    public float eftVolume;
    public float bgmVolume;

    public void playBGM(AudioClip source)
    {
        bgmOutput.clip = source;
        bgmOutput.Play();
    }

    public void playEFT(AudioClip source)
    {
        // PlayOneShot lets effects overlap on the single source without replacing its assigned
        // clip.
        eftOutput.PlayOneShot(source);
    }

    public void bgmVolumeSetting()
    {
        // A missing key is saved as 1, so sound starts on; the stored 0 or 1 is used directly as
        // the volume.
        if(PlayerPrefs.HasKey("BgmVolume") == false)
        {
            PlayerPrefs.SetInt("BgmVolume", 1);
            bgmVolume = PlayerPrefs.GetInt("BgmVolume");

            bgmOutput.volume = bgmVolume;
        }
        else
        {
            bgmVolume = PlayerPrefs.GetInt("BgmVolume");

            bgmOutput.volume = bgmVolume;
        }
    }

    public void eftVolumeSetting()
    {
        // Same rule as bgmVolumeSetting, applied to the effects source.
        if (PlayerPrefs.HasKey("EftVolume") == false)
        {
            PlayerPrefs.SetInt("EftVolume", 1);
            eftVolume = PlayerPrefs.GetInt("EftVolume");

            eftOutput.volume = eftVolume;
        }
        else
        {
            eftVolume = PlayerPrefs.GetInt("EftVolume");

            eftOutput.volume = eftVolume;
        }
    }
}
