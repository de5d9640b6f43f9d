/*
 * Keeps one persistent audio object with a looping background-music source and a one-shot effect
 * source. Both on/off switches are stored in PlayerPrefs and default to on.
 */
using UnityEngine;

//声音管理，Loading场景创建，切换场景不销毁

public class SoundMgr : MonoBehaviour
{
    public static SoundMgr ins;

    //本地保存开关
    private static string musicUrl = "braleTec_SynthesisBall_Music";
    private static string soundUrl = "braleTec_SynthesisBall_Sound";

    AudioSource musicSource;    //背景音乐
    AudioSource soundSource;    //音效

    void Awake()
    {
        //返回Loading场景时已有一个
        if (ins != null)
        {
            // A later copy destroys itself before making any sources, so the first instance stays
            // the one in use.
            Destroy(gameObject);
            return;
        }
        ins = this;
        DontDestroyOnLoad(gameObject);

        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.clip = Resources.Load<AudioClip>("Sound/bgm");
        musicSource.loop = true;
        soundSource = gameObject.AddComponent<AudioSource>();
    }

    void Start()
    {
        if (isOpenMusic)
        {
            musicSource.Play();
        }
    }

    //音乐开关
    public bool isOpenMusic
    {
        get { return PlayerPrefs.GetInt(musicUrl, 1) == 1; }
        set
        {
            PlayerPrefs.SetInt(musicUrl, value ? 1 : 0);
            // Setting the switch also starts or stops the music at once, so Awake must already
            // have created musicSource on this instance.
            if (value)
            {
                musicSource.Play();
            }
            else
            {
                musicSource.Stop();
            }
        }
    }

    //音效开关
    public bool IsOpenSound
    {
        get { return PlayerPrefs.GetInt(soundUrl, 1) == 1; }
        set { PlayerPrefs.SetInt(soundUrl, value ? 1 : 0); }
    }

    //播放音效
    public void PlaySound(string name)
    {
        if (!IsOpenSound)
        {
            return;
        }
        // Each call loads the clip from Resources under Sound/ by name.
        soundSource.PlayOneShot(Resources.Load<AudioClip>("Sound/" + name));
    }
}
