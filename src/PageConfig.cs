/*
 * Serializable record that maps a page id to prefabName and cnName.
 */
using ZP.DB;

[System.Serializable]
public class PageConfig
{
    public int id;
    public string prefabName;
    public string cnName;
}
