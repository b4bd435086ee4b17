using System.Collections.Generic;
using UnityEngine;
using ZP.DB;
using ZPStudio;

/// <summary>
/// The boot: loads the data tables from Resources and, once per process, starts the item table
/// and the SDKs. A second ConfigManager destroys its own object.
/// </summary>
public class ConfigManager : MonoBehaviour
{
	public static ConfigManager Instance;

	private static bool isStarted = false;

	private List<LevelData> levels;
	private List<PayCost> payCosts;
	private Dictionary<string, object> configs = new Dictionary<string, object>();

	void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);

		levels = TableLoader.Load<LevelData>("LevelData");
		payCosts = TableLoader.Load<PayCost>("PayCost");
		configs["Player"] = TableLoader.Load<PlayerConfig>("Player")[0];
		configs["MonsterConfig"] = TableLoader.Load<MonsterConfig>("MonsterConfig")[0];

		if (isStarted)
			return;
		isStarted = true;
		TSingleton<ItemManager>.Instance.Init();
		PaymentSDK.getInstance().InitPaymentSDK();
		GMGSDK.Init(new SDKCallbackImpl());
		if (Application.platform == RuntimePlatform.Android)
			UnityActivity.Instance.InitSDK();
	}

	public int LevelSize
	{
		get { return levels.Count; }
	}

	public LevelData GetLevelConfig(int id)
	{
		return levels.Find(l => l.id == id);
	}

	public PayCost GetPayConfig(ChargeID chargeId)
	{
		return payCosts.Find(p => p.id == (int)chargeId);
	}

	/// <summary>
	/// "Player" gives the PlayerConfig, "MonsterConfig" the MonsterConfig.
	/// </summary>
	public T GetConfig<T>(string name)
	{
		return (T)configs[name];
	}
}
