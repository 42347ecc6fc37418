/*
 * Lists selectable servers: the current server at the top and the rest split into intervals of
 * ten. Start builds one interval button per group and opens the highest one. Choosing an interval
 * replaces the server icons, and picking any server icon calls RemoveUI to close the popup. Update
 * keeps the chosen interval button disabled.
 */
using UnityEngine;

public class XuanfuUI : PopFVUI
{
    public UIGrid servers;
    public UIGrid serverIntervals;
    public UIGrid lastServer;
    public UIScrollView intervalSclView;

    private ServerIntervalIcon curSiiOnTouch = null;

    void Start()
    {
        ServerIcon si = UIUtil.createComponentUI("ServerIcon", lastServer.gameObject) as ServerIcon;
        si.oc = RemoveUI;
        si.si = ServerInfo.curr;
        lastServer.Reposition();

        // The interval count rounds up: 23 servers give 23 / 10 = 2, and since 20 < 23 it rises to
        // 3.
        int count = ServerInfo.sil.Count;
        int siiCount = count / 10;
        if (siiCount * 10 < count)
        {
            siiCount++;
        }

        ServerIntervalIcon initShowSii = null;

        // Buttons are built from the highest interval down, so 23 servers give 21 to 23, 11 to 20
        // and 1 to 10. Indices are 1-based and inclusive, and only the last interval can be short.
        for (int i = siiCount; i >= 1; i--)
        {
            int startIndex = (i - 1) * 10 + 1;
            int endIndex = startIndex + 9;
            if(i == siiCount)
            {
                endIndex = count;
            }

            ServerIntervalIcon sii = ServerIntervalIcon.createServerIntervalIcon(
                serverIntervals.gameObject, startIndex, endIndex);
            sii.onClick = OnClickServerInterval;

            sii.uidsv.scrollView = intervalSclView;

            if (i == siiCount)
            {
                initShowSii = sii;
            }
        }
        serverIntervals.Reposition();

        OnClickServerInterval(initShowSii);

    }

    /// <summary>
    /// Returns the previous button to Normal, destroys the shown server icons and adds one icon per
    /// server from sil[startIndex - 1] up to sil[endIndex - 1].
    /// </summary>
    public void OnClickServerInterval(ServerIntervalIcon sii)
    {
        if(curSiiOnTouch != null)
        {
            curSiiOnTouch.GetComponent<UIButton>().state = UIButtonColor.State.Normal;
        }
        curSiiOnTouch = sii;
        if (servers.GetChildList().Count > 0)
        {
            for (int i = 0; i < servers.GetChildList().Count; i++)
            {
                GameObject.Destroy(servers.GetChild(i).gameObject);
            }
        }

        for (int i = sii.startIndex - 1; i < sii.endIndex; i++)
        {
            ServerInfo s = ServerInfo.sil[i];
            ServerIcon si = UIUtil.createComponentUI("ServerIcon", servers.gameObject) as ServerIcon;
            si.oc = RemoveUI;
            si.si = s;
            servers.repositionNow = true;
        }
    }

    void Update()
    {
        curSiiOnTouch.GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
    }

    public void RemoveUI()
    {
        UIUtil.removeUI(gameObject);
    }
}
