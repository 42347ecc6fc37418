/*
 * Monitors money figures for every server in ServerInfo.sil, refreshing every 60 seconds. Start
 * creates one MoneyServerIcon per server, keyed by server id, and seeds each server's last total
 * money from PlayerPrefs. refresh starts one loadMoney coroutine per server. Each reply goes
 * through loadMoneyCB, which parses it, saves the total money, redraws that row and recomputes the
 * summary label over all servers.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoneyUI : MonoBehaviour
{
    public UILabel label;

    public UIGrid serverGrid;

    public UILabel refreshLabel;

    private Dictionary<string, MoneyServerIcon> dic;



    private float refreshCounter;
    private int counter;


    
    void Start()
    {
        dic = new Dictionary<string, MoneyServerIcon>();

        foreach (ServerInfo s in ServerInfo.sil)
        {
            MoneyServer ms = new MoneyServer();

            ms.name = s.name;

            ms.id = s.id;

            if(PlayerPrefs.HasKey(ms.id))
            {
                // The value is saved under the server id, so growth since the previous session
                // shows on the first refresh.
                ms.lastTotalMoney = float.Parse(PlayerPrefs.GetString(ms.id));
            }

            ms.totalMoney = ms.lastTotalMoney;

            MoneyServerIcon msi = UIUtil.createComponentUI("MoneyServerIcon", serverGrid.gameObject) as MoneyServerIcon;

            msi.moneyServer = ms;

            dic.Add(s.id, msi);

        }


        serverGrid.Reposition();
        // Starting at 0 makes the first Update drop below zero and refresh at once.
        refreshCounter = 0;
    }

    public void refresh()
    {
        foreach(ServerInfo s in ServerInfo.sil)
        {
            StartCoroutine(GameRoot.httpCommand.loadMoney(s, loadMoneyCB));
        }
    }

    private void loadMoneyCB(string str)
    {
        string[] data = str.Split('\n');


        MoneyServerIcon msi = dic[data[0]];

        MoneyServer ms = msi.moneyServer;

        // Reads the first 12 lines, so a reply with fewer lines throws. Only indices 1, 3, 5 and 9
        // are stored. A "null" at index 9 keeps the previous today value.
        for(int i = 0; i < 12; i++)
        {
            string s = data[i];
            if(i == 1)
            {
                ms.totalMoney = float.Parse(s);
            }
            else if (i == 3)
            {
                ms.online = int.Parse(s);
            }
            else if (i == 5)
            {
                ms.totalUser = int.Parse(s);
            }
            else if (i == 9)
            {
                if(s != "null")
                    ms.todayMoney = float.Parse(s);
            }
        }

        PlayerPrefs.SetString(ms.id, ms.totalMoney + "");

        msi.refresh();

        float totalUser = 0;
        float online = 0;
        float totalMoney = 0;
        float todayMoney = 0;

        // Sums over every row, including servers that have not replied yet, which still hold their
        // seeded values.
        foreach(MoneyServerIcon m in dic.Values)
        {
            totalUser += m.moneyServer.totalUser;
            online += m.moneyServer.online;
            totalMoney += m.moneyServer.totalMoney;
            todayMoney += m.moneyServer.todayMoney;
        }

        label.text = string.Format(StringConstants.TOTALUSER_ONLINE_MONEY_TODAYMONEY, totalUser, online,totalMoney,todayMoney);
    }



    void Update()
    {
        refreshCounter -= RealTime.deltaTime;

        // The label is rewritten only when the whole-second part of the countdown changes. For
        // example, 59.9 and 59.2 both show 59.
        if(counter != (int)refreshCounter)
        {
            counter = (int)refreshCounter;
            refreshLabel.text = StringConstants.REFRESH + counter + ")";
        }

        if (refreshCounter < 0)
        {
            // Resets to 60 seconds before refreshing, so requests go out at most once per
            // countdown.
            refreshCounter = 60f;
            refresh();
        }
    }

}
