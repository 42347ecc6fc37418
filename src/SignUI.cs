/*
 * Runs the sign-in panel, with a seven-day login promotion and a monthly register. Start requests
 * the promotion; its callback resets signedWeek and signedMonth to true, requests the monthly
 * register and builds the seven-day reward items, and the monthly callback builds one item per
 * daily reward, sets the buqian cost and counters, and writes the static signed flag. Claiming a
 * prize, signing or using buqian each request the promotion again, so the panel rebuilds from
 * fresh data. showSignUI is true from Start until the close button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TouchScript.Gestures;

public class SignUI : PopFVUI {

    public UIButton signBtn;
    public UILabel signBtnText;
    public UIButton forceSignBtn;

    public UIGrid signItemGrid;
    public UIScrollView scrollView;

    public UIGrid grid31;

    /// <summary>
    /// True only when neither the week nor the month has a reward waiting; set in
    /// refreshRedPointStatus and public for other code.
    /// </summary>
    public static bool signed = true;
    private bool inited = false;
    /// <summary>
    /// Null until the monthly register arrives; the sign buttons do nothing before then.
    /// </summary>
    private MonthlyRegister localMoRe;

    List<NoticeInfoItem> itemList = null;

    public UILabel label31;
    public UIWidget attributePos;
    AttributeIcon buqianAttribute = null;
    public UISprite buqianHuiSe;

    public UILabel shengyuBuqian;

    public static bool showSignUI = false;

    /// <summary>
    /// Each round starts true, and each flag drops to false when a reward can be taken.
    /// </summary>
    private bool signedWeek = false;
    private bool signedMonth = false;

    protected override void Start() {
        base.Start();
        showSignUI = true;
        UIUtil.addBGCB(gameObject, null);
        itemList = new List<NoticeInfoItem>();
        PromotionAction.viewPromotion("PROMOTION_SEVEN_CONTINUAL_LOGIN", new HttpCommand.success(viewPromotionCallback));
        
    }

    /// <summary>
    /// Rebuilds the seven-day list: the cost icon is created, old items in both grids are
    /// destroyed, then one item per reward is added.
    /// </summary>
    private void init(Promotion signProm) {
        buqianAttribute = AttributeIcon.CreateAttributeIcon(0, PlayerAttribute.CREDIT, attributePos.gameObject, 0);
        BoxCollider boxResource = buqianAttribute.GetComponent<BoxCollider>();
        // Collider off, so the cost icon takes no clicks.
        boxResource.enabled = false;

        for(int x = 0; x < signItemGrid.transform.childCount; x++) {
			GameObject go = signItemGrid.transform.GetChild(x).gameObject;
			// Destroy is deferred, so childCount stays fixed during the loop.
			GameObject.Destroy(go);
			signItemGrid.repositionNow = true;
		}
		
		for(int x = 0; x < grid31.transform.childCount; x++) {
			GameObject go = grid31.transform.GetChild(x).gameObject;
			GameObject.Destroy(go);
			grid31.repositionNow = true;
		}

        if(signProm.rewards != null) {
            for(int i = 0; i < signProm.rewards.Length; i++) {
                NoticeInfoItem item = NoticeInfoItem.CreateIcon(signItemGrid.gameObject);

                UIDragScrollView dragView = item.GetComponent<UIDragScrollView>();
                dragView.enabled = false;

                // yilingqu is set before SetData, while kelingqu is read only after it.
                if(signProm.gottenRewards != null && signProm.gottenRewards.Contains(signProm.rewards[i].getLabel())) {
					item.yilingqu = true;
				}
				item.onClick += onClickTakePrizeBtn;
				item.SetData(signProm.rewards[i], i);
                item.promotionLable = signProm.label;

                // Any item that is kelingqu but not yilingqu marks the week as having a reward to
                // take.
                if(!item.yilingqu && item.kelingqu) {
                    signedWeek = false;
                }

                item.dragView.scrollView = scrollView;

                itemList.Add(item);
            }

            grid31.Reposition();
            
            signItemGrid.Reposition();

            StartCoroutine(delayReset());

            
        };
    }
    /// <summary>
    /// Resets the scroll view half a second after the grids are repositioned.
    /// </summary>
    private IEnumerator delayReset() {
        yield return new WaitForSeconds(0.5f);
        scrollView.ResetPosition();
    }

    /// <summary>
    /// Flags return to true before either list is rebuilt; the monthly request is sent even when
    /// the promotion result is empty, and only the first Promotion is built.
    /// </summary>
    private void viewPromotionCallback(Result re) {
        signedWeek = true;
        signedMonth = true;
        PlayerAction.viewMonthlyRegister(new HttpCommand.success(viewMonthlyRegisterCallback));
        if(re == null || re.objects == null || re.objects.Length == 0)
            return;
        object obj;
        for(int i = 0; i < re.objects.Length; i++) {
            obj = re.objects[i];
            if(obj is Promotion) {
                init(obj as Promotion);
                break;
            }
        }

    }

    private void viewMonthlyRegisterCallback(Result r) {
        if(r == null || r.objects == null || r.objects.Length == 0) {
            return;
        }
        // Each MonthlyRegister in the result adds its items; the last one found stays in
        // localMoRe.
        for(int i = 0; i < r.objects.Length; i++) {
            MonthlyRegister monRe = r.objects[i] as MonthlyRegister;
            if(monRe != null) {
                localMoRe = monRe;
                // buqianAttribute is created in init, so it is set only when the promotion result
                // held a Promotion.
                if(buqianAttribute != null) {
                    buqianAttribute.setAmount(localMoRe.replenishSignPrice);
                }
                label31.text = string.Format(StringConstants.MONTH_TOTAL_SIGN, localMoRe.totalRegisterDays);
                shengyuBuqian.text = StringConstants.LAST_RE_SIGN_TIME + localMoRe.restReplenishSignTimes + "[-]";
                // Split drops brace, comma, quote and colon marks, and non-empty tokens alternate
                // key then value, so {'3':'2','10':'5'} gives idList 3, 10 and adValue 2, 5.
                char[] arr = new char[] { '{', ',', '}', '\'', ':' };
                string[] temp = localMoRe.monthlyRewardModSetting.Split(arr);
                List<string> idList = new List<string>();
                List<string> adValue = new List<string>();
                bool mark = true;
                int adFlag = 0;
                for(int z = 0; z < temp.Length; z++) {
                    if(temp[z] != string.Empty) {
                        if(mark) {
                            idList.Add(temp[z]);
                            mark = false;
                        } else {
                            adValue.Add(temp[z]);
                            mark = true;
                        }
                    }
                }
                // The grey buqian overlay is only ever shown here, never hidden.
                if(localMoRe.restReplenishSignTimes <= 0) {
                    buqianHuiSe.gameObject.SetActive(true);
                }
                if(monRe.dailyRewards != null) {
                    for(int j = 0; j < monRe.dailyRewards.Length; j++) {
                        NoticeInfoItem item = NoticeInfoItem.CreateIcon(grid31.gameObject);
                        // Only the current key is compared, so keys must rise in day order: with
                        // the lists above, day 3 gets 2, day 10 gets 5, and adFlag then stays on
                        // the last key.
                        if(adFlag < adValue.Count && (j + 1).ToString() == idList[adFlag]) {
                            item.amendValue = adValue[adFlag];
                            if(adFlag < idList.Count - 1) {
                                adFlag++;
                            }
                        }
                        item.vipDouble = monRe.dailyRewards[j].vipLevelForTwice;
                        // With totalRegisterDays 4, items 0 to 3 get the plain sprite, item 4
                        // onward the high one, and item 4 shows blueCurrent when rewardAble is
                        // set.
                        if(j < localMoRe.totalRegisterDays) {
                            item.monthHighSprite = false;
                        } else {
                            item.monthHighSprite = true;
                            if(j == localMoRe.totalRegisterDays && localMoRe.rewardAble) {
                                item.blueCurrent.gameObject.SetActive(true);
                            }
                        }
                        item.type = 2;
                        item.SetData(monRe.dailyRewards[j]);
                    }
                }
            }
        }
        grid31.Reposition();

        // signedMonth drops only when the register says a reward can be taken.
        if(localMoRe != null && localMoRe.rewardAble) {
            signedMonth = false;
        }

        refreshRedPointStatus();
    }

    private void onClickTakePrizeBtn(GameObject go) {
        NoticeInfoItem noticeInfo = go.GetComponent<NoticeInfoItem>();
        if(noticeInfo == null) {
            return;
        }
        // Items that are yilingqu, or not kelingqu, send no request.
        if(noticeInfo.yilingqu || !noticeInfo.kelingqu) {
            return;
        }
        PromotionAction.takePromotionPrize(noticeInfo.promotionLable, noticeInfo.localLootTable.getLabel(), new HttpCommand.success(takePrizeCallBack));
    }

    /// <summary>
    /// An empty result stops here; otherwise the promotion reloads and the award panel opens,
    /// closing through fanhui on a background tap.
    /// </summary>
    private void takePrizeCallBack(Result re) {
        if(re == null || re.objects == null || re.objects.Length == 0)
            return;
        PromotionAction.viewPromotion("PROMOTION_SEVEN_CONTINUAL_LOGIN", new HttpCommand.success(viewPromotionCallback));
        MissionAwardUI missionAwardUI = UIUtil.createComponentUI("MissionAwardUI", null, true) as MissionAwardUI;
        missionAwardUI.deleteUibg = false;
        missionAwardUI.setShowChestData(re, StringConstants.DAILY_SIGN_PACKAGE, "huo_de_jiang_li");
        UIUtil.addBGCB(missionAwardUI.gameObject, missionAwardUI.fanhui);
    }

    public void qiandaoButton() {
        if(localMoRe == null) {
            return;
        }
        // Sends the sign request only when rewardAble is set; otherwise shows a tip.
        if(localMoRe.rewardAble) {
            PlayerAction.registerLoginForReward(new HttpCommand.success(registerLoginForRewardCallback));
        } else {
            TipUtil.createInfoTip(StringConstants.TODAY_SIGNED);
        }
    }

    public void buqianButton() {
        if(localMoRe == null) {
            return;
        }
        // buqian is refused while rewardAble is true and once restReplenishSignTimes reaches zero;
        // both requests share the sign callback.
        if(localMoRe.rewardAble) {
            TipUtil.createInfoTip(StringConstants.TODAY_NOT_SIGN_USE_RE_SIGN);
            return;
        }

        if(localMoRe.restReplenishSignTimes > 0) {
            PlayerAction.replenishRegister(new HttpCommand.success(registerLoginForRewardCallback));
        } else {
            TipUtil.createInfoTip(StringConstants.TODAY_RE_SIGN_TIME_FINISH);
        }
    }

    /// <summary>
    /// Shared by sign and buqian; reloading the promotion also reloads the monthly register through
    /// viewPromotionCallback.
    /// </summary>
    public void registerLoginForRewardCallback(Result r) {

        PromotionAction.viewPromotion("PROMOTION_SEVEN_CONTINUAL_LOGIN", new HttpCommand.success(viewPromotionCallback));
        MissionAwardUI missionAwardUI = UIUtil.createComponentUI("MissionAwardUI", null, true, false, null) as MissionAwardUI;
        missionAwardUI.deleteUibg = false;
        missionAwardUI.setShowChestData(r, StringConstants.DAILY_SIGN_PACKAGE, "huo_de_jiang_li");
        UIUtil.addBGCB(missionAwardUI.gameObject, missionAwardUI.fanhui);
    }



    public void onClickCloseBtn() {
        UIUtil.removeUI(gameObject);
        showSignUI = false;
    }

    private void refreshRedPointStatus() {
        // Clear only when both the week and the month report nothing left to take.
        signed = signedWeek && signedMonth;
    }
}
