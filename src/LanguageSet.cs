/*
 * Runs once at scene start to pick the starting language. It reads LANGUAGE_JUDGMENT_V from the
 * first PlayMaker FSM on the object named yuyan_chushihua. When that value is 0, it sets the
 * global yuyan_kongzhi to 0 for any Chinese system language and to 1 for every other language.
 */
using ProtoBuf;
using UnityEngine;
using HutongGames.PlayMaker;

public class LanguageSet : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        SetLanguage();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void SetLanguage()
    {
        GameObject go = GameObject.Find("yuyan_chushihua");
        // Only the first FSM is read. The object must exist and carry at least one FSM, or the
        // lines below throw.
        PlayMakerFSM[] fsms = go.GetComponents<PlayMakerFSM>();
        FsmVariables fvs = fsms[0].FsmVariables;
        FsmInt judgment_value = (FsmInt)fvs.GetVariable("LANGUAGE_JUDGMENT_V");

        // A nonzero judgment value leaves yuyan_kongzhi untouched.
        if(judgment_value.Value == 0)
        {
            Debug.Log("language=" + Application.systemLanguage.ToString());

            FsmVariables gvs = PlayMakerGlobals.Instance.Variables;
            FsmInt yuyan_value = (FsmInt)gvs.GetVariable("yuyan_kongzhi");

            if (Application.systemLanguage.Equals(SystemLanguage.Chinese) || Application.systemLanguage.Equals(SystemLanguage.ChineseSimplified) || Application.systemLanguage.Equals(SystemLanguage.ChineseTraditional))
            {
                yuyan_value.Value = 0;
            }
            else
            {
                yuyan_value.Value = 1;
            }
        }
    }


}
