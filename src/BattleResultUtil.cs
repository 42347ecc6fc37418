/*
 * Decides when a battle ends, whether it counts as a win and how many stars to award, and shows
 * the result pane. checkOver picks a rule set by campaign type. Each rule set returns true once
 * the battle is over and fills isWin and rank, taking rank from calScore when it is not forced to
 * 0. calScore scores either by how many attack mechs survived or, through calScoreSiege and
 * getBuildingDestroyPercent, by destroyed buildings and the command center. The show methods
 * create a DropListPane, keep it in dlp and play a victory or lose clip.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleResultUtil
{
    /// <summary>
    /// Holds the pane created by the most recent showResultPanel or showResultZergAtk call; each
    /// call overwrites it.
    /// </summary>
    public static DropListPane dlp;

    /// <summary>
    /// 星漩戰場使用
    /// </summary>
    /// <param name="score"></param>
    /// <param name="loot"></param>
    public static void showResultPanel(int score, LootResult loot)
    {
        // Any positive score counts as a win, and the same score is passed on as the star count,
        // so a score of 2 shows a win with 2 stars and 0 shows a loss.
        bool isWin = score > 0;
        showResultPanel(isWin, loot, score);
    }

    /// <summary>
    /// Both branches make the same playMusic call with a null clip and differ only in whether
    /// audioVictory or audioLose is played afterwards.
    /// </summary>
    public static void showResultPanel(bool isWin, LootResult loot, int star)
    {
        DropListPane dpl = DropListPane.create(isWin, loot, star, false);
        dlp = dpl;

        if (isWin)
        {
            GameRoot.cameraSound.playMusic(null, true, 0f, 0f);
            GameRoot.cameraSound.playAudio(GameRoot.cameraSound.audioVictory, -1);
        }
        else
        {
            GameRoot.cameraSound.playMusic(null, true, 0f, 0f);
            GameRoot.cameraSound.playAudio(GameRoot.cameraSound.audioLose, -1);
        }
    }
    
    public struct SiegeResult{
        public int score;
        public int gasLoot;
        public int crystalLoot;
        public int cupLoot;
        public int gasLootExtra;
        public int crystalLootExtra;
    }

    /// <summary>
    /// Copies the gas and crystal amounts and their extra rewards into a fresh LootResult, then
    /// treats sRes.score like any other score, where greater than 0 means a win.
    /// </summary>
    public static void showResultSiege(SiegeResult sRes)
    {
        LootResult loot = new LootResult();
        loot.gasLoot = sRes.gasLoot;
        loot.crystalLoot = sRes.crystalLoot;
        loot.extraRewardCrystal = sRes.crystalLootExtra;
        loot.extraRewardGas = sRes.gasLootExtra;

        showResultPanel(sRes.score, loot);
    }

    public static void showResultDuelTower(int score, LootResult loot)
    {
        showResultPanel(score, loot);
    }

    /// <summary>
    /// zerg攻擊勝利結算
    /// </summary>
    /// <param name="wave"></param>
    /// <param name="loot"></param>
    /// <param name="maxWave"></param>
    public static void showResultZergAtk(int wave, LootResult loot, int maxWave = 999)
    {
        DropListPane dpl = DropListPane.create(wave, loot, false);
        dlp = dpl;
        GameRoot.cameraSound.playMusic(null, true, 0f, 0f);
        GameRoot.cameraSound.playAudio(GameRoot.cameraSound.audioVictory, -1);
    }


    /// <summary>
    /// 計算通用的結算1~3星
    /// </summary>
    /// <param name="campaignS"></param>
    /// <returns></returns>
    public static int calScore(CampaignServlet campaignS)
    {
        if (campaignS.getCampaignType() == CampaignType.PVP_PLUNDER)
        {
            return calScoreSiege(campaignS);
        }
        else if (campaignS.getCampaignType() == CampaignType.NORMAL ||
            campaignS.getCampaignType() == CampaignType.PVP_YUANZHEN ||
            campaignS.getCampaignType() == CampaignType.PVP_DUEL_TOWER ||
            campaignS.getCampaignType() == CampaignType.SOLAR_WAR ||
            campaignS.getCampaignType() == CampaignType.PLANET_REBEL || 
            campaignS.getCampaignType() == CampaignType.CARGO_SHIP)
        {
            int aliveMechCount = campaignS.getAttackMechList().Count;
            int origAliveCount = aliveMechCount;
            foreach (BattleMechServlet mech in campaignS.getAttackMechList())
            {
                if (mech.isDead || mech == null)
                {
                    --aliveMechCount;
                }
            }

            if (aliveMechCount == origAliveCount)
            {
                return 3;
            }
            else if (aliveMechCount == origAliveCount - 1)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }
        else if (campaignS.getCampaignType() == CampaignType.PVE_DEFEND)
        {
            // calScoreSiege measures how much of the base was destroyed, so subtracting it from 3
            // rewards the defender for losing less.
            return 3 - calScoreSiege(campaignS);
        }

        return 1;
    }

    /// <summary>
    /// 計算掠奪戰的結算1~3星，PVE防守也使用此結算
    /// </summary>
    /// <param name="campaignS"></param>
    /// <returns></returns>
    private static int calScoreSiege(CampaignServlet campaignS)
    {
        int score = 0;
        float destroyPercent = getBuildingDestroyPercent(campaignS);

        if (BattleManager.getInstance().commandCenterDestroyed)
        {
            score++;
        }

        if (destroyPercent >= 0.5f)
        {
            score++;
        }

        if (destroyPercent >= 1.0f)
        {
            score++;
        }

        return score;
    }

    /// <summary>
    /// Returns the fraction of m_buildingList that is dead, from 0 to 1. For example, 3 alive out
    /// of 4 gives 1 - 0.75 = 0.25. With an empty list the float division is 0/0, which gives NaN,
    /// so both threshold checks in calScoreSiege are false.
    /// </summary>
    public static float getBuildingDestroyPercent(CampaignServlet campaignS)
    {

        int currentBuildingCount = 0;
        int totalBuildingCount = campaignS.m_buildingList.Count;


        foreach (BattleBuildingServlet building in campaignS.m_buildingList)
        {
            if (building.isDead)
            {
                continue;
            }
            else
            {
                currentBuildingCount++;
            }
        }

        return (1.0f - (((float)currentBuildingCount) / totalBuildingCount));
    }

    /// <summary>
    /// 計算通用戰鬥結果，攻擊方全滅輸，防守放全滅贏
    /// </summary>
    /// <param name="campaignS"></param>
    /// <param name="isWin"></param>
    /// <param name="battle_status"></param>
    /// <param name="rank"></param>
    /// <returns></returns>
    public static bool NormalCalResult(CampaignServlet campaignS, int battle_status, out bool isWin, out int rank) {
        if (!campaignS.unitOfFactionAlive(UnitTeamFaction.ATTACK,true)) {
            isWin = false;
            rank = 0;
            return true;
        }    
        if (!campaignS.unitOfFactionAlive(UnitTeamFaction.DEFEND,true)) {
            isWin = true;
            rank = calScore(campaignS);
            return true;
        }
        isWin = false;
        rank = 0;
        if (battle_status == BattleManager.BATTLE_END){
            return true;
        }
        return false;           
    }

    /// <summary>
    /// 計算模擬戰、星漩戰場、資源海運戰鬥結果，防守方全滅勝利，攻方全滅敗北
    /// </summary>
    /// <param name="campaignS"></param>
    /// <param name="isWin"></param>
    /// <param name="battle_status"></param>
    /// <param name="rank"></param>
    /// <returns></returns>
    public static bool ArenaCalResult(CampaignServlet campaignS, int battle_status, out bool isWin, out int rank) {            
        //防守方全滅就贏
        if (!campaignS.unitOfFactionAlive(UnitTeamFaction.DEFEND,true)) {
            isWin = true;
            rank = calScore(campaignS);
            return true;
        }    
        //攻方都死光了，輸了
        if (!campaignS.unitOfFactionAlive(UnitTeamFaction.ATTACK,true)) {
            isWin = false;
            rank = 0;
            return true;
        }
        isWin = false;
        rank = 0;
        if (battle_status == BattleManager.BATTLE_END){
            return true;
        }
        return false;
    }

    /// <summary>
    /// 計算通用戰鬥結果，攻防雙方各自建築全滅勝利，攻方無兵力敗北
    /// </summary>
    /// <param name="campaignS"></param>
    /// <param name="isWin"></param>
    /// <param name="battle_status"></param>
    /// <param name="rank"></param>
    /// <returns></returns>
    public static bool plunderCalResult(CampaignServlet campaignS, int battle_status, out bool isWin, out int rank) {
        if (!campaignS.unitOfFactionAlive(UnitTeamFaction.ATTACK, true)) {
            rank = calScore(campaignS);
            isWin = (rank > 0);
            return true;
        }

        if (!campaignS.unitOfFactionAlive(UnitTeamFaction.DEFEND, true)) {
            rank = calScore(campaignS);
            isWin = (rank > 0);
            return true;
        }

        if (battle_status == BattleManager.BATTLE_END) {
            rank = calScore(campaignS);
            isWin = (rank > 0);
            return true;
        }

        isWin = false;
        rank = 0;
        return false;
    }

    /// <summary>
    /// 計算通用戰鬥結果，防守方全滅勝利，攻方無兵力敗北(原鎮)
    /// </summary>
    /// <param name="campaignS"></param>
    /// <param name="isWin"></param>
    /// <param name="battle_status"></param>
    /// <param name="rank"></param>
    /// <returns></returns>
    public static bool yuanzhengCalResult(CampaignServlet campaignS, int battle_status, out bool isWin, out int rank) {             
        //防守方全滅就贏
        if (!campaignS.unitOfFactionAlive(UnitTeamFaction.DEFEND, true)) {
            isWin = true;
            rank = calScore(campaignS);
            return true;
        }    
        //攻方都死光了，輸了
        if (!campaignS.unitOfFactionAlive(UnitTeamFaction.ATTACK, true)) {
            isWin = false;
            rank = 0;
            return true;
        }

        if (battle_status == BattleManager.BATTLE_END) { 
            isWin = false;
            rank = 0;
            return false;
        }    

        isWin = false;
        rank = 0;
        return false;
    }
    /// <summary>
    /// 計算pve防守戰鬥結果
    /// </summary>
    /// <param name="campaignS"></param>
    /// <param name="isWin"></param>
    /// <param name="battle_status"></param>
    /// <param name="rank"></param>
    /// <returns></returns>
    public static bool PVEDefCalResult(CampaignServlet campaignS, int battle_status, out bool isWin, out int rank) {
        //攻方全滅防守方勝利
        if (!campaignS.unitOfFactionAlive(UnitTeamFaction.ATTACK, true, true)) {
            isWin = true;
            rank = calScore(campaignS);
            return true;
        }

        if (!campaignS.unitOfFactionAlive(UnitTeamFaction.DEFEND, true, true)) {
            List<BattleUnitServlet> list = campaignS.getDefendSideUnits();
            isWin = false;
            rank = 0;
            return true;
        }

        isWin = false;
        rank = 0;
        if (battle_status == BattleManager.BATTLE_END) { 
            return true;
        }
        return false;
    }

    /// <summary>
    /// 利用CampaignServlet中的戰鬥類型決定執行的計算結果函式，並回傳
    /// </summary>
    /// <param name="campaignS"></param>
    /// <param name="battle_status"></param>
    /// <param name="isWin"></param>
    /// <param name="rank"></param>
    /// <returns></returns>
    public static bool checkOver(CampaignServlet campaignS, int battle_status, out bool isWin, out int rank)
    {
        if (campaignS.getCampaignType() == CampaignType.PVE_DEFEND)
        { //PVE防守戰鬥結算
            return PVEDefCalResult(campaignS, battle_status, out isWin, out rank);
        }

        if (campaignS.getCampaignType() == CampaignType.NORMAL || campaignS.getCampaignType() == CampaignType.PLANET_REBEL)
        { //一般結算
            // For zerg attacks, each call advances clearWaves by at most one, when the next wave
            // has no living defenders and the cap is not reached. With clearWaves 2 and maxWaves
            // 5, wave 3 being all dead moves clearWaves to 3, and wave 4 is checked on a later
            // call.
            if (campaignS.isZergAtk() && campaignS.clearWaves < campaignS.maxWaves && !campaignS.unitOfDefendWaveAlive(campaignS.clearWaves + 1, true))
            {
                campaignS.clearWaves++;
            }
            return NormalCalResult(campaignS, battle_status, out isWin, out rank);
        }
        else if (campaignS.getCampaignType() == CampaignType.PVP_DUEL_TOWER || campaignS.getCampaignType() == CampaignType.SOLAR_WAR || campaignS.getCampaignType() == CampaignType.CARGO_SHIP)
        { //模擬戰結算，資源海運結算
            return ArenaCalResult(campaignS, battle_status, out isWin, out rank);
        }
        else if (campaignS.getCampaignType() == CampaignType.PVP_PLUNDER)
        { //掠奪戰
            return plunderCalResult(campaignS, battle_status, out isWin, out rank);
        }
        else if (campaignS.getCampaignType() == CampaignType.PVP_YUANZHEN)
        { //原鎮
            return yuanzhengCalResult(campaignS, battle_status, out isWin, out rank);
        }
        throw new System.Exception("CampaignType invalid.");
    }

    /// <summary>
    /// 星系戰鬥結算
    /// </summary>
    /// <param name="campaignS"></param>
    /// <param name="battle_status"></param>
    /// <param name="isWin"></param>
    /// <param name="rank"></param>
    /// <returns></returns>
    public static bool sectorCpgOver(CampaignServlet campaignS, int battle_status, out bool isWin, out int rank) {
        // Applies the normal rules whatever the campaign type is.
        return NormalCalResult(campaignS, battle_status, out isWin, out rank);
    }
}
