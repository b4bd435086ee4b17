/*
 * Shows a video or ad for a placement. Ad requests are dropped unless IsPlayAD is set. In the
 * Windows editor success is reported at once. Elsewhere GMGSDK.ShowAdAndVideo receives the
 * placement as an int, and its result goes to the caller's callbacks, or to a default alert tip
 * when none was given.
 */
using UnityEngine;
using ZPStudio;
using UnityEngine.Events;

public class VideoPlayManager{
    [Header("是否播放插屏广告")]
    public static bool IsPlayAD=false;

    public static void PlayVideo(VideoPosition pos, UnityAction successCallBack = null, UnityAction failCallBack = null, bool isAD = false)
    {
        // Returns without invoking either callback.
        if (isAD && IsPlayAD == false)
        {
            return;
        }
        // Only the Windows editor takes this branch; every other platform, including other
        // editors, goes through the SDK.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            WDebug.WLog("电脑路径");
            if (successCallBack != null)
            {
                successCallBack.Invoke();
            }
            else if (!isAD)
            {
                // Ad requests without a success callback finish silently.
                UITipsShow.self.showAlertTip("Play video successfully.");
            }
        }
        else
        {
            WDebug.WLog("移动端路径");
            GMGSDK.ShowAdAndVideo((int)pos, (bool isSccess, PushType type, AdPlayResultCode Result, int cdTime) =>
            {
                WDebug.WLog("进入SDK播放视频方法");
                if (isSccess)
                {
                    WDebug.WLog("播放", type.ToString() + "成功");
                    if (successCallBack != null)
                    {
                        WDebug.WLog("实现播放成功回调");
                        successCallBack.Invoke();
                    }
                    else if (type == PushType.rewarded_video)
                    {
                        UITipsShow.self.showAlertTip("Play video successfully.");
                    }
                }
                else
                {
                    WDebug.WLog("播放失败原因", Result.ToString());
                    if (failCallBack != null)
                    {
                        failCallBack.Invoke();
                    }
                    else
                    {
                        // Without a fail callback, interstitial failures show no tip, and a
                        // cooling result logs the remaining cdTime instead of the reason.
                        if(type!=PushType.interstitial)
                            UITipsShow.self.showAlertTip("Can't watch the video, please try later.");
                        if (Result == AdPlayResultCode.cooling)
                        {
                            WDebug.WLog("当前广告处于CD中剩余CD时间：" + cdTime);
                        }
                        else
                        {
                            WDebug.WLog("播放失败原因：" + Result.ToString());
                        }
                    }
                }
            });
        }

    }
}
