/*
 * Plain record for a tool item: icon, count, description, price, item id, owned and one-time
 * flags, pay id, and a camera position key that defaults to null.
 */
using ZP.DB;

public class ToolsData
{
    public int id;
    public string icon;			//图片
    public int num;				//数量
    public string desc;			//角色描述
    public float price;			//价格 这里有两种，钻石和红钻，1000钻石=1红钻
    public int itemId;		//道具id，点击输入id跳转到对应界面，里面数字均为小局内的道具ID,
    public bool isHave;
    public bool isOnce;
    //这个字段为0则表示随便使用什么道具都能打开这个道具对应的界面，否则只有使用指定IDi道具的时候才能打开这个道具对应的界面 
    public int payID;
    public string posKey = null;     //摄像机位置Key
}
