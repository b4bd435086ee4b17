/*
 * Plays boss-stage and button sounds through two AudioSources on this object, the first looping
 * background and the second for one-shots, and publishes the last awakened instance as self. The
 * boss warning silences the separate MusicManager's source, plays the warning and starts the boss
 * track three seconds later; OnStopBossBG reverses this.
 */
using UnityEngine;
/// <summary>
/// 音乐管理
/// </summary>
public class musicManager : MonoBehaviour
{
	public static musicManager self;
	//角色选择音效
	public AudioClip[] RolesChose;   
	//点击按钮音效  
	public AudioClip Btnclick;
	//进入boss关卡播报
	public AudioClip bossWarning;
	//boss关卡背景音乐
	public AudioClip bossBG;

	private AudioSource BG;
	private AudioSource EFF;


	public void Awake()
	{
		self = this;
		AudioSource[] audios = GetComponents<AudioSource>();     //需要2个AudioSource来控制
		// With fewer than two AudioSources, BG and EFF stay unassigned.
		if (audios.Length >= 2) {
			//BG 不需要手动控制，通常是循环播放  EFF根据需求手动停止或播放
            BG = audios[0]; BG.loop = true;
			EFF = audios[1]; EFF.loop = false;
		}
	}

	/// <summary>
	/// 播放音乐 播放中的音乐设置新音乐就直接切换 如果没有播放就直接播放
	/// </summary>
	/// <param name="_audio"></param>
	/// <param name="_clip"></param>
	private void play(AudioSource _audio, AudioClip _clip)
	{
		if (GameRecordUtil.MusicVolumn <= 0)  //没有打开音乐
		{
			return;
		}
		// A clip already playing on that source is left running rather than restarted.
		if (_clip == _audio.clip && _audio.isPlaying)  // 如果已经播放了不在播放
		{
			return;
		}

		_audio.clip = _clip;
		_audio.Play();
	}

	public void onClickBtn()
	{
		if (GameRecordUtil.MusicVolumn <= 0)  //没有打开音乐
		{
			return;
		}

		EFF.PlayOneShot(Btnclick);
	}

	/// <summary>
	/// 选择角色
	/// </summary>
	public void onChoseRole()
	{
		if (GameRecordUtil.MusicVolumn <= 0)  //没有打开音乐
		{
			return;
		}
	}

	/// <summary>
	/// boss关卡提示
	/// </summary>
	public void OnBossWarnig()
	{
        if (MusicManager.self)
            MusicManager.self.GetComponent<AudioSource>().Stop();
        if (GameRecordUtil.MusicVolumn > 0)
            EFF.PlayOneShot(bossWarning);
        // Scheduled even when volume is off; play itself then skips the track.
        Invoke("OnPlayBossBG", 3f);
    }

    public void onPlayBG_RoleSelect()
    {
        if (MusicManager.self)
            MusicManager.self.GetComponent<AudioSource>().Stop();
    }

    public void OnPlayBossBG()
    {
        play(BG, bossBG);
    }

    public void OnStopBossBG()
    {
        if (BG.GetComponent<AudioSource>() != null)
            BG.GetComponent<AudioSource>().Stop();
        if (MusicManager.self)
            MusicManager.self.GetComponent<AudioSource>().Play();
    }



    public static void stopBG()
    {
        // Returns without effect until an instance has awakened.
        if (!self)
        {
            return;
        }
        self.BG.Stop();
    }
}
