/// <summary>
/// Shop items numbered 0 to 11; Count, at 12, equals the item count.
/// </summary>
public enum ShopJewelType
{
    Coinx1 ,
    Coinx2 ,
    Coinx3 ,
    Coinx4 ,
    Powerx1,
    Powerx2,
    Powerx3,
    Powerx4,
    Magnet ,
    Large  ,
    Rainbow,
    AddBall,
    Count  ,
}
