using System.Net.NetworkInformation;
using engine.events;
using engine.unity;

/// <summary>
/// Whether the device has a network connection, checked once a second.
/// </summary>
public class CheckInternetConnectionController : MonoSingleton<CheckInternetConnectionController>
{
    public bool IsOnline { get; private set; }

    protected override void Init()
    {
        Check();
        MainUpdateOneSecond.GlobalSubscribe(Check, false);
    }

    protected override void OnDestroy()
    {
        MainUpdateOneSecond.GlobalUnsubscribe(Check);
        base.OnDestroy();
    }

    private void Check()
    {
        IsOnline = NetworkInterface.GetIsNetworkAvailable();
    }
}
