/*
 * Spawns score feedback: pooled "+score" labels and coin, heart, star and nut HUD effects through
 * ScoreList, plus world coin prefabs laid out in a rising row. Start pre-fills the pools with 100
 * coins, 100 labels, 3 hearts, 3 stars and 3 nuts. Heart and star effects apply their gameplay
 * result 0.4 s later: a heal of 1 with a heart redraw, or one more earned star with a HUD refresh.
 */
using UnityEngine;
using System.Collections;
using ZPStudio;

public class ScoreManager : MonoBehaviour 
{
	public static ScoreManager self;
	public int coinNum;
	public float coinSpace;
	
	public GameObject scorePrefab;
	public GameObject goldCoinPrefab;
	public GameObject StatPrefab;
	public GameObject nutPrefab;
	public GameObject coinGamePrefab;
	public GameObject heartGamePrefab;
	/// <summary>
	/// 与计分相关的显示达到显示效果
	/// </summary>
	private GameObject obj;
	/// <summary>
	/// 金币GameObject父类
	/// </summary>
	[Header("金币对象父类")]
	
	public GameObject coinPrefabParent;
    /// <summary>
	/// 与计分相关的显示GameObject父类
	/// </summary>
	[Header("金币数量父类")]
    public GameObject scorePrefabParent;
	
	/// <summary>
	/// 爱心GameObject父类
	/// </summary>
	[Header("血量爱心父类")]
    public GameObject heartPrefabParent;
	
	/// <summary>
	/// 星星等级GameObject父类
	/// </summary>
	[Header("关卡星级父类")]
	public GameObject statPrefabParent;
	
	
	/// <summary>
	/// 子弹GameObject父类
	/// </summary>
	[Header("子弹父类")]
	public GameObject nutPrefabParents;

    private Vector3 defuatPos = new Vector3(0f, 0f, 0f);


	void Awake()
	{
		self = this;
	}
	/// <summary>
	/// 初始化容器中的预设件功能
	/// </summary>
	void Start()
	{
        // Start runs after every Awake in the scene, so ScoreList.self is already set here.
        ScoreList.self.InitContainer(coinPrefabParent, goldCoinPrefab, 100, CreatPrefabType.金币);
        ScoreList.self.InitContainer(scorePrefabParent, scorePrefab, 100, CreatPrefabType.金币数量);
        ScoreList.self.InitContainer(heartPrefabParent, heartGamePrefab, 3, CreatPrefabType.爱心血量);
		ScoreList.self.InitContainer(statPrefabParent, StatPrefab, 3, CreatPrefabType.关卡星星);
		ScoreList.self.InitContainer(nutPrefabParents, nutPrefab, 3, CreatPrefabType.子弹);
	}
	/// <summary>
	/// 创建
	/// 1.比分出现
	/// 2.金币出现
	/// 3.血量心，星级，子弹等等
	/// </summary>
	/// <param name="score">分数</param>
	/// <param name="cointype">传入类型(返回为-1，其他根据货币类型如果是 3.血量心，4.星级)</param>
	/// <param name="coinCount">金币数量</param>
	public void Create(int score, int cointype = -1,int coinCount=1)
	{
		// A positive score shows a label at the player's head. When coinCount is above 1, that
		// many coin effects start with Init(true) and cointype is ignored. Otherwise cointype
		// picks one effect: 1 is a coin, 3 a heart, 4 a star, and any other value, including the
		// default -1, shows only the label. Example: Create(50, 3) shows "+50" and a heart, then
		// heals 1 after 0.4 s.
		if (score > 0)
		{
			GameObject scoreLabelObj = ScoreList.self.getScoreObj(scorePrefabParent,scorePrefab);
			scoreLabelObj.GetComponent<ScoreLabel>().init(PlayerControl.self.headTransform.position, score);
			scoreLabelObj.SetActive(true);
		}
		if(coinCount > 1)
		{
			GameObject goldObj  = null;
			for(int i=0;i<coinCount;i++)
			{
				goldObj = ScoreList.self.getCoinObj(coinPrefabParent, goldCoinPrefab);
				if (goldObj != null)
				{
					goldObj.SetActive(true);
					goldObj.GetComponent<CoinEffect>().Init(true);
				}
			}
		}
		else
		{
			GameObject goldObj = null;
		    
			if (cointype == (int)CreatPrefabType.金币)
			{
				goldObj = ScoreList.self.getCoinObj(coinPrefabParent, goldCoinPrefab);
			}
			else if (cointype == (int)CreatPrefabType.爱心血量)
			{
				goldObj = ScoreList.self.getHeartObj(heartPrefabParent, heartGamePrefab);
				StartCoroutine(delayDisplayHeart());
			}
			else if (cointype == (int)CreatPrefabType.关卡星星)
			{
				goldObj = ScoreList.self.getStarObj(statPrefabParent, StatPrefab);
				BackgroundWorker.Instance.Play(0.4f, delayDisplayStar);
			}
			if (goldObj != null)
			{
				goldObj.SetActive(true);
				goldObj.GetComponent<CoinEffect>().Init(false);
			}
		}
	}

    public void Create(int score, Vector3 pos)
    {
        if (score > 0)
        {
            // This overload parents both objects to this manager instead of the configured
            // parents, and it passes pos to the star effect.
            GameObject scoreLabelObj = ScoreList.self.getScoreObj(gameObject, scorePrefab);
            scoreLabelObj.GetComponent<ScoreLabel>().init(PlayerControl.self.headTransform.position, score);
            scoreLabelObj.SetActive(true);
        }

        GameObject goldObj = ScoreList.self.getStarObj(gameObject, StatPrefab);
        BackgroundWorker.Instance.Play(0.4f, delayDisplayStar);
        if (goldObj != null)
        {
            goldObj.SetActive(true);
            goldObj.GetComponent<CoinEffect>().Init(pos);
        }
    }
	public void CreateNut()
	{
		GameObject nutObj = ScoreList.self.getNutObj(nutPrefabParents,nutPrefab);
		nutObj.SetActive(true);
		nutObj.GetComponent<CoinEffect>().Init(false);
	}
	
	public void CreatCoin (Vector3 worldPos)
	{
		
		// No world coins are spawned while the HUD is hidden, for example when the game is paused.
		if (!PlayPanel.self.gameObject.activeSelf)
			return;
		
		StartCoroutine(ShowCoin(worldPos));
	}
	
	private IEnumerator ShowCoin(Vector3 worldPos)
	{
		Vector3 pos = worldPos;
		// Example: with coinNum 3 and coinSpace 2 starting at (0,0,0), coins appear at (0,0,0),
		// (2,7,0) and (4,14,0), 0.1 s apart in scaled time.
		for(int i = 0; i < coinNum; i ++)
		{
			Instantiate(coinGamePrefab, pos, Quaternion.identity);
			
			yield return new WaitForSeconds(0.1f);
			
			pos = new Vector3(pos.x + coinSpace, pos.y + 7, pos.z);
		}
	}
	
	private IEnumerator delayDisplayHeart()
	{
		yield return new WaitForSeconds(0.4f);
		PlayerControl.self.OnHeal(1);
		PlayPanel.self.UpdateBlood(false);
	}
	
	private void delayDisplayStar()
	{
		// UpdateGrid picks up the raised Star count on its next fixed step.
		TSingleton<TmpRecordMgr>.Instance.Star += 1;
		PlayPanel.self.UpdateUI();
	}
    private void OnMoveOver()
    {
        Destroy(obj);
    }
}
