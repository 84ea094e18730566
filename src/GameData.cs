/// <summary>
/// 数据表行
/// </summary>
public class BaseData
{
    public int id;
}

/// <summary>
/// 在线礼包: the wait before it can be claimed, in seconds, and its gems.
/// </summary>
public class PackageData : BaseData
{
    public int waitTime;
    public int AwardNum;
}

/// <summary>
/// 挑战任务: type 1 games played, 2 endless score, 3 arena level, 4 skins owned, 5 longest
/// single pass, 6 revives, 7 obstacles passed; done once the value reaches param.
/// </summary>
public class TaskData : BaseData
{
    public int type;
    public string name;
    public int param;
    public int AwardNum;
}

/// <summary>
/// 每日签到: one row a day.
/// </summary>
public class LoginPackData : BaseData
{
    public string name;
    public int AwardNum;
}

/// <summary>
/// 皮肤: ids from 3001, the default skin.
/// </summary>
public class SkinData : BaseData
{
    public int price;
}
