using ProtoBuf;
using UnityEngine;

public class LoginScene : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.SceneEnter, (int)gprotocol.MapEnum.Login);
    }

    // Update is called once per frame
    void Update() 
    {
    }
}
