/*
 * Registers listeners and opens the server socket when the component starts, then closes the
 * socket before unregistering listeners when it is destroyed.
 */
using UnityEngine;

public class Client : MonoBehaviour
{
    void Start()
    {
        Singleton<listener.ListenerManager>.Instance.registListener();
        Connect();
    }

    void Update() {

    }

    void Connect()
    {
        SocketManager.Instance.Connect(GameConst.IP, GameConst.Port);
    }

    public void close()
    {
        SocketManager.Instance.Close();
    }

    void OnDestroy()
    {
        close();
        // Unregistering runs after close().
        Singleton<listener.ListenerManager>.Instance.unregistListener();
    }
}
