/*
 * Figures for one server, as shown by MoneyUI, keeping the last values so increases can be
 * displayed.
 */
using UnityEngine;

public class MoneyServer
{
    public string id;
    public string name;
    public string serverURL;
    public int totalUser;
    public int lastTotalUser;
    public float totalMoney;
    public int online;
    public float todayMoney;
    public float lastTotalMoney;
}
