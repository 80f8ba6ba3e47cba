/*
 * Tests of PlayMaker actions that drive Spine skeletons, of the server status UI, of the localised
 * popups and of a sorting helper. The tests build their objects by hand, advance the engine with
 * EngineHost frames, then read back FSM state names, Spine track entries, FSM variables or
 * renderer orders. The constructor resets the engine host before every test. Dispose removes the
 * localisation entry the popup test can add, so the global table does not carry it into the next
 * test. Skeleton and Fsm build the shared fixtures: a skeleton with known animations, skins and
 * slots, and an FSM whose move to "done" shows that an action sent its finish event.
 */
using System;
using System.Collections.Generic;
using game.UI;
using game.UI.Localization;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Spine;
using Spine.Unity;
using UnityEngine;
using Xunit;
using Command = HutongGames.PlayMaker.Actions.SpineAnimationAction.AnimationCommand;

public class ActionsAndHelpersTests : IDisposable
{
    /// <summary>
    /// Serves as the localisation key and also as the text a popup is expected to show when no
    /// entry exists for it.
    /// </summary>
    const string PopupKey = "actions_helpers_test_key";

    public ActionsAndHelpersTests()
    {
        // xUnit makes a new instance per test, so this reset runs before every test and each one
        // starts from an empty engine.
        EngineHost.Reset();
    }

    public void Dispose()
    {
        // Only the popup test with a known key writes this entry; removing it keeps the global
        // table the same for later tests.
        Global.GetInstance().d_local_infos.Remove(PopupKey);
    }

    // A GameObject with a SkeletonAnimation built from data holding "idle" (1 s) and "run" (2 s),
    // the skins "default" and "gold", and the slots "weapon" (setup attachment "sword") and "shield".
    static SkeletonAnimation Skeleton(GameObject go, bool withData = true)
    {
        SkeletonAnimation skeleton = go.AddComponent<SkeletonAnimation>();
        // withData false leaves the skeleton without a data asset, which the warning test relies
        // on.
        if (withData)
        {
            SkeletonData data = new SkeletonData();
            data.AddAnimation("idle", 1f);
            data.AddAnimation("run", 2f);
            data.AddSkin("default");
            data.AddSkin("gold");
            data.AddSlot("weapon", "sword");
            data.AddSlot("shield");
            skeleton.skeletonDataAsset = new SkeletonDataAsset { SkeletonData = data };
        }
        // Runs after the asset is set so that skeleton.state and skeleton.skeleton are built from
        // these data; the tests use both straight after this returns.
        skeleton.Initialize(true);
        return skeleton;
    }

    // An FSM whose start state runs the action and moves to "done" on finishEvent.
    static PlayMakerFSM Fsm(GameObject go, FsmStateAction action, string finishEvent = "FINISHED")
    {
        PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
        // "run" is added first and is the state the action runs in; a move to "done" is the only
        // sign the tests read that the action finished.
        fsm.AddState("run", action);
        fsm.AddState("done");
        // The transition fires on finishEvent, so an action that never sends that event leaves the
        // FSM in "run".
        fsm.AddTransition("run", finishEvent, "done");
        return fsm;
    }

    // ---- SpineAnimationAction ----

    [Theory]
    [InlineData(Command.Add)]
    [InlineData(Command.Set)]
    [InlineData(Command.AddEmpty)]
    [InlineData(Command.SetEmpty)]
    [InlineData(Command.SetEmptyAll)]
    [InlineData(Command.AddNoEmptyMix)]
    [InlineData(Command.SetNoEmptyMix)]
    [InlineData(Command.ClearAll)]
    [InlineData(Command.SpeedUp)]
    [InlineData(Command.SpeedDown)]
    [InlineData(Command.Clear)]
    public void SpineAnimationActionRunsItsCommandOnTheOwnersTrackAndFinishesOnEntry(Command command)
    {
        GameObject go = new GameObject("spine");
        SkeletonAnimation skeleton = Skeleton(go);
        skeleton.enabled = false; // only the action moves the tracks
        // Both tracks play a looping "idle" so each command has something to act on, and track 0
        // shows whether a command reached past the action's track 1.
        skeleton.state.SetAnimation(0, "idle", true);
        skeleton.state.SetAnimation(1, "idle", true);
        SpineAnimationAction action = new SpineAnimationAction();
        // Reset comes first: delay and timeScale are set through .Value below, so they rely on the
        // objects Reset creates.
        action.Reset();
        // A default FsmOwnerDefault points the action at the FSM's owner, which is go and its
        // skeleton.
        action.gameObject = new FsmOwnerDefault();
        action.animationCommand = command;
        action.animationName = "run";
        action.loop = true;
        action.delay.Value = 0.5f;
        // Track 1 rather than 0, so the untouched track 0 can show which commands act on one track
        // and which on all.
        action.track = new FsmInt { Value = 1 };
        action.mixDuration = new FsmFloat { Value = 0.25f };
        action.timeScale.Value = 0.5f;
        PlayMakerFSM fsm = Fsm(go, action);

        // One frame is enough because every command is expected to finish on entering the state.
        EngineHost.Frame();

        Assert.Equal("done", fsm.ActiveStateName);
        Spine.AnimationState state = skeleton.state;
        TrackEntry t0 = state.GetCurrent(0), t1 = state.GetCurrent(1);
        switch (command)
        {
            case Command.Add: // empty entry first, "run" queued after it with the action's mix and speed
                Assert.Equal("<empty>", t1.Animation.Name);
                // The queued entry carries the action's settings: delay 0.5, mix 0.25 and time
                // scale 0.5.
                Assert.Equal(("run", true, 0.5f, 0.25f, 0.5f), (t1.Next.Animation.Name, t1.Next.Loop, t1.Next.Delay, t1.Next.mixDuration, t1.Next.timeScale));
                break;
            case Command.Set:
                Assert.Equal(("run", true, 0.25f, 0.5f), (t1.Animation.Name, t1.Loop, t1.mixDuration, t1.timeScale));
                Assert.Null(t1.Next);
                break;
            case Command.AddEmpty:
                Assert.Equal("idle", t1.Animation.Name);
                Assert.Equal(("<empty>", 0.5f, 0.25f), (t1.Next.Animation.Name, t1.Next.Delay, t1.Next.mixDuration));
                break;
            case Command.SetEmpty:
                Assert.Equal(("<empty>", 0.25f), (t1.Animation.Name, t1.mixDuration));
                Assert.Equal("idle", t0.Animation.Name);
                break;
            case Command.SetEmptyAll:
                Assert.Equal(("<empty>", 0.25f), (t0.Animation.Name, t0.mixDuration));
                Assert.Equal(("<empty>", 0.25f), (t1.Animation.Name, t1.mixDuration));
                break;
            case Command.AddNoEmptyMix: // queued straight after "idle", mix left as the state set it
                Assert.Equal("idle", t1.Animation.Name);
                Assert.Equal(("run", 0.5f, 0f, 0.5f), (t1.Next.Animation.Name, t1.Next.Delay, t1.Next.mixDuration, t1.Next.timeScale));
                break;
            case Command.SetNoEmptyMix:
                // The mix stays 0 although the action asks for 0.25: the no-empty-mix commands are
                // expected not to apply it.
                Assert.Equal(("run", 0f, 0.5f), (t1.Animation.Name, t1.mixDuration, t1.timeScale));
                break;
            case Command.ClearAll:
                // ClearAll empties both tracks, whereas Clear below empties only track 1 and keeps
                // "idle" on track 0.
                Assert.Null(t0);
                Assert.Null(t1);
                break;
            case Command.SpeedUp:
                // SpeedUp moves track 1's scale of 1 by the action's 0.5 up to 1.5, and SpeedDown
                // below down to 0.5; track 0 stays at 1.
                Assert.Equal(("idle", 1.5f, 1f), (t1.Animation.Name, t1.timeScale, t0.timeScale));
                break;
            case Command.SpeedDown:
                Assert.Equal(("idle", 0.5f, 1f), (t1.Animation.Name, t1.timeScale, t0.timeScale));
                break;
            case Command.Clear:
                Assert.Null(t1);
                Assert.Equal("idle", t0.Animation.Name);
                break;
        }
    }

    [Fact]
    public void SpineAnimationActionOnSkeletonWithoutDataWarnsAndFinishes()
    {
        List<(string, LogType)> logs = new List<(string, LogType)>();
        // Collects every logged message with its type so the warning can be looked up afterwards.
        Application.logMessageReceived += (text, stack, type) => logs.Add((text, type));
        GameObject go = new GameObject("spine");
        Skeleton(go, withData: false);
        SpineAnimationAction action = new SpineAnimationAction();
        action.Reset();
        action.gameObject = new FsmOwnerDefault();
        action.animationCommand = Command.Set;
        action.animationName = "run";
        action.loop = true;
        // Empty FsmInt and FsmFloat give track 0 and a mix of 0, enough for the command to get as
        // far as checking the data.
        action.track = new FsmInt();
        action.mixDuration = new FsmFloat();
        PlayMakerFSM fsm = Fsm(go, action);

        EngineHost.Frame();

        // Even without data the action sends its finish event, so the FSM does not stay in "run".
        Assert.Equal("done", fsm.ActiveStateName);
        Assert.Contains(("Not valid animation skeleton data!", LogType.Warning), logs);
    }

    // ---- SpineSetAnimation ----

    // "run" lasts 2 s; a forced duration of 4 s, or a time scale of 0.5, makes it last 4 s.
    [Theory]
    [InlineData(true, false)]
    [InlineData(true, true)]
    [InlineData(false, false)]
    public void SpineSetAnimationPlaysOnTrackZeroAndFiresFinishEventOnceTheScaledDurationHasPassed(bool forced, bool realTime)
    {
        GameObject go = new GameObject("spine");
        SkeletonAnimation skeleton = Skeleton(go);
        SpineSetAnimation action = new SpineSetAnimation();
        action.Reset();
        action.spineGameObject = new FsmOwnerDefault();
        action.animationName = new FsmString { Value = "run" };
        // Without a forced duration the 0.5 scale stretches the 2 s "run" to 4 s; with one the
        // scale is 1 and the duration comes from forcedDuration.
        action.animationTimeScale = new FsmFloat { Value = forced ? 1f : 0.5f };
        // UseVariable with no variable name marks the float as not set, so the duration is taken
        // from the animation and its scale.
        action.forcedDuration = forced ? new FsmFloat { Value = 4f } : new FsmFloat { UseVariable = true };
        action.flipX = true;
        action.Loop = true;
        action.finishEvent = new FsmEvent("played");
        action.realTime = realTime;
        PlayMakerFSM fsm = Fsm(go, action, "played");

        // The first 0.5 s frame enters the state, where the action starts "run" on track 0 and
        // applies the flip.
        EngineHost.Frame(0.5f);
        TrackEntry current = skeleton.state.GetCurrent(0);
        Assert.Equal(("run", true), (current.Animation.Name, current.Loop));
        // Both cases end at 0.5: in the forced case the scale is derived as 2 s of animation over
        // 4 s forced, 2 / 4 = 0.5.
        Assert.Equal(0.5f, skeleton.timeScale);
        Assert.Equal((true, false), (skeleton.skeleton.FlipX, skeleton.skeleton.FlipY));

        // 1 + 7 frames of 0.5 s make 4 s, which is still not past the duration.
        EngineHost.Frames(7, 0.5f); // 4 s in, not past the duration
        Assert.Equal("run", fsm.ActiveStateName);
        // Two more frames take it to 5 s, past the 4 s, so the finish event has moved the FSM to
        // "done".
        EngineHost.Frames(2, 0.5f);
        Assert.Equal("done", fsm.ActiveStateName);
        // The derived scale is applied to the skeleton only; the action's own animationTimeScale
        // keeps the value it was given.
        Assert.Equal(forced ? 1f : 0.5f, action.animationTimeScale.Value);
    }

    // ---- SpineSlotAction ----

    // enabled: null for unset, else its value.
    [Theory]
    [InlineData(SpineSlotAction.CommandEnum.skin, null, false)]
    [InlineData(SpineSlotAction.CommandEnum.skin, null, true)]
    [InlineData(SpineSlotAction.CommandEnum.attachment, null, false)]
    [InlineData(SpineSlotAction.CommandEnum.attachment, true, true)]
    [InlineData(SpineSlotAction.CommandEnum.attachment, false, false)]
    [InlineData(SpineSlotAction.CommandEnum.color, null, false)]
    [InlineData(SpineSlotAction.CommandEnum.color, null, true)]
    public void SpineSlotActionAppliesSkinAttachmentOrColourAtOnceOrAfterItsDelay(SpineSlotAction.CommandEnum command, bool? enabled, bool delayed)
    {
        GameObject go = new GameObject("spine");
        Skeleton skeleton = Skeleton(go).skeleton;
        // Moving both slots off their setup attachments makes it visible when a skin puts "weapon"
        // back to "sword" and when "shield" changes.
        skeleton.SetAttachment("weapon", "axe");
        skeleton.SetAttachment("shield", "targe");
        SpineSlotAction action = new SpineSlotAction();
        action.Reset();
        action.gameObject = new FsmOwnerDefault();
        action.command = command;
        action.skinName = "gold";
        // The attachment command acts on "shield"; skin and colour are checked on "weapon".
        action.slotName = command == SpineSlotAction.CommandEnum.attachment ? "shield" : "weapon";
        action.attachmentName = "buckler";
        action.color = new FsmColor { Value = Color.red };
        // With enabled left null the action keeps what Reset gave it; that case is expected to
        // show "buckler".
        if (enabled.HasValue)
            action.enabled = new FsmBool { Value = enabled.Value };
        if (delayed)
            action.delay = new FsmFloat { Value = 0.25f };
        PlayMakerFSM fsm = Fsm(go, action);
        Func<bool> applied = command switch
        {
            // the skin also puts the slots back to their setup pose
            SpineSlotAction.CommandEnum.skin => () => skeleton.Skin?.Name == "gold" && skeleton.FindSlot("weapon").Attachment == "sword",
            SpineSlotAction.CommandEnum.attachment when enabled == false => () => skeleton.FindSlot("shield").Attachment == null,
            SpineSlotAction.CommandEnum.attachment => () => skeleton.FindSlot("shield").Attachment == "buckler",
            _ => () => skeleton.FindSlot("weapon").GetColor() == Color.red,
        };

        // Two 0.1 s frames: a delayed action has not acted yet and is still in "run", an undelayed
        // one has acted and finished.
        EngineHost.Frames(2); // 0.2 s
        Assert.Equal(!delayed, applied());
        Assert.Equal(delayed ? "run" : "done", fsm.ActiveStateName);
        // At 0.3 s the 0.25 s delay has passed, so every case has acted and finished.
        EngineHost.Frame(); // 0.3 s
        Assert.True(applied());
        Assert.Equal("done", fsm.ActiveStateName);
    }

    // ---- ServerStatusUI ----

    [Fact]
    public void CheckStatusWhileDisconnectedShowsReconnectTextAfterUpdateAndWritesItIntoTheFsm()
    {
        // Closing the socket makes the status check see a disconnected client.
        SocketManager.Instance.Close();
        ServerStatusUI ui = ServerStatusUI.Instance;
        GameObject panel = new GameObject("status_panel");
        PlayMakerFSM fsm = panel.AddComponent<PlayMakerFSM>();
        fsm.FsmVariables.AddVariable(new FsmString("StatusText"));

        // The status text does not change during the call itself; it is set only after the next
        // frame.
        ui.UI_CALL_check_status();
        Assert.NotEqual("重新连接", ui.changeText);
        EngineHost.Frame();
        // Copies changeText into the StatusText variable of the panel's FSMs.
        ui.UISet_FsmData(panel);

        Assert.Equal("重新连接", ui.changeText);
        Assert.Equal("重新连接", ((FsmString)fsm.FsmVariables.GetVariable("StatusText")).Value);

        // Unregistered, it no longer follows connection events.
        ui.unregistListener();
        // Had the listener still been registered, this event could have changed the text.
        SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.ConnectFail);
        // Two frames give any queued handling time to run before the text is checked again.
        EngineHost.Frames(2);
        Assert.Equal("重新连接", ui.changeText);
    }

    [Fact]
    public void StatusWritersSetEveryFsmHoldingTheVariableAndSkipTheRest()
    {
        ServerStatusUI ui = ServerStatusUI.Instance;
        GameObject panel = new GameObject("status_panel");
        PlayMakerFSM text = panel.AddComponent<PlayMakerFSM>(), time = panel.AddComponent<PlayMakerFSM>(),
            both = panel.AddComponent<PlayMakerFSM>(), none = panel.AddComponent<PlayMakerFSM>();
        text.FsmVariables.AddVariable(new FsmString("StatusText"));
        time.FsmVariables.AddVariable(new FsmFloat("StatusTime"));
        both.FsmVariables.AddVariable(new FsmString("StatusText"));
        both.FsmVariables.AddVariable(new FsmFloat("StatusTime"));
        // The text is set directly, so no connection state is involved in this test.
        ui.changeText = "连接成功";

        ui.UISet_FsmData(panel);
        // Writes 20 into StatusTime of each FSM that has it, as the assertions below expect.
        ui.UISet_FsmData_check_status_time(panel);

        foreach (PlayMakerFSM f in new[] { text, both })
            Assert.Equal("连接成功", ((FsmString)f.FsmVariables.GetVariable("StatusText")).Value);
        foreach (PlayMakerFSM f in new[] { time, both })
            Assert.Equal(20f, ((FsmFloat)f.FsmVariables.GetVariable("StatusTime")).Value);
        // The writers only set variables an FSM already has; they do not add them.
        Assert.Null(none.FsmVariables.GetVariable("StatusText"));
    }

    // ---- popups ----

    // language: the global "yuyan_kongzhi" (0 simplified Chinese, else English).
    [Theory]
    [InlineData("ruotishi_UI", 0, true, "中文提示")]
    [InlineData("queren_tishi_UI", 1, true, "English tip")]
    [InlineData("ruotishi_UI", 0, false, PopupKey)]
    public void PopupUnderParentShowsLocalisedTextOfItsKeyAndOpens(string asset, int language, bool keyKnown, string shown)
    {
        GameObject ui = new GameObject(asset);
        // The prefab's FSM has the text variable the popup code fills and a transition from any
        // state on "kaiqi" to "open".
        PlayMakerFSM prefabFsm = ui.AddComponent<PlayMakerFSM>();
        prefabFsm.FsmVariables.AddVariable(new FsmString("wenzi_neirong"));
        prefabFsm.AddState("closed");
        prefabFsm.AddState("open");
        prefabFsm.AddTransition(null, "kaiqi", "open");
        // Registered under "UI/" plus the asset name, the path the popup code loads from.
        EngineHost.AddResource("UI/" + asset, ui);
        // Picks the language the popup reads its text in: 0 gives CH_Simp, 1 gives EN.
        PlayMakerGlobals.Instance.Variables.AddVariable(new FsmInt("yuyan_kongzhi") { Value = language });
        if (keyKnown)
            Global.GetInstance().d_local_infos[PopupKey] = new cylemex.LOCAL_INFO { KEY = PopupKey, CH_Simp = "中文提示", EN = "English tip" };
        Transform parent = new GameObject("canvas").transform;

        if (asset == "ruotishi_UI")
            pop.GetInstance().initRoutishi(parent, PopupKey);
        else
            pop.GetInstance().initQueren_tishi(parent, PopupKey);

        // The popup is instantiated as the only child of the given parent.
        Assert.Equal(1, parent.childCount);
        PlayMakerFSM fsm = parent.GetChild(0).GetComponent<PlayMakerFSM>();
        // The shown FSM belongs to a new instance, not to the registered prefab.
        Assert.NotSame(prefabFsm, fsm);
        Assert.Equal(shown, ((FsmString)fsm.FsmVariables.GetVariable("wenzi_neirong")).Value);
        // The popup sends "kaiqi" on creation, which moves it to "open".
        Assert.Equal("open", fsm.ActiveStateName);
    }

    // ---- SoilderUtils ----

    [Fact]
    public void SetGoPutsOnlyTheSoldiersFirstChildInSortingOrder86()
    {
        GameObject soldier = new GameObject("soldier");
        MeshRenderer[] renderers = new MeshRenderer[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject child = new GameObject("part" + i);
            child.transform.SetParent(soldier.transform);
            renderers[i] = child.AddComponent<MeshRenderer>();
        }

        // setGo is called on a separate object's SoilderUtils and acts on the soldier passed to
        // it.
        new GameObject("utils").AddComponent<SoilderUtils>().setGo(soldier);

        // Only the first child is set to 86; the second keeps the default sorting order of 0.
        Assert.Equal((86, 0), (renderers[0].sortingOrder, renderers[1].sortingOrder));
    }
}
