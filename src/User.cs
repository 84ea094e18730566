/*
 * Player save data kept in public fields, loaded once from PlayerPrefs under the prefix user and
 * written back by most setters through PlayerPrefsExtend. Loading overwrites every int field with
 * its stored value, or 0 when none was saved, so the -1000 initializers are replaced and a 0 marks
 * a value never saved. Several getters map that 0 to a default. checkLoginDay keeps a login time
 * stamp and resets the daily flags when the calendar day changes.
 */
using System;

public class User
{


    static User _manage = null;

    public static User Manage
    {
        get
        {
            if (_manage == null)
            {
                // Loaded on first access only; later changes live in this object until a save
                // writes them back.
                _manage = PlayerPrefsExtend.GetValue<User>("user");
            }
            return _manage;
        }
    }


    /// <summary>
    /// Writes the Manage instance, whichever object this is called on.
    /// </summary>
    public void saveData()
    {
        PlayerPrefsExtend.Save("user", Manage);
    }

    public int PreviousRecord;

    public string name = string.Empty;




    public string Name
    {
        get
        {
            return name;
        }
        // Saves at once; an empty name is not written, so the earlier stored name remains.
        set
        {
            name = value;
            saveData();
        }
    }





    public int _gem = -1000;

    public int Gem
    {
        get
        {
            return _gem;
        }

    }

    /// <summary>
    /// Takes the new total, not a delta, and saves it; a negative total is not written, so the
    /// previous stored one remains.
    /// </summary>
    public void changeGem(int value)
    {
        _gem = value;
        saveData();
    }


    public int GameNum = -1000;

    public int GameNum_Less = -1000;//消除关卡

    public int GameNum_Level = -1000;//等级关卡

    public int StageMaxScore = -1000;

    public int EndlessScore = -1000;


    public int _arenaLevel = -1000;

    public int ArenaLevel
    {
        get
        {
            // 0 or below reads as 1; the setter saves.
            if (_arenaLevel <= 0)
            {
                return 1;
            }
            return _arenaLevel;
        }
        set
        {
            _arenaLevel = value;
            PlayerPrefsExtend.Save("user", Manage);
        }
    }




    #region Skin and tailing

    public int _useSkin = -1000;

    public int UseSkin
    {
        get
        {
            // An unsaved 0 becomes skin 3001 in memory and is written at the next save.
            if (_useSkin == 0)//新用户 || 没换过皮肤
            {
                _useSkin = 3001;
            }
            return _useSkin;
        }
        set
        {
            _useSkin = value;
            PlayerPrefsExtend.Save("user", Manage);
        }
    }

    public string skins = string.Empty;

    /// <summary>
    /// Owned skin ids are joined by '+', e.g. "3001+3005"; an empty list is seeded with 3001 and
    /// saved.
    /// </summary>
    string _Skins
    {
        get
        {
            if (string.IsNullOrEmpty(skins))
            {
                skins = "3001";
                PlayerPrefsExtend.Save("user", Manage);
            }
            return skins;
        }
    }

    public int[] UserSkinArray
    {
        get
        {
            // Parsed anew on every read: "3001+3005" gives {3001, 3005}; int.Parse throws on a
            // part that is not a number.
            string[] str = _Skins.Split('+');
            int[] skinAry = new int[str.Length];

            for (int i = 0; i < skinAry.Length; i++)
            {
                skinAry[i] = int.Parse(str[i]);
            }
            return skinAry;
        }
    }

    public void addSkin(int skinId)
    {
        // isSame ends true only when skinId is not yet owned: with "3001", addSkin(3005) stores
        // "3001+3005" and addSkin(3001) changes nothing.
        bool isSame = true;
        for (int i = 0; i < UserSkinArray.Length; i++)
        {
            if (UserSkinArray[i].Equals(skinId))
            {
                isSame = false;
                break;
            }
        }

        if (isSame)//不相同才保存
        {
            skins = _Skins + "+" + skinId;
            PlayerPrefsExtend.Save("user", Manage);
        }
    }

    public int _useTailing = -1000;
    public int UseTailing
    {
        get
        {
            // An unsaved 0 becomes tailing 101.
            if (_useTailing == 0)
            {
                _useTailing = 101;
            }
            return _useTailing;
        }

        set
        {
            _useTailing = value;
            PlayerPrefsExtend.Save("user", Manage);
        }
    }

    #endregion



    /// <summary>
    /// 首次通关判断
    /// </summary>
    public int firstLogin;
    /// <summary>
    /// True while firstLogin is 0; assigning either true or false sets 1000 and saves, so any
    /// assignment turns the flag off.
    /// </summary>
    public bool isFirstLogin
    {
        get
        {
            return firstLogin == 0;
        }
        set
        {
            firstLogin = 1000;
            PlayerPrefsExtend.Save("user", Manage);
        }

    }

    /// <summary>
    /// 每日死亡首次通关判断
    /// </summary>
    public int _firstDieForEveryDay;
    /// <summary>
    /// Same pattern; checkLoginDay sets the field back to 0 on a new day.
    /// </summary>
    public bool firstDieForEveryDay
    {
        get
        {
            return _firstDieForEveryDay == 0;
        }
        set
        {
            _firstDieForEveryDay = 1000;
            PlayerPrefsExtend.Save("user", Manage);
        }
    }

    public int _refreshRecordForEveryDay;
    public bool refreshRecordForEveryDay
    {
        get
        {
            return _refreshRecordForEveryDay == 0;
        }
        set
        {
            _refreshRecordForEveryDay = 1000;
            PlayerPrefsExtend.Save("user", Manage);
        }
    }


    public int showGiftvideo = -1000;
    public int ShowGiftvideo
    {
        get
        {
            return showGiftvideo;
        }
        set
        {
            showGiftvideo = value;
            PlayerPrefsExtend.Save("user", Manage);
        }
    }

    #region  DailyBonus
    public string DailyBonusTime = string.Empty;

    /// <summary>
    /// Stores now plus cdTime seconds as local-format text without saving; a later save writes it.
    /// </summary>
    public void setDailyBonusTime(float cdTime)
    {
        //cdTime为秒
        DailyBonusTime = DateTime.Now.AddSeconds(cdTime).ToString();
    }

    public int _dailyBonusId = -1000;

    public int DailyBonusId
    {
        get
        {
            // 0 or below reads as 1; the setter does not save.
            if (_dailyBonusId <= 0)
            {
                return 1;
            }
            return _dailyBonusId;
        }
        set
        {
            _dailyBonusId = value;
        }
    }
    #endregion


    #region PackageData

    /// <summary>
    /// 大礼包
    /// </summary>
    public string PackageTime = string.Empty;

    public int _packageId = -1000;

    public int PackageId
    {
        get
        {
            return _packageId;
        }
        set
        {
            _packageId = value;
        }
    }

    public void setPackageTime(float cdTime)
    {
        // A never-saved PackageId loads as 0, so the first call makes it 1.
        PackageId += 1; //累计刷新记录

        PackageTime = DateTime.Now.AddSeconds(cdTime).ToString();

        saveData();
    }
    #endregion

    #region TaskData
    public int _taskId = -1000;

    public int TaskId
    {
        get
        {
            if (_taskId.Equals(0))
            {
                _taskId = 1;
            }
            return _taskId;
        }
        set
        {
            _taskId = value;
        }
    }
    #endregion


    public int _gameIntervalNum = -1000;

    /// <summary>
    /// 记录间隔游戏次数
    /// </summary>
    public int GameIntervalNum
    {
        get
        {
            return _gameIntervalNum;
        }
        set
        {
            _gameIntervalNum = value;
        }
    }

    public int RefreshRecord = -1000; //刷新记录+



    /// <summary>
    /// 关卡未通关  记录关卡
    /// </summary>
    public int LastNotPlay = -1000;


    /// <summary>
    /// 无限唱歌模式
    /// </summary>
    public int SinglePassMaxNum = -1000;    // 单次通关最高连续生命的数量
    public int RiseAgainCount = -1000;    // 在发光的情况下复活的次数
    public int ThroughObstacles = -1000; // 穿过障碍的次数

    /// <summary>
    /// 登录时间
    /// </summary>
    public string loginTime = string.Empty;

    public void checkLoginDay()
    {
        if (string.IsNullOrEmpty(loginTime))  //刷新次数归零
        {
			// First run: sets the interval count to 5 and stamps the login time.
			GameIntervalNum = 5;
			loginTime = DateTime.Now.ToString();
        }
        else
        {
            DateTime dtm = Convert.ToDateTime(loginTime);
            DateTime dtm1 = DateTime.Now;

            // Duration makes the gap positive whichever time is later.
            TimeSpan gap = (dtm - dtm1).Duration();

            // The stamp moves after a full day or on a new day below, and never while the clock is
            // behind it.
            if (dtm1 > dtm && gap.Days >= 1)  //刷新回看次数
            {
				loginTime = DateTime.Now.ToString();
            }


            if (dtm1 > dtm)   //刷新次数归零
            {
                // A new day means the day of month or the month differs: a stamp at 31 Jan 23:00
                // and now at 1 Feb 00:10 resets the flags although less than a day has passed.
                if (dtm1.Day != dtm.Day || dtm1.Month != dtm.Month)
                {
                    PackageId = 1;
                    // 0 makes ToDayIsShowPraise, firstDieForEveryDay and refreshRecordForEveryDay
                    // read true again.
                    _ToDayIsShowPraise = 0;
                    _firstDieForEveryDay = 0;
                    _refreshRecordForEveryDay = 0;
                    loginTime = DateTime.Now.ToString();
                }


            }
        }

        // Saves on every call, first run included.
        PlayerPrefsExtend.Save("user", Manage);
    }





    public int _refusedToNumber = -1000;

    public int RefusedToNumber
    {
        get
        {
            return _refusedToNumber;
        }
        set
        {
            // The assigned value is ignored; each assignment adds 1 to the counter, e.g. a loaded
            // 0 becomes 1.
            _refusedToNumber++;
            PlayerPrefsExtend.Save("user", Manage);
        }
    }


    /// <summary>
    /// The 1000 initializer is overwritten on load too, so a never-saved field loads as 0 and reads
    /// true.
    /// </summary>
    public int _ToDayIsShowPraise = 1000;
    public bool ToDayIsShowPraise
    {
        get
        {
            return _ToDayIsShowPraise == 0;
        }
        set
        {
            _ToDayIsShowPraise = 1000;
            PlayerPrefsExtend.Save("user", Manage);
        }
    }

    public int _Operate = -1000;
    public int Operate
    {
        get
        {
            // 0 reads as 5 without being stored.
            if (_Operate == 0)
            {
                return 5;
            }
            return _Operate;
        }
        set
        {
            _Operate = value;
            PlayerPrefsExtend.Save("user", Manage);
        }
    }

}
