/// <summary>
/// 奖励来源, 值与 Umeng.GA.BonusSource 一致
/// </summary>
public enum GameBonusSource
{
    开发商赠送 = 2,
}
