/// <summary>
/// 赛场类型
/// </summary>
public enum ArenaType
{
    StageMode,
    EndlessMode,
}

/// <summary>
/// 事件key
/// </summary>
public enum EventKey
{
    GameEnterArena,
    GameClearing,
    GameContinue,
    ReturnToTheHall,
    UpDatePackage,
    UpDateDailyBonus,
}

/// <summary>
/// 礼包状态
/// </summary>
public enum GiftState
{
    AbleToGet,
    AlreadyGet,
    NotGet,
}

/// <summary>
/// 窗口id; WindowManage loads each window from the layout GameWindow/&lt;id&gt;.
/// </summary>
public enum WindowID
{
    HallUI,
    ClearingUI,
    RiseAgainUI,
    SetingUI,
    StoreUI,
    DailyBonusUI,
    TaskAwardUI,
    OnlineGift,
    ShowGiftUI,
    PraiseUI,
    PromotedUI,
}
