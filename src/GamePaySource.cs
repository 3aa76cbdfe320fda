/// <summary>
/// 支付渠道, 值与 Umeng.GA.PaySource 一致
/// </summary>
public enum GamePaySource
{
    移动 = 5,
}
