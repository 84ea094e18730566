using UnityEngine;

/// <summary>
/// 声音管理类: plays effects by id unless SavePlayState is 1 (off, as SetingUI's buttons pass it).
/// </summary>
public class SoundManager : BaseManage<SoundManager>
{
    AudioSource effectSource;

    /// <summary>
    /// 0 on, 1 off; kept in PlayerPrefs.
    /// </summary>
    public int SavePlayState
    {
        get
        {
            return PlayerPrefs.GetInt("SavePlayState");
        }
        set
        {
            PlayerPrefs.SetInt("SavePlayState", value);
        }
    }

    public void playEffectById(int id)
    {
        if (SavePlayState == 1)
        {
            return;
        }
        if (effectSource == null)
        {
            effectSource = gameObject.AddComponent<AudioSource>();
        }
        effectSource.PlayOneShot(Resources.Load<AudioClip>("Sound/" + id));
    }
}
