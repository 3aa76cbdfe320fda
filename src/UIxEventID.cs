/// <summary>
/// UI event ids 0 to 6 in declared order, with Open as 0.
/// </summary>
public enum UIxEventID
{
    Open, Close, OK, Exit, Next, NO , Start
}
