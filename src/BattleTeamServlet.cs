/*
 * Holds one side's units in a battle: it adds and removes them, ticks them each logic frame and
 * exposes the team's faction, label and color. init must run before any other call, because it
 * creates the unit lists and sets the flag that onBattleLogicFrame and teamLabel check.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleTeamServlet : BattleServlet
{
    private bool m_inited;
    public BattleTeam m_teamT;
    //所有的部隊單位
    private List<BattleUnitServlet> m_unitList;
    //所有尚未entrance的Unit列表
    private List<BattleUnit> m_delayEnterUnitList;

    public bool init(BattleTeam teamT)
    {
        m_teamT = teamT;
        m_unitList = new List<BattleUnitServlet>();
        m_delayEnterUnitList = new List<BattleUnit>();
        m_inited = true;
        return true;
    }
    
    public void onBattleLogicFrame()
    { 
        if (!m_inited) {
            return;
        }
        for (int i = 0; i < m_unitList.Count; ++i) {
            // Units that are not ready this frame are skipped rather than removed, so they are
            // checked again on the next frame.
            if(m_unitList[i].readyForFrameFunc()) {
                m_unitList[i].onBattleLogicFrame();
            }
        }
    }

    public UnitTeamFaction getTeamFaction()
    {
        // The BattleTeam side value is taken directly as the faction enum.
        return (UnitTeamFaction)m_teamT.side;
    }

    public bool isPlayer()
    {
        return (!m_teamT.staticFlag);
    }

    public List<BattleUnitServlet> getUnitList()
    {
        return m_unitList;
    }

    public void addUnit(BattleUnitServlet unitS)
    {
        m_unitList.Add(unitS);
        // Links the unit back to this team so the unit can reach its side.
        unitS.setTeam(this);
    }

    public void removeUnit(BattleUnitServlet unitS)
    {
        m_unitList.Remove(unitS);
    }

	public List<BattleUnit> getDelayEnterUnitList()
	{
		return m_delayEnterUnitList;
	}

    public string teamLabel
    {
        get
        {
            if (m_inited)
            {
                return m_teamT.teamLabel;
            }
            else
            {
                return string.Empty;
            }
        }
    }

    public int teamColor
    {
        get
        {
            return m_teamT.intColor;
        }
    }

    //for view create unit
    private int teamSynPosition = -1;

    public void setTeamColor(Color color)
    {
        // Packs 0-1 channels into 0xRRGGBB. For example, (1, 0.5, 0) becomes 255 << 16 + 127 << 8
        // + 0 = 16744192, because 127.5 truncates to 127.
        m_teamT.intColor = ((int)(color.r * 255) << 16) + ((int)(color.g * 255) << 8) + (int)(color.b * 255);
    }

    public void setTeamColor(int iColor)
    {
        m_teamT.intColor = iColor;
    }

    public void setUnitColor()
    {
        // Pushes the current teamColor to every unit, so a color set through setTeamColor shows on
        // existing units only after this call.
        foreach (BattleUnitServlet unitS in m_unitList)
        {
            unitS.unitServlet.changeColor(teamColor);
        }
    }
}
