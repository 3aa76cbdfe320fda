/// <summary>
/// Four SIM kinds numbered from 0, with unknow last at 3.
/// </summary>
public enum SIMType
{
    Dianxin,
    Liantong ,
    Yidong,
    unknow
}
