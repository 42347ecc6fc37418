using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The campaign of the battle scene: its type and waves, the shields on the field and the units of
/// each side. The battle manager calls init once, adds every unit it spawns with addUnit (after the
/// unit's team is set) and every shield to the shield lists. Dead units stay in the lists with
/// isDead set, so the result rules can count what was lost.
/// </summary>
public class CampaignServlet : MonoBehaviour {

	public List<AlphaShield> alphaShieldList = new List<AlphaShield>();
	public List<BetaShield> betaShieldList = new List<BetaShield>();
	/// <summary>
	/// The defending side's buildings, for the share destroyed.
	/// </summary>
	public List<BattleBuildingServlet> m_buildingList = new List<BattleBuildingServlet>();
	/// <summary>
	/// Defending waves destroyed so far; units of waves up to clearWaves + 1 are on the field.
	/// </summary>
	public int clearWaves;
	/// <summary>
	/// The highest wave among the defending units.
	/// </summary>
	public int maxWaves;

	private Campaign m_campaign;
	private List<BattleTeamServlet> m_teamList;
	private List<BattleUnitServlet> m_attackUnitList = new List<BattleUnitServlet>();
	private List<BattleUnitServlet> m_defendUnitList = new List<BattleUnitServlet>();
	private List<BattleMechServlet> m_attackMechList = new List<BattleMechServlet>();

	public void init(Campaign campaign, List<BattleTeamServlet> teams){
		m_campaign = campaign;
		m_teamList = teams;
		clearWaves = 0;
		maxWaves = 0;
		foreach (BattleTeam team in campaign.battleTeamList) {
			if (team.teamFaction == UnitTeamFaction.DEFEND) {
				foreach (BattleUnit unit in team.battleUnits) {
					maxWaves = Mathf.Max(maxWaves, unit.wave);
				}
			}
		}
	}

	/// <summary>
	/// Files a spawned unit under its side; neutral units (obstacles) belong to neither.
	/// </summary>
	public void addUnit(BattleUnitServlet unit){
		UnitTeamFaction faction = unit.getTeamFaction();
		if (faction == UnitTeamFaction.ATTACK) {
			m_attackUnitList.Add(unit);
			if (unit is BattleMechServlet) {
				m_attackMechList.Add(unit as BattleMechServlet);
			}
		} else if (faction == UnitTeamFaction.DEFEND) {
			m_defendUnitList.Add(unit);
			if (unit is BattleBuildingServlet) {
				m_buildingList.Add(unit as BattleBuildingServlet);
			}
		}
	}

	/// <summary>
	/// The type the result rules go by: a campaign of the campaign map (MAIN, ELITE, CAMPAIGN,
	/// PVE_ATTACK) is won, lost and scored as a NORMAL one.
	/// </summary>
	public CampaignType getCampaignType(){
		switch (m_campaign.campaignType) {
		case CampaignType.MAIN:
		case CampaignType.ELITE:
		case CampaignType.CAMPAIGN:
		case CampaignType.PVE_ATTACK:
			return CampaignType.NORMAL;
		default:
			return m_campaign.campaignType;
		}
	}

	public bool isZergAtk(){
		return m_campaign.isZergAtk();
	}

	public List<BattleUnitServlet> getAttackSideUnits(){
		return m_attackUnitList;
	}

	public List<BattleUnitServlet> getDefendSideUnits(){
		return m_defendUnitList;
	}

	/// <summary>
	/// Every attacking mech of the battle, the dead ones too.
	/// </summary>
	public List<BattleMechServlet> getAttackMechList(){
		return m_attackMechList;
	}

	/// <summary>
	/// Whether a side still has a living unit. withUnentered: units added but not yet on the field
	/// (later waves, units still to enter) count too. withDelayed: units its teams still hold back
	/// to spawn later count too.
	/// </summary>
	public bool unitOfFactionAlive(UnitTeamFaction faction, bool withUnentered, bool withDelayed = false){
		List<BattleUnitServlet> units = faction == UnitTeamFaction.ATTACK ? m_attackUnitList : m_defendUnitList;
		foreach (BattleUnitServlet unit in units) {
			if (!unit.isDead && (withUnentered || unit.entered)) {
				return true;
			}
		}
		if (withDelayed) {
			foreach (BattleTeamServlet team in m_teamList) {
				if (team.getTeamFaction() == faction && team.getDelayEnterUnitList().Count > 0) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Whether a defending unit of the wave still lives; withUnentered as in unitOfFactionAlive.
	/// </summary>
	public bool unitOfDefendWaveAlive(int wave, bool withUnentered){
		foreach (BattleUnitServlet unit in m_defendUnitList) {
			if (unit.wave == wave && !unit.isDead && (withUnentered || unit.entered)) {
				return true;
			}
		}
		return false;
	}
}
