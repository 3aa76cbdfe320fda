/*
 * Implements the hooks on iOS with native functions linked into the app through
 * DllImport("__Internal"). Pay only records the pending payment and refuses a new one until
 * PayEnd. The device ID comes from the native side and is cached, and vibration uses
 * Handheld.Vibrate, which ignores the requested duration.
 */
using UnityEngine;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

public class GamePluginIOS : GamePlugin
{
    [DllImport("__Internal")]
    private static extern void _Pay(string _exorderno, int _waresid, int _price);
    [DllImport("__Internal")]
    private static extern void _Pay(string _exorderno);
    [DllImport("__Internal")]
    private static extern string _GetUID();
    [DllImport("__Internal")]
    private static extern void _Vibrator(int milliseconds);

    public override void Pay(int Id)
    {
        if(isPaying)
        {
            return;
        }
        isPaying = true;
        payId = Id;
    }

    public override string GetUDID()
    {
        if (UUID == string.Empty)
        {
            UUID = _GetUID();
        }
        return UUID;
    }

    public override void Vibrator(long milliseconds)
    {
        Handheld.Vibrate();
    }
}
