/*
 * Contract for the central game manager. It holds state kept between screens and battles, such as
 * the last opened campaign and difficulty, siege and duel targets, chat messages and server
 * timestamps. It also exposes relogin and data-init callbacks, coroutines that build scenes
 * through an ILoadingManager, and one start method per battle mode. Each mode also has a report
 * method that sends a CampaignRecord with a success callback and an optional fail callback.
 * Notices are pushed, processed and cleared through a separate group of methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security;

public interface IGameManager
{
    int lastOpenCampaignBlock { get; set; }
    string lastOpenCampaignLabel { get; set; }
    int lastDifficuty { get; set; }
    CampaignRecord campaignRecord { get; set; }
    string defPlayerIDDuelTower { get; set; }
    Player defendPlayerSiege { get; set; }
    Vector3 siegeStartPoint { get; set; }
    string defPlayerIDSiege { get; set; }
    string revengeCpgRecordID { get; set; }
    string yuanZhengOrder { get; set; }
    string rebelPlanetLabel { get; set; }
    string cargoId { get; set; }
    float listenDelta { get; set; }
    bool firstListen { get; set; }
    List<ChatMessage> msgList { get; set; }
    bool isFirstRep { get; set; }
    /// <summary>
    /// manorChangeFunc holds a single GameRoot.VVF delegate, while listenCallback is a list that
    /// can hold several of them.
    /// </summary>
    GameRoot.VVF manorChangeFunc { get; set; }
    ViewModeManorManager.ViewModeManorStatus vmManorStatus { get; set; }
    double serverTime { get; set; }
    double goldBoxTime { get; set; }
    double listenTime { get; set; }
    double viewMsgTime { get; set; }
    bool waitListenCB { get; set; }
    List<GameRoot.VVF> listenCallback { get; set; }
    /// <summary>
    /// Notices are stored as System.Security.SecurityElement objects.
    /// </summary>
    List<SecurityElement> notifyItemList { get; set; }
    void reloginCB(Result r);
    void initDataCB(Result r);
    void enterGame();
    void relogin();
    void fcb();
    /// <summary>
    /// These methods return IEnumerator, so they can run as Unity coroutines; each one takes the
    /// ILoadingManager that shows loading progress.
    /// </summary>
    IEnumerator sbcb(ILoadingManager lm);
    IEnumerator iEnumStartReplayBattle(ILoadingManager lm);
    /// <summary>
    /// isReplay defaults to false, so callers can leave it out.
    /// </summary>
    IEnumerator iEnumSectorBattle(ILoadingManager lm, bool isReplay = false);
    IEnumerator iEnumCreateManor(ILoadingManager lm);
    IEnumerator iEnumCreateVMManor(ILoadingManager lm);
    /// <summary>
    /// Each start method takes the chosen mech IDs and command ship ID as strings. Depending on the
    /// mode, some also take a super mech ID, a soldier configuration string or a Vector3 start
    /// point.
    /// </summary>
    void startPVEBattle(string _cpgLabel, string _mechIDS, string _soldierCons, string _commandShipID, int difficlty);
    void startDuelTowerBattle(string _defendId, string _mechIDS, string _commandShipID, string _superMechID, string _seat);
    void startSiegeBattle(string _mechIDS, string _commandShipID, string _soldierCons, Vector3 startPoint);
    void startRevengeBattle(string _mechIDS, string _commandShipID, string _soldierCons, Vector3 startPoint);
    void startYuanZhengBattle(string _mechIDS, string _commandShipID, string order);
    void startIndividualSolarBattle(string solarId, string _mechIDS, string _commandShipID, string _superMechID, string fromSolarId);
    void startRebelPlanetBattle(string _mechIDS, string _commandShipID, string _soldierCons, Vector3 startPoint);
    void startCargoShipBattle(string cargoId, string mechIds, string commandShipId, string superMechId);
    /// <summary>
    /// These callbacks all take a single Result, the same shape as reloginCB and initDataCB.
    /// </summary>
    void casCampaignCallback(Result res);
    void casSiegeCampaignCallback(Result res);
    void repCampaignCallback(Result res);
    void casYuanZhengCallback(Result res);
    void viewSiegeTargetCallBack(Result res);
    void viewRevengeTargetCallBack(Result res);
    void viewOtherPlayerCallback(Result res);
    void viewRebelPlanet(Result res);
    void viewRechargeInfoCallBack(Result res);
    void viewVipCallBack(Result res);
    void doReplayBattle();
    /// <summary>
    /// The two replay methods mirror each other. One turns a BattleOrderReplay list and its frame
    /// count into a JSON string; the other parses that string back and returns the frame count
    /// through its out parameter.
    /// </summary>
    string genJsonStringFromBOReplayList(List<BattleOrderReplay> list, int totalFrames);
    List<BattleOrderReplay> genBOReplayListFromJsonString(string jString, out int totalFrames);
    /// <summary>
    /// In every report method, failCallback defaults to null, so only successCallback must be
    /// given.
    /// </summary>
    void reportCampaignResult(CampaignRecord cRecord, HttpCommand.success successCallback, HttpCommand.fail failCallback = null);
    void reportDTCampaignResult(CampaignRecord cRecord, HttpCommand.success successCallback, HttpCommand.fail failCallback = null);
    void reportSiegeCampaignResult(CampaignRecord cRecord, HttpCommand.success successCallback, HttpCommand.fail failCallback = null);
    void reportYuanZhengCampaignResult(CampaignRecord cRecord, HttpCommand.success successCallback, HttpCommand.fail failCallback = null);
    void reportSolarWarCampaignResult(CampaignRecord cRecord, HttpCommand.success successCallback, HttpCommand.fail failCallback = null);
    void reportRebelPlanetCampaignResult(CampaignRecord cRecord, HttpCommand.success successCallback, HttpCommand.fail failCallback = null);
    void reportCargoShipCampaignResult(CampaignRecord cRecord, HttpCommand.success successCallback, HttpCommand.fail failCallback = null);
    /// <summary>
    /// forceProcess defaults to false.
    /// </summary>
    void pushNotice(string[] noticeList, bool forceProcess = false);
    void processNotify();
    void clearNotifyList();
    bool getMainWidgetHint();
    bool haveIdleTechBuilding();
    void onLogout();
}
