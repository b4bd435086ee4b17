/*
 * Plain record that links a gift id to a panel id, with a probability and a count.
 */
using ZP.DB;

public class PopGiftConfig
{
    public int giftId;
    public int panelId;
    public int probability;
    public int num;
}
