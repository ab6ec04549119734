using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
    //----------------------------------------------------------------

    public static SoundManager instance;

    //----------------------------------------------------------------
    //----------------------------------------------------------------
    // BGM & FX

    public AudioSource BGM;
    public AudioSource FX;
    public AudioClip BGM_Forest;
    public AudioClip BGM_Seabed;
    public AudioClip FX_Jump;
    public AudioClip Fx_Jump_Super;
    public AudioClip FX_GameOver;
    public AudioClip FX_Get_Coin;
    public AudioClip FX_Get_Item;
    public AudioClip FX_Click_Button;
    public AudioClip FX_Click_Costume;
    public AudioClip FX_Upgrade_Success;
    public AudioClip FX_Upgrade_Failed;
    public AudioClip FX_Shark_Atk;

    // ↑ Define in Unity ↑
    //----------------------------------------------------------------

    // Start to find Instance
    void Start()
    {
        // The static methods below all go through this field, so calling any of them before this
        // Start has run throws a null reference.
        instance = this;
    }

    // Play BGM at background with Variables
    public static void Play_BGM()
    {
        // Setting index 0 is background music, and a stored 0 means on. Any other value skips the
        // whole method, so an already playing clip keeps playing.
        if (GameManager.Setting[0].Equals(0))
        {
            if (instance.BGM != null && instance.BGM.clip != null)
            {
                // The clip is stopped before it is swapped so that Play below restarts from the
                // beginning with the new clip.
                instance.BGM.Stop();
            }

            // 모드에 따른 배경 선정
            switch (PlayerData.Usr_Para.Gamemode)
            {
                // Forest Mode
                case 0:
                    // A Gamemode other than 0 or 1 leaves the previous clip assigned.
                    instance.BGM.clip = instance.BGM_Forest;
                    break;

                // Seabed Mode
                case 1:
                    instance.BGM.clip = instance.BGM_Seabed;
                    break;
            }

            // 화면에 따른 볼륨 결정
            // Build index 1 is the scene that GameManager also uses to start loading, and there
            // the music plays at double the volume used in every other scene.
            switch (SceneManager.GetActiveScene().buildIndex)
            {
                // MainScene 일때
                case 1:
                    instance.BGM.volume = 0.6f;
                    break;

                // 그 외
                default:
                    instance.BGM.volume = 0.3f;
                    break;
            }

            // 재생
            instance.BGM.Play();
        }
    }

    // 정지
    public static void Stop_BGM()
    {
        instance.BGM.Stop();
    }

    // FX short sound
    public static void Play_FX(AudioClip _FX)
    {
        // Setting index 1 is sound effects, and 0 means on.
        if (GameManager.Setting[1].Equals(0))
        {
            if (instance.FX != null && instance.FX.clip != null)
            {
                // PlayOneShot does not use FX.clip, so this Stop only runs when a clip has been
                // assigned to the source itself.
                instance.FX.Stop();
            }
            instance.FX.PlayOneShot(_FX, 1.0f);
        }
    }

    // 정지
    public static void Stop_FX()
    {
        instance.FX.Stop();
    }

    // Vibration
    public static void Play_Vibr()
    {
        // Setting index 2 is vibration, and 0 means on.
        if (GameManager.Setting[2].Equals(0))
        {
            Handheld.Vibrate();
        }
    }
}
