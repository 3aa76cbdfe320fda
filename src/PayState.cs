/// <summary>
/// Payment states numbered in declared order, from START at 0 to INIT_FAILD at 5.
/// </summary>
public enum PayState
{
    START,
    SUCCESS,
    FAILD,
    CANCEL,
    INIT_SUCCESS,
    INIT_FAILD,
}
