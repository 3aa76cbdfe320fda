/*
 * Error states; Noting is 0, so it is the enum's default value.
 */
namespace KxTool
{
    public enum ErrorState
    {
        Noting,
        ConnectFail,
        SendFail,
        ReceiveFail,
        GainIDFail
    }


}
