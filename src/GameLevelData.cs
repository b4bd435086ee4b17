/*
 * Plain data record for a level: id, name, boss flag, count, icon and star reward.
 */
using ZP.DB;

public class GameLevelData
{
    public int id;
    public int level;
    public string levelname;
    public bool bosslevel;
    public int levelcounts;
    public string levelicon;
    public int starAllreward;
}
