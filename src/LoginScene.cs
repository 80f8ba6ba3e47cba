using ProtoBuf;
using UnityEngine;

public class LoginScene : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Passes the string "login", whereas the other scenes pass a MapEnum value.
        Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.SceneEnter, "login");
    }

    // Update is called once per frame
    void Update() 
    {
    }
}
