/*
 * Static helpers for audio playback gated by saved volume settings, JSON-style key/value log
 * fragments, and a comma-separated summary of held currencies.
 */
using ZP.JYYBF;
using UnityEngine;



public class GameTools
{
    public static string getDataPath()
    {
        return "jar:file://" + Application.dataPath + "!/assets";
    }



    public static void PlayEff(AudioSource _audio, AudioClip _clip)
    {
        if (GameRecordUtil.EffectVolumn > 0)
        {
            _audio.PlayEffect(_clip);
        }
    }

    public static void Play(AudioSource _audio, AudioClip _clip)
    {
        // Does nothing when music volume is zero or below or the clip is null; repeating a call
        // with the playing clip neither swaps nor restarts it.
        if (GameRecordUtil.MusicVolumn <= 0 || null == _clip)  //没有打开音乐
        {
            return;
        }
        if (_audio.clip != _clip)
        {
            _audio.clip = _clip;
        }
        if (!_audio.isPlaying)
        {
            _audio.Play();
        }
    }

    public static string LOGFORMAT(string strKey, object strValue, bool isEnd = false)
    {
        // For example LOGFORMAT("lv", 3) returns "lv":"3", followed by a comma unless isEnd.
        if (isEnd)
            return "\"" + strKey + "\":\"" + strValue.ToString() + "\"";
        else
            return "\"" + strKey + "\":\"" + strValue.ToString() + "\"" + ",";
    }

    public static string getItemList()
    {
        string strValue = string.Empty;
        // Checks ids 1 through 72; HeroXD always adds its id with role 1's level, others only when
        // their count is positive, giving e.g. 3_12,7_1.
        for (int i = 1; i < 73; i++)
        {
            UICurrencyType cyt = (UICurrencyType)i;
            int count = GameRecordUtil.GetCurrency(cyt);
            string temp = string.Empty;
            if (cyt == UICurrencyType.HeroXD)
            {
                temp = i.ToString() + "_" + GameRecordUtil.GetRoleLevel(1);
            }
            else if (count > 0)
                temp = i.ToString() + "_" + count.ToString();

            if (string.Empty != temp)
                strValue += (string.Empty == strValue ? temp : "," + temp);
        }

        return strValue;
    }
}
