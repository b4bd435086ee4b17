/*
 * Serializable boss dialogue record for a mission, where bossDialogue and playerDialogue split
 * their stored strings on underscores each time they are read.
 */
using System;
using ZP.DB;

/// <summary>
/// 专门对于BossTalk这个数据类型的实现
/// </summary>
[Serializable]
public class BossTalk
{
    public int missionId;
    public string bossImage;
    public string bossString;
    public string playerString;
    public string firstTalk;

    public string[] bossDialogue
    {
        get
        {
            // For example, "a_b" gives the two lines "a" and "b", while an empty string gives null
            // rather than an empty array.
            if (bossString != string.Empty)
            {
                return bossString.Split('_');
            }
            return null;
        }
    }

    public string[] playerDialogue
    {
        get
        {
            if (playerString != string.Empty)
            {
                return playerString.Split('_');
            }
            return null;
        }
    }
}
