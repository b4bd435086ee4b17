/*
 * Hero stats for one level: life and bullet size.
 */
using ZP.DB;

public class HeroLevelConfig
{
    public int level;
    public int life;
    public int bulletSize;
}
