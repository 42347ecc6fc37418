/// <summary>
/// Values 0 to 10 are explicit and unique. New entries should take the next free number.
/// </summary>
public enum PromotionType
{
    FIRST_RECHARGE = 0, //首充
    LARGE_AMOUNT_RECHARGE = 1, //大额充值
    CONTINUAL_LOGIN = 2, //远征活动
    CUMULATIVE_RECHARGE = 3, //累充有礼	充值累计达到设定的值
    SCORE_RANKING = 4, //积分排行
    CUMULATIVE_SPENDING = 5, //累消有礼	消费累计达到设定的值
    FEATURE_SWITCH = 6, //开服活动	时间和开服天数满足设定条件
    CUMULATIVE_LOGIN = 7, //累计登录	登录天数满足设定条件
    DAILY_LOGIN = 8, //每日登录	每日登录可获得，（1）累计天数达到要求则大奖开启（2）时间满足要求后即可领，并计入累计天数
    MONTHLY_REGISTER = 9, //月卡截止时间	月卡截止时间
    CONTINUAL_SEVEN_DAYS_LOGIN = 10,
}
