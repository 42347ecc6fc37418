/*
 * Fills one row of labels from a MoneyServer and appends a +difference when the user count or
 * total money grew since the previous refresh.
 */
using UnityEngine;

public class MoneyServerIcon : MonoBehaviour
{
    public UILabel name;
    public UILabel user;
    public UILabel online;
    public UILabel money;
    public UILabel todayMoney;

    public MoneyServer moneyServer;

    void Start()
    {
    }

    void Update()
    {

    }

    public void refresh()
    {
        name.text = moneyServer.name;
        // The difference is shown only if the last value was above 0, so the first reading does
        // not appear as a jump. For example, 120 after 100 shows "120" followed by "+20" inside
        // NGUI color tags.
        user.text = moneyServer.totalUser + ((moneyServer.totalUser > moneyServer.lastTotalUser && moneyServer.lastTotalUser > 0) ? ("[ff7f00] +" + (moneyServer.totalUser - moneyServer.lastTotalUser) + "[-]") : (""));
        online.text = moneyServer.online + "";
        money.text = moneyServer.totalMoney + "";
        todayMoney.text = "[ffff00]" + moneyServer.todayMoney + "[-]" + ((moneyServer.totalMoney > moneyServer.lastTotalMoney && moneyServer.lastTotalMoney > 0) ? ("[ff7f00] +" + (moneyServer.totalMoney - moneyServer.lastTotalMoney) + "[-]") : (""));

        // Stores the current values as the baseline for the next refresh.
        moneyServer.lastTotalUser = moneyServer.totalUser;
        moneyServer.lastTotalMoney = moneyServer.totalMoney;
    }

}
