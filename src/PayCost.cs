/*
 * GetYuan divides rmbcost by 100 as an integer, so 650 gives 6, while GetYuanFloat gives 6.5.
 */
using ZP.DB;

public class PayCost
{
    public int id;
    public int rmbcost;
    public int payType;
    public string desc;
    public int GetYuan()
    {
        return rmbcost / 100;
    }
    public float GetYuanFloat()
    {
        return rmbcost / 100f;
    }
}
