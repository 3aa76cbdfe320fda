  /// <summary>
  /// Numbers user events in blocks: each block's first member has an explicit value and the members
  /// after it count up by one, so inserting or removing a member shifts every later value in that
  /// block.
  /// </summary>
  public enum UserEventId
    {
//-----------------------------------------------------------------
//------------------- 1-Load Scene 1--------------------------
//-----------------------------------------------------------------
        LoadScene = 1,//加载场景
        Prop_AddTime,
        Prop_AddBall,
        Prop_Magnet,
        Prop_Large,
        Prop_Rainbow,
        Prop_AddCoinBall,
        /// <summary>
        /// With LoadScene at 1, this block runs from 1 to 8, so UI_NextLevel is 8.
        /// </summary>
        UI_NextLevel,//UI界面确认

//-----------------------------------------------------------------
//------------------- 200-Prop 200--------------------------
//-----------------------------------------------------------------
        Prop_Root = 200,
        /// <summary>
        /// PropOpen is 201, one past Prop_Root, and the count continues through AccountOpen at 211.
        /// </summary>
        PropOpen, //展开点球道具许可证
        PropState,//道具当前状态
        PropUnlock,//道具解锁
        SlotState,//道具卡槽当前状态
        SlotUnlock,//道具卡槽解锁

        MoneyOpen,//购买点球道具金币
        MoneyClick,//购买点球道具金币点击事件
        MoneyOk,//购买点球道具金币成功
        PropStartGame,//是否使用点球道具通过该游戏
        RankOpen,//排行榜

        AccountOpen,//结算窗口


//-----------------------------------------------------------------
//------------------ 212-exception 212--------------------------
//-----------------------------------------------------------------
        CreateBomb,//放置炸弹
        /// <summary>
        /// CreateBomb carries on from AccountOpen as 212, matching the heading above, so
        /// Prop_Remove is 213.
        /// </summary>
        Prop_Remove,//回收道具
        Prop_Clear,//清除道具
        Goalin , //进球
        Network,//网络
        Loading,//加载界面
        PaySuccess,//充值成功
        /// <summary>
        /// AddProp is 219; each block must stay below the next root, because C# accepts duplicate
        /// enum values without error.
        /// </summary>
        AddProp,//增加道具数量
//-----------------------------------------------------------------
//------------------- 300-Effect 300--------------------------
//-----------------------------------------------------------------
        Effect_Root = 300,
        Effect_PickBall,//选中小球
        Effect_ShootBall ,//发射小球
        Effect_Goalin,//小球进球
        Effect_DeleteBall,//删除小球
        Effect_Bomb,//爆炸效果
        Effect_Ball_Attracted,//吸铁石效果
        Effect_Ball_Normal ,//普通球
        Effect_Ball_Prop,//道具球
        Effect_Ball_Magnet,//磁铁
        Effect_Ball_Rainbow,//彩虹
        Effect_Ball_Large,//大球
        Effect_Ball_Add1,//生命值小球
        Effect_Ball_Add2,//生命值小球
        Effect_Ball_Add3,//生命值小球
        Effect_Ball_Add4,//生命值小球
        Effect_Ball_Reward,//送球球球
        Effect_Ball_Gold,//送钱球球
        Effect_Ball_AddHeart,//加血球
        Effect_PickToolBall,//拿道具球
        /// <summary>
        /// Effect_PickBall is 301, so this last effect member is 320.
        /// </summary>
        Effect_DeleteToolBall,//带道具球离场
        //-----------------------------------------------------------------
        //----------------------------- Arcade 400-------------------------------------
        //-----------------------------------------------------------------
        Game_Arcade_Start = 400,
        Game_Arcade_Pause,
        Game_Arcade_Ending,
        Game_Arcade_End,
        Game_Arcade_Revive,
        Game_Arcade_Win,
        Game_Arcade_Achieve_Level_Goal,

        /// <summary>
        /// The blank line does not break the count, so Game_Arcade_ComboFail is 407.
        /// </summary>
        Game_Arcade_ComboFail ,
//-----------------------------------------------------------------
//------------------- 500-UI 500--------------------------
//-----------------------------------------------------------------
        UI_Event = 500,
        UI_Coin,
        UI_Jewel,
        /// <summary>
        /// UI_Power ends the enum at 503.
        /// </summary>
        UI_Power,
    }
