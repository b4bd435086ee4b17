/*
 * Loads item definitions from the items_quatanex XML asset into a dictionary keyed by item id, and
 * answers lookups by id or by tag plus mapId. Init must run first, because unknown ids log an
 * error and yield null or 0. LTItem reads and changes stored counts according to its tag.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security;
using ZPStudio;

public class ItemManager : TSingleton<ItemManager>
{

	private Dictionary<int, LTItem> quatanexItemDict = new Dictionary<int, LTItem>();

	public static string TAG_Currency = "Currency";
	public static string TAG_Role = "role";
	public static string TAG_Pet = "pet";
	public static string TAG_Action = "action";
	public static string TAG_Ride = "ride";
	public static string TAG_Gift = "gift";
	public static string TAG_Weapon = "weapon";

	/// <summary>
	/// Unknown child tags are ignored. int.Parse throws on a non-numeric itemId or mapId, and Add
	/// throws on a repeated id. An item without an itemId child is stored under 0.
	/// </summary>
	public void Init(){
		TextAsset ta = Resources.Load("items_quatanex", typeof(TextAsset)) as TextAsset;
		Mono.Xml.SecurityParser sp = new Mono.Xml.SecurityParser ();
		sp.LoadXml (ta.text);
		SecurityElement mainElement = sp.ToXml ();

		foreach (SecurityElement item in mainElement.Children) {
			if(item.Tag == "Item"){
				LTItem ltitem = new LTItem();
				foreach(SecurityElement param in item.Children){
					switch(param.Tag){
					case "itemId":
						ltitem.itemId = int.Parse(param.Text);
						break;
					case "name":
						ltitem.name = param.Text;
						break;
					case "desc":
						ltitem.desc = param.Text;
						break;
					case "spriteName":
						ltitem.spriteName = param.Text;
						break;
					case "mapId":
						ltitem.mapId = int.Parse(param.Text);
						break;
					case "tag":
						ltitem.tag = param.Text;
						break;
					}
				}
				quatanexItemDict.Add(ltitem.itemId, ltitem);
			}
		}
	}

	public LTItem GetItem(int itemId){
		if (!quatanexItemDict.ContainsKey (itemId)) {
			Debug.LogError("config doesn't has itemId = "+itemId);
			return null;
		}
		return quatanexItemDict [itemId];
	}

	public int GetItemCount(int itemId){
		LTItem it = GetItem (itemId);
		return it != null ? it.GetCount () : 0;
	}

	public int GetItemLevel(int itemId){
		LTItem it = GetItem (itemId);
		return it != null ? it.GetLevel () : 0;
	}

	/// <summary>
	/// Linear scan that returns the first item whose tag and mapId both match, or null when none
	/// does.
	/// </summary>
	public LTItem GetItemByTag(string tag, int mapId){
		foreach (var item in quatanexItemDict.Values) {
			if(item.tag == tag && item.mapId == mapId){
				return item;
			}
		}
		return null;
	}

	public UICurrencyType RoleId2ItemId(int roleId){
		LTItem it = GetItemByTag (TAG_Role, roleId);
		// With no matching role item, the result is 0 cast to UICurrencyType.
		return (UICurrencyType)( it != null ? it.itemId : 0 );
	}

	public UICurrencyType PetId2ItemId(int petId){
		LTItem it = GetItemByTag (TAG_Pet, petId);
		return (UICurrencyType)( it != null ? it.itemId : 0 );
	}

	/// <summary>
	/// Checks ids 1 through 72 and joins each positive count as an id_count pair: counts of 5 for
	/// id 3 and 2 for id 7 give "3_5,7_2". The trailing comma is trimmed, and no owned items gives
	/// an empty string.
	/// </summary>
	public string GetHaveItems(){
		string str = string.Empty;
		for(int i=1; i<73;i++){
			int cnt = GetItemCount(i);
			if(cnt > 0){
				str = str + i.ToString() + "_" + cnt.ToString() + ",";
			}
		}
		if(str != string.Empty){
			str = str.Substring(0, str.Length-1);
		}
		return str;
	}

	/// <summary>
	/// Returns the highest level from 1 to LevelSize that is open or needs no more unlockStar than
	/// the total stars, and never less than 1. With three levels needing 0, 5 and 12 stars, 10
	/// stars and none open, it returns 2.
	/// </summary>
	public static int GetMaxUnLockLevel(){
		int lv = 1;
		for(int i=0;i<ConfigManager.Instance.LevelSize;i++){
			int _lv = i+1;
			if(GameRecordUtil.IsMissionOpen(_lv) || GameRecordUtil.GetTotalMissionStar() >= ConfigManager.Instance.GetLevelConfig(_lv).unlockStar){
				lv = Mathf.Max(_lv, lv);
			}
		}
		return lv;
	}
	  
}

public class LTItem{
	public int itemId;
	public string name;
	public string desc;
	public string spriteName;
	public int mapId;
	public string tag;
	
	public int GetCount(){
		if(ItemManager.TAG_Currency == tag){
			return GameRecordUtil.GetCurrency((UICurrencyType)itemId);
		}else if(ItemManager.TAG_Role == tag){
			return GameRecordUtil.GetRoleLevel(mapId);
		}else {
			return 0;
		}
	}

	public int GetLevel(){
		if(ItemManager.TAG_Role == tag){
			return GameRecordUtil.GetRoleLevel(mapId);
		}else {
			return 0;
		}
	}

	/// <summary>
	/// Currency adds any count, including negative ones. Role and weapon need a positive count, and
	/// weapon sets NutCount to count instead of adding to it. Gift takes no action.
	/// </summary>
	public void AddCount(int count){
		if(ItemManager.TAG_Currency == tag){
			GameRecordUtil.AddCurrency((UICurrencyType)itemId, count);
		}else if(ItemManager.TAG_Role == tag && count > 0){
			GameRecordUtil.AddRoleLevel(mapId, count);
		}else if(ItemManager.TAG_Gift == tag && count > 0){

		}else if(ItemManager.TAG_Weapon == tag && count > 0){
			TmpRecordMgr.Instance.playerStat.NutCount = count;
		}
	}

}

public class LotteryAward{
	public int itemId;
	public int count;
	public float rate;

	public LotteryAward(int _id, int _cnt, float _rat){
		itemId = _id;
		count = _cnt;
		rate = _rat;
	}
}
