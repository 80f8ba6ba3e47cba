/*
 * Acts as a language button. Each click writes the PlayMaker global int yuyan_kongzhi from the
 * Inspector-set languageState, 0 for Chinese and 1 for English. It then asks AchievementManager
 * and DatingManager to rebuild their displays, so text read through Global.getLocalInfo uses the
 * new value.
 */
using ProtoBuf;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using HutongGames.PlayMaker;

public class AchievementState : MonoBehaviour
{

    public LanguageState languageState;
    private Button btn_language;

    // Use this for initialization
    void Start()
    {
        btn_language = GetComponent<Button>();
        btn_language.onClick.AddListener(OnBtnClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnBtnClick()
    {
        FsmVariables gvs = PlayMakerGlobals.Instance.Variables;
        FsmInt yuyan_value = (FsmInt)gvs.GetVariable("yuyan_kongzhi");
        // Any languageState other than these two leaves yuyan_kongzhi unchanged, but the refresh
        // calls below still run.
        switch(languageState)
        {
            case LanguageState.Chinese:
                yuyan_value.Value = 0;
                break;
            case LanguageState.English:
                yuyan_value.Value = 1;
                break;
        }

        Singleton<game.achievement.AchievementManager>.Instance.initUI();
        DatingManager.GetInstance().CardGroupLvUpdate();
        DatingManager.GetInstance().Rankshow();
    }
}
