/*
 * Plain record for a suggestion entry: icon, pay id, name and description.
 */
using ZP.DB;

public class SuggestsConfig
{
    public int id;
    public string icon;
    public int payID;
    public string name;
    public string desc;
}
