/*
 * Pools the HUD effect objects, keeping one list per CreatPrefabType value. InitContainer fills a
 * list ahead of time. Each get method returns the first inactive object in its list, or adds a new
 * child of the prefab to the list when every object is busy, so an object counts as free once its
 * user deactivates it. ResetAll calls Reset on the CoinEffect of each pooled object.
 */
using UnityEngine;
using System.Collections.Generic;

public enum CreatPrefabType
{
    金币=1,
    金币数量=2,
    爱心血量=3,
    关卡星星=4,
    子弹=5
}

public class ScoreList : MonoBehaviour 
{
	public static ScoreList self;
	private List<GameObject> scoreList = new List<GameObject>();
	private List<GameObject> coinList = new List<GameObject>();
	private List<GameObject> heartList = new List<GameObject>();
	
	private List<GameObject> starList = new List<GameObject>();
	private List<GameObject> nutList = new List<GameObject>();

	void Awake()
	{
		self = this;
	}	
	/// <summary>
	/// 初始化容器
	/// </summary>
	public void InitContainer(GameObject parent, GameObject child,int childCount, CreatPrefabType type)
	{
		// A type value outside the switch fills this throwaway list, so those objects are created
		// but never pooled.
		List<GameObject> tmpListObj = new List<GameObject>();
		switch (type)
		{
			case CreatPrefabType.金币 : tmpListObj = coinList;
				break;
			case CreatPrefabType.金币数量: tmpListObj = scoreList;
				break;
			case CreatPrefabType.爱心血量 : tmpListObj = heartList;
				break;
			case CreatPrefabType.关卡星星 ://关卡显示星星
				tmpListObj = starList;
				break;
			case CreatPrefabType.子弹 ://子弹颗数
				tmpListObj = nutList;
				break;
		}
		for (int i = 0; i < childCount; i++ )
		{
			tmpListObj.Add(NGUITools.AddChild(parent, child));
		}
	}
	
	public static void ResetAll()
	{
		// Does nothing when no instance has run Awake.
		if (null == self)
		{
			return;
		}
		self.resetList(self.scoreList);
		self.resetList(self.coinList);
		self.resetList(self.heartList);
		self.resetList(self.starList);
		self.resetList(self.nutList);
	}
	public GameObject getScoreObj(GameObject parent, GameObject prefab)
	{
	   return getObjectFromList(scoreList,parent, prefab);	
	}
	public GameObject getCoinObj(GameObject parent, GameObject prefab)
	{
		return getObjectFromList(coinList, parent, prefab);
	}
	public GameObject getHeartObj(GameObject parent, GameObject prefab)
	{
		return getObjectFromList(heartList,parent, prefab);
	}

	public GameObject getStarObj(GameObject parent, GameObject prefab)
	{
		return getObjectFromList(starList, parent, prefab);
	}
	public GameObject getNutObj(GameObject parent, GameObject prefab)
	{
		return getObjectFromList(nutList, parent, prefab);
	}
	
	private GameObject getObjectFromList(List<GameObject> listObj,GameObject parent, GameObject prefab)
	{
		foreach (GameObject go in listObj)
		{
			// A destroyed entry compares as false and is skipped.
			if (go && go.activeSelf == false)
			{
				return go;
			}
		}
		// Every pool grows by one object whenever all of its objects are busy, and it never
		// shrinks.
		GameObject element = NGUITools.AddChild(parent, prefab);
		listObj.Add(element);
		return element;
	}
	
	private void resetList(List<GameObject> listObj)
	{
		foreach (GameObject go in listObj)
		{
			if (go == null)
			{
				continue;
			}
			// Only objects that carry a CoinEffect are reset; score labels have none.
			CoinEffect coin = go.GetComponent<CoinEffect>();
			if (coin != null)
			{
				coin.Reset();
			}
		}
	}
}
