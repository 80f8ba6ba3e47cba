// The start's scene part: the engine's side of what Unity's scenes would hold. It creates the
// first scene's objects with the game's own MonoBehaviours on them and attaches each scene's
// scripts when SceneManager loads that scene. Scene art and FSM layouts are engine assets and are
// not written here.
using System;
using game.achievement;
using game.baoku;
using game.crossrank;
using game.fuben;
using game.kapai;
using game.player;
using game.scene;
using game.team;
using game.UI.Localization;
using game.zhandou;
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GameScenes
{
    /// <summary>
    /// Registers the PlayMaker globals before any object exists, and hooks sceneLoaded before the
    /// first scene's scripts are added, so a scene those scripts load is still handled by
    /// OnSceneLoaded.
    /// </summary>
    public static void Install()
    {
        Globals();
        SceneManager.sceneLoaded += OnSceneLoaded;
        BuildFirstScene();
    }

    // The project's PlayMaker globals.
    static void Globals()
    {
        FsmVariables globals = PlayMakerGlobals.Instance.Variables;
        // Seven globals in all: these five ints, then one bool and one GameObject.
        foreach (string name in new[] { "yuyan_kongzhi", "level_cur", "level_max", "gold_ronghe_overall", "gold_balance_world" })
            globals.AddVariable(new FsmInt(name));
        globals.AddVariable(new FsmBool("kapaisuliang_bijiao"));
        globals.AddVariable(new FsmGameObject("xuanzhongka"));
    }

    static void BuildFirstScene()
    {
        GameObject language = new GameObject("yuyan_chushihua");
        // LANGUAGE_JUDGMENT_V goes on this object's own FSM, not into the globals, so only that
        // FSM sees it.
        language.AddComponent<PlayMakerFSM>().FsmVariables.AddVariable(new FsmInt("LANGUAGE_JUDGMENT_V"));
        language.AddComponent<LanguageSet>();
        // keep is true here, so these objects outlive scene loads; LoginScene's object is not kept
        // and goes away with the first scene.
        Attach("SceneController", true, typeof(SceneController), typeof(PlayerController), typeof(KapaiController), typeof(SoilderTeamController), typeof(CrossRankController));
        Attach("ServerStatusUI", true, typeof(ServerStatusUI));
        Attach("Client", true, typeof(Client));
        Attach("LoginScene", false, typeof(LoginScene));
    }

    /// <summary>
    /// Adds the scripts in the order given, so each one's Awake can find the ones before it on the
    /// same object but not the ones after; with no scripts it returns a bare object.
    /// </summary>
    public static GameObject Attach(string name, bool keep, params Type[] scripts)
    {
        GameObject go = new GameObject(name);
        if (keep)
            UnityEngine.Object.DontDestroyOnLoad(go);
        foreach (Type script in scripts)
            go.AddComponent(script);
        return go;
    }

    /// <summary>
    /// Matches on the scene name alone and ignores the load mode; an unlisted name gets no objects,
    /// and each load builds a fresh object that is not kept.
    /// </summary>
    static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Console.WriteLine("[host] scene loaded: " + scene.name);
        switch (scene.name)
        {
            case "LoadingScene": Attach("Loading", false, typeof(Loading)); break;
            case "dating": Attach("dating", false, typeof(game.dating.dating), typeof(AchievementController), typeof(UnityEngine.UI.Button), typeof(AchievementState)); break;
            case "zhandou": Attach("zhandou", false, typeof(zhandou), typeof(zhandouController)); break;
            case "jinku_zhandou": Attach("Baoku", false, typeof(Baoku), typeof(BaokuController)); break;
            case "paihangbang": Attach("CrossRank", false, typeof(game.UI.CrossRank)); break;
            case "shangcheng": Attach("Mall", false, typeof(game.UI.Mall), typeof(game.mall.MallController)); break;
            case "fuben_guanka": Attach("Fuben", false, typeof(game.UI.Fuben), typeof(FubenController)); break;
            // FubenController is attached in both fuben scenes, each time on a new object.
            case "fuben_zhandou": Attach("FubenZhandou", false, typeof(game.UI.FubenZhandou), typeof(FubenController)); break;
        }
    }
}
