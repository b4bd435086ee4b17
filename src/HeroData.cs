/*
 * Plain data record for a hero: prefabs, description, payment type and id, and head image.
 */
using ZP.DB;
using UnityEngine;

public class HeroData
{
    public int heroId;
    public string prefab;
    public string uiPrefab;
    public string desc;
    public int payType;
    public int payID;
    public string headImage;
}
