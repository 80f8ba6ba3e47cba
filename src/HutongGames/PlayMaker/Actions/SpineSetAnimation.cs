/*
 * A PlayMaker action that plays a named Spine animation on track 0, sets flip and playback speed,
 * then waits in OnUpdate for the animation's scaled length before sending an optional finish
 * event. The speed comes from animationTimeScale, or, when forcedDuration is set, it is derived so
 * the clip fills that many seconds. Timing uses scaled frame time, or real time since entry when
 * realTime is set, and the original speed is restored on finish.
 */
using UnityEngine;
 
using HutongGames.PlayMaker;
using Spine.Unity;
namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory( ActionCategory.Animation )]
    [Tooltip( "Set Animation Of Spine Skeleton" )]
    public class SpineSetAnimation : FsmStateAction
    {
        [UIHint( UIHint.Variable )]
        [Tooltip( "Object with the Spine Skeleton" )]
        public FsmOwnerDefault spineGameObject;
        public FsmString animationName;
        [Tooltip( "It Changes automatically if it is forcedDuration" )]
        public FsmFloat animationTimeScale;

        public FsmBool flipX;

        public FsmBool flipY;

        public FsmBool Loop;

        [Tooltip( "Forces the duration of the animation to a float time in seconds, disable Animation Time Scale" )]
        public FsmFloat forcedDuration;

        [Tooltip( "Event to send when the animation is finished." )]
        public FsmEvent finishEvent;

        [Tooltip( "Ignore TimeScale. Useful if the game is paused (Time scaled to 0)." )]
        public bool realTime;

        /// <summary>
        /// This realtime stamp from OnEnter is used only when realTime is set.
        /// </summary>
        private float startTime;
        private float currentTime;
        private SkeletonAnimation skeletonAnimation;
        private GameObject go;
        /// <summary>
        /// Holds the clip length divided by the speed, which is the wall-clock time OnUpdate waits
        /// for.
        /// </summary>
        private float duration;
        private float oldTimeScale;

        public override void Reset()
        {
            base.Reset();
            animationTimeScale = null;
            finishEvent = null;
            realTime = false;
            go = null;
            skeletonAnimation = null;
            flipX = false;
            flipY = false;
            Loop = false;
            forcedDuration = null;   
        }

        public override void Awake()
        {
            base.Awake();
            // Saves the configured speed before OnEnter can overwrite it with a forcedDuration
            // value, so the finish step can put it back.
            oldTimeScale = animationTimeScale.Value;
        }

        public override void OnEnter()
        {
            base.OnEnter();

            startTime = FsmTime.RealtimeSinceStartup;
            currentTime = 0f;
            go = Fsm.GetOwnerDefaultTarget( spineGameObject );
            skeletonAnimation = go.GetComponent<SkeletonAnimation>();
            skeletonAnimation.state.SetAnimation( 0, animationName.Value, Loop.Value);

            // Looks up the clip by name in the skeleton data to get its unscaled length in
            // seconds.
            duration = skeletonAnimation.skeletonDataAsset.GetSkeletonData( true ).FindAnimation( animationName.Value ).Duration;


            if (!forcedDuration.IsNone)
            {
                // For example, a 2-second clip with forcedDuration 4 gives a speed of 0.5, which
                // overwrites the shared variable.
                animationTimeScale.Value = duration / forcedDuration.Value;
                          
            }

            // Converts the length to real playback time: 2 / 0.5 = 4 seconds in that example.
            duration = duration / animationTimeScale.Value;
            skeletonAnimation.timeScale = animationTimeScale.Value;
            skeletonAnimation.skeleton.FlipX = flipX.Value;
            skeletonAnimation.skeleton.FlipY = flipY.Value;


        }

        public override void OnUpdate()
        {
            base.OnUpdate();

            // realTime measures from the entry stamp, so the action still ends while
            // Time.timeScale is 0; otherwise scaled deltaTime builds up frame by frame.
            if (realTime)
            {
                currentTime = FsmTime.RealtimeSinceStartup - startTime;
            }
            else 
            {
                currentTime += Time.deltaTime;
            }

            // Once the elapsed time passes the scaled duration, the finish event is sent if one is
            // set, and the speed is restored.
            if (currentTime > duration)
            {
                if (finishEvent != null)
                {
                    Finish();
                    Fsm.Event( finishEvent );
                }

                            
                animationTimeScale.Value = oldTimeScale;

                Finish();
            }
        }

        public override void OnExit()
        {
            base.OnExit();
        }
    }
}
