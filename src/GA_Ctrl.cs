/*
 * Static wrappers that turn gameplay and UI moments into analytics events, each forwarding a fixed
 * category, action and label to AnalyticsCtrl.PostEvent. Booleans and numbers become text by
 * string concatenation, so a state arrives as True or False and an integer as its decimal digits.
 * The class keeps no state, and callers decide when each event is sent.
 */
using UnityEngine;

public class GA_Ctrl{
    //分享点击
    public static void click_Share()
    {
        AnalyticsCtrl.PostEvent("HomeScreen", "Click", "Share");
    }
    //皮肤制点击
    public static void click_Skin()
    {
        AnalyticsCtrl.PostEvent("HomeScreen", "Click", "Shop");
    }
    //设置点击
    public static void click_Set()
    {
        AnalyticsCtrl.PostEvent("HomeScreen", "Click", "Set");
    }
    //签到点击， state签到状态，点击到达页面时true，领取奖励后为false
    public static void click_Signin(bool state)
    {
        // The same method is called both on reaching the page and after claiming, and the state
        // label tells the two apart.
        AnalyticsCtrl.PostEvent("HomeScreen", "Signin", "" + state);
    }
    //模式点击，点击的模式信息
    public static void click_Mode(string mode)
    {
        AnalyticsCtrl.PostEvent("HomeScreen", "Mode", mode);
    }
    //礼包点击，state视频广告加载状态，视频播放广告完成后发送
    public static void click_Gift(bool state)
    {
        AnalyticsCtrl.PostEvent("HomeScreen", "Gift", "" + state);
    }
    //挑战任务点击,任务id， state 广告加载状态
    public static void click_Challenge(string ChallengeID, bool state)
    {
        // The challenge id becomes the action, so each challenge is reported separately under one
        // category.
        AnalyticsCtrl.PostEvent("Challenge/Quest", ChallengeID, "" + state);
    }
    //首次游戏死亡次数
    public static void FirstGamePlayNumber(int FirstDieTime)
    {
        AnalyticsCtrl.PostEvent("GamePlay", "FirstGamePlayNumber", "" + FirstDieTime);
    }
    //首次击中进入主页时间
    public static void PlayFirstHomeScreen(float FirstHomeScreen)
    {
        AnalyticsCtrl.PostEvent("GamePlay", "FirstHomeScreen", "" + FirstHomeScreen);
    }
    //皮肤解锁，state皮肤状态，ui上点击解锁按钮时，奖励发放后发送
    public static void click_SkinBuy(string SkinID, bool state)
    {
        AnalyticsCtrl.PostEvent("SkinBuy", SkinID, "" + state);
    }
    //皮肤解锁，state皮肤状态，ui上点击解锁按钮时，广告加载成功后发送
    public static void click_SkinBuyWatchAd(string SkinID, bool state)
    {
        // The prefix yields labels such as DemovideowatchTrue, which keeps these apart from
        // click_SkinBuy events sharing the SkinBuy category and skin id.
        AnalyticsCtrl.PostEvent("SkinBuy", SkinID, "Demovideowatch" + state);
    }
    //无尽关卡死亡时间和得分
    public static void EndlessLevelPlayTimeORHitScore(int DieTime, int HitScore)
    {
        // Both numbers are sent as text: a death time of 45 and a score of 120 give action "45"
        // and label "120".
        AnalyticsCtrl.PostEvent("EndlessLevelTime", "" + DieTime, "" + HitScore);
    }
    //复活ui上点击加载按钮时发送
    public static void Fuhuo_VideoLoaded(bool state)
    {
        AnalyticsCtrl.PostEvent("ReviveScreen", "ScreenReviveLoaded", "" + state);
    }
    //出现复活界面时发送
    public static void Fuhuo_InterADShow(bool state)
    {
        AnalyticsCtrl.PostEvent("ReviveScreen", "InterAdShow", "" + state);
    }
    //复活界面继续点击
    public static void Fuhuo_ContinueClick()
    {
        AnalyticsCtrl.PostEvent("ReviveScreen", "Click", "ContinueClick");
    }
    //复活界面视频复活点击
    public static void Fuhuo_VideoWatchClick()
    {
        AnalyticsCtrl.PostEvent("ReviveScreen", "Click", "ReviveWatchClick");
    }
    //死亡界面，广告加载情况
    public static void JieSuan_VideoLoaded(bool state)
    {
        AnalyticsCtrl.PostEvent("SettlementScreen", "SettlementScreenVideoLoaded", "" + state);
    }
    //死亡界面，视频奖励领取发送
    public static void JieSuan_VideoWatchClick()
    {
        AnalyticsCtrl.PostEvent("SettlementScreen", "Click", "VideoWatchClick");
    }
    //死亡界面，礼包点击发送
    public static void JieSuan_GiftClick()
    {
        AnalyticsCtrl.PostEvent("SettlementScreen", "Click", "GiftClick");
    }
    //死亡界面，回到主页
    public static void JieSuan_GoHomeClick()
    {
        AnalyticsCtrl.PostEvent("SettlementScreen", "Click", "GoHomeClick");
    }
    //死亡界面，重新开始
    public static void JieSuan_RestarClick()
    {
        AnalyticsCtrl.PostEvent("SettlementScreen", "Click", "RestarClick");
    }
    //评价页面，选择是点击
    public static void click_Evaluationpage_Yes(float GameTime,int BestScore)
    {
        // Each value is joined to its name, so a GameTime of 12.5 and a BestScore of 30 give
        // "GameTime12.5" and "BestScore30".
        AnalyticsCtrl.PostEvent("Evaluationpage_yes", "GameTime"+GameTime, "BestScore"+BestScore);
    }
    //评价页面，选择否点击
    public static void click_Evaluationpage_No(float GameTime, int BestScore)
    {
        AnalyticsCtrl.PostEvent("Evaluationpage_No", "GameTime" + GameTime, "BestScore" + BestScore);
    }
    //皮肤分享
    public static void click_skinshare(bool state)
    {
        AnalyticsCtrl.PostEvent("Sharescene", "skinshare", "" + state);
    }
    //排行榜分享
    public static void click_rankshare(bool state)
    {
        AnalyticsCtrl.PostEvent("Sharescene", "rankshare", "" +state);
    }
    //模式玩家数量
    public static void PlayerCount(string mode,int count)
    {
        // The mode is the action and the player count the label, so counts for different modes
        // stay separate.
        AnalyticsCtrl.PostEvent("PlayerCount", mode, ""+count);
    }
    //发送老用户开启游戏
    public static void OpenGame()
    {
        // Only the category carries meaning here; action and label are both empty.
        AnalyticsCtrl.PostEvent("OpenGame", string.Empty, string.Empty);
    }
    //发送 进入游戏（过场广告后）发送
    public static void EnterGame()
    {
        AnalyticsCtrl.PostEvent("EnterGame", string.Empty, string.Empty);
    }

    //关卡，关卡数，关卡状态输 赢
    public static void Level(int level,bool state)
    {
        // The level number is the action, and the win or loss state is the True or False label.
        AnalyticsCtrl.PostEvent("Level", "" + level, "" + state);
    }

}
