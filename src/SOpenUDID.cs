using System;
using System.Net.Sockets;
using UnityEngine;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

public class SOpenUDID
{

#if UNITY_IPHONE
    [DllImport("__Internal")]
    private static extern string GetIphoneADID();

    [DllImport("__Internal")]
    private static extern void BuyProduct(string _s);
#endif

    public static String UDID()
    {
        String macAddress = String.Empty;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
#if UNITY_IPHONE
			return GetIphoneADID();
#endif
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            NetworkInterface[] nis = NetworkInterface.GetAllNetworkInterfaces();
            macAddress = nis[0].GetPhysicalAddress().ToString();
            return macAddress;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            return SystemInfo.deviceUniqueIdentifier;
        }

        return string.Empty;
    }


    public static void toBuyProduct(string _s)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
#if UNITY_IPHONE
            BuyProduct(_s);
#endif
        }
    }
}
