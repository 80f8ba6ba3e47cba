/*
 * Spawns prompt popups from UI asset bundles. Each method instantiates a named prefab under the
 * given parent and resets its local scale and position. It then writes the localized text for key
 * into the prefab's PlayMaker string variable wenzi_neirong and sends the kaiqi event.
 */
using UnityEngine;

namespace game.UI
{
    class pop : Singleton<pop>
    {
        public void initRoutishi(Transform parent, string key)
        {
            GameObject prefab = GameObject.Instantiate(LoadResourcesUtils.GetInstance().loadAssetBundlesUI("ruotishi_UI"));
            prefab.transform.SetParent(parent);
            prefab.transform.localScale = new Vector3(1f, 1f, 1f);
            // Scale and position are reset after SetParent so the popup sits at the parent's
            // origin at unit scale, whatever transform the parent has.
            prefab.transform.localPosition = new Vector3(0, 0, 0);

            PlayMakerFSM fsmObject = prefab.GetComponent<PlayMakerFSM>();
            HutongGames.PlayMaker.FsmVariables fsmVariables = fsmObject.FsmVariables;
            HutongGames.PlayMaker.FsmString fWenziNeirong = (HutongGames.PlayMaker.FsmString)fsmVariables.GetVariable("wenzi_neirong");
            fWenziNeirong.Value = Global.GetInstance().getLocalInfo(key);

            // The text variable is filled before kaiqi is sent, so the FSM already holds the
            // localized text when it reacts to the event.
            fsmObject.SendEvent("kaiqi");
        }


        public void initQueren_tishi(Transform parent, string key)
        {
            GameObject prefab = GameObject.Instantiate(LoadResourcesUtils.GetInstance().loadAssetBundlesUI("queren_tishi_UI"));
            // Gives the instance the plain name queren_tishi_UI instead of Unity's default clone
            // name.
            prefab.name= "queren_tishi_UI";
            prefab.transform.SetParent(parent);
            prefab.transform.localScale = new Vector3(1f, 1f, 1f);
            prefab.transform.localPosition = new Vector3(0, 0, 0);

            PlayMakerFSM fsmObject = prefab.GetComponent<PlayMakerFSM>();
            HutongGames.PlayMaker.FsmVariables fsmVariables = fsmObject.FsmVariables;
            HutongGames.PlayMaker.FsmString fWenziNeirong = (HutongGames.PlayMaker.FsmString)fsmVariables.GetVariable("wenzi_neirong");
            fWenziNeirong.Value = Global.GetInstance().getLocalInfo(key);

            fsmObject.SendEvent("kaiqi");
        }
    }
}
