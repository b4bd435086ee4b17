/*
 * Answers SDK callback queries for this game. The level is the current mission whatever isMax is,
 * the max score is fixed at 10000, user data is a fixed string, tips go to UITipsShow and the
 * other notifications do nothing.
 */
using System.Collections.Generic;
using ZPStudio;
            
public class SDKCallbackImpl : SDKCallback
{

    public int GetGameLevel(bool isMax)
    {
        return TSingleton<TmpRecordMgr>.Instance.CurrentMission;
    }

    public int GetMaxScore()
    {
        return 10000;
    }

    public string GetUserData()
    {
        return "GetUserData";
    }

    public void JumpPage(string data)
    {
    }

    public void OnGotServerData(string data, List<GRewardItem> items)
    {
       
    }

    public void OnMailCountChanged(int count)
    {
        
    }

    public void ShowTips(string tip)
    {
        UITipsShow.self.showAlertTip(tip);
    }

    public void UseUIMode(int modeId)
    {
        
    }
}
