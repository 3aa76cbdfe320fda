using System;
using System.Collections.Generic;

/// <summary>
/// 商店金币数据
/// </summary>
[Serializable]
public class ShopPropData
{
	public GamePropType type;	//类型ID
	public int	countCoin;	//金币数量
	public int	countJewel;	//钻石数量
	public int	buyCoin;	//购买所需金币数量
	public int	buyJewel;	//购买所需钻石数量
	public float	cdTime;	//CD时间
	
	public string	descChinese;	//描述文本
	public string	descEnglish;	//描述文本
}

/// <summary>
/// 商店现金数据
/// </summary>
[Serializable]
public class ShopCashData
{
	public float	cash;	//现金金额
	public int 		Id;			//礼包ID
	public int 		coin;		//金币数量
	public int		jewel;		//钻石数量
	public int		power;		//体力数量
	public GamePropType	prop;	//道具类型
	
	public string 	payCodeYidong;//计费码
	public string 	payCodeDianxing;//计费码
	public string 	payCodeIOS;//计费码
	public int		payNumYidong;// 移动计费次数
}

/// <summary>
/// 钻石兑换商店
/// </summary>
[Serializable]
public class ShopJewelData
{
	public int	jewel;	//钻石数量
	public int	gain;	//兑换数值
}

/// <summary>
/// 道具数据
/// </summary>
[Serializable]
public class PropData
{
	public int id;					//类型ID
	public string	chineseName;	//名字
	public string	englishName;	//名字
	public float	probability;	//概率
	public float	timeCell;		//服务时间
	public float	minTime;		//最小生成时间
	public float	maxTime;		//最大生成时间
}

/// <summary>
/// 章节（练习赛）数据
/// </summary>
[Serializable]
public class LevelData
{
	public int id;					//章节ID
	public string	name;			//章节名称
	public float	timeCell;		//章节时长
	public int		target;			//章节目标
	public string	animation;		//章节动画
	public float	animationSpeed;	//动画速度
	public float	difficulty;		//难度强度
}

/// <summary>
/// 生存赛数据
/// </summary>
[Serializable]
public class SurvivalData
{
	public int id;					//ID
	public int count;				//复活次数
	public float	timePoint;			//时间点
	public float	timeCell;			//增加时间
}

/// <summary>
/// 章节数据
/// </summary>
[Serializable]
public class FancyData
{
	public int		id;			//章节ID
	public int		sceneID;	//场景ID
	public int		coin;		//所需金币主要用于自己购买
	public int		jewel;		//所需钻石号用于自己购买
	public bool		isLock;			//章节是否被锁定仅作用于自己购买
	public string	noteOK_C;		//条件描述完成
	public string	noteNO_C;		//条件描述未完成
	public string	noteOK_E;		//条件描述完成
	public string	noteNO_E;		//条件描述未完成
}

/// <summary>
/// 加载奖励数据
/// </summary>
[Serializable]
public class LoadRewardData
{
	public int		id;			//天数
	public int		coin;		//奖励金币
	public int		jewel;		//奖励钻石
}

/// <summary>
/// 游戏章节记录类
/// </summary>
[Serializable]
public class GameLevel
{
	public List<LevelData> levels;
	public List<PropData> props;
	public GameLevelType key;
	
	public GameLevel(GameLevelType _key) { key = _key; }
}

/// <summary>
/// 章节文件名
/// </summary>
[Serializable]
public class GameLevelFile
{
	public GameLevelType key;
	public string levelFile;
	public string propFile;
}
