using UnityEngine;

public class Client : MonoBehaviour
{
    void Start()
    {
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
    }
}
