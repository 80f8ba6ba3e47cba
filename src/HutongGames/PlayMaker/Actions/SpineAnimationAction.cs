/*
 * A PlayMaker state action that finds the SkeletonAnimation on its target when the state is
 * entered and runs one command against its Spine AnimationState. The command can queue or set an
 * animation on a track, mix to empty, clear tracks, or change the speed of the current entry. All
 * the work happens in OnEnter, and Finish is reached on every path, so the action completes in the
 * same frame and never ticks per frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Spine.Unity;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Spine")]
    [Tooltip("")]
    public class SpineAnimationAction : FsmStateAction
    {
		[RequiredField]
        [CheckForComponent(typeof(SkeletonAnimation))]
        [Tooltip("")]
        public FsmOwnerDefault gameObject;
		
		[Tooltip("")]
		public AnimationCommand animationCommand;

        [Tooltip("")]
        public string animationName;

        [RequiredField]
        [Tooltip("")]
        public FsmBool loop;

        [Tooltip("")]
		public FsmFloat delay;

		[Tooltip("")]
		public FsmInt track;

        [Tooltip("")]
        public FsmFloat mixDuration;

        [Tooltip("")]
        public FsmFloat timeScale;

		public enum AnimationCommand
		{
			None, Add, Set, AddEmpty, SetEmpty, SetEmptyAll, AddNoEmptyMix, SetNoEmptyMix, ClearAll, SpeedUp, SpeedDown, Clear
		}

		/// <summary>
		/// Both are filled again on every entry, and only OnEnter reads them.
		/// </summary>
		GameObject go;
		SkeletonAnimation skeleton;

        public override void Reset()
        {
			// With delay at 0 and timeScale at 1, Add and Set play at normal speed with no wait;
			// loop is left unassigned.
			animationCommand = AnimationCommand.None;
			animationName = string.Empty;
			loop = null;
			delay = new FsmFloat { UseVariable = false, Value = 0 };
			timeScale = new FsmFloat{ UseVariable = false, Value = 1 };
        }
		
		public override void OnEnter(){
			
			go = base.Fsm.GetOwnerDefaultTarget( gameObject ) ;
			
			// If there is no target, or the skeleton is missing or invalid, the action just
			// finishes and the animation is left unchanged.
			if (go != null)
			{
				skeleton = go.GetComponent<SkeletonAnimation>();
				
				if (skeleton && skeleton.valid)
				{
					
					switch (animationCommand)
					{
						case AnimationCommand.None: break;
						case AnimationCommand.Add:
							// Add first mixes the track to empty over mixDuration, then queues the
							// named animation after delay, and gives the returned entry the
							// configured mix and speed.
							skeleton.state.SetEmptyAnimation(track.Value, mixDuration.Value);
							var trackEntryAdd = skeleton.state.AddAnimation(track.Value, animationName, loop.Value, delay.Value);
							trackEntryAdd.mixDuration = mixDuration.Value;
							trackEntryAdd.timeScale = timeScale.Value;
							break;
						case AnimationCommand.Set:
							// Set mixes the track to empty over a fixed 10, not mixDuration,
							// before replacing it at once; mixDuration applies only to the new
							// entry.
							skeleton.state.SetEmptyAnimation(track.Value, 10);
							var trackEntrySet = skeleton.state.SetAnimation(track.Value, animationName, loop.Value);
							trackEntrySet.mixDuration = mixDuration.Value;
							trackEntrySet.timeScale = timeScale.Value;
							break;
						case AnimationCommand.AddEmpty:
							skeleton.state.AddEmptyAnimation(track.Value, mixDuration.Value, delay.Value);
							// Updating at zero delta applies the state change to the skeleton now
							// instead of waiting for the next frame's update.
							skeleton.Update(0f);
							break;
						case AnimationCommand.SetEmpty:
							skeleton.state.SetEmptyAnimation(track.Value, mixDuration.Value);
							skeleton.Update(0f);
							break;
						case AnimationCommand.SetEmptyAll:
							skeleton.state.SetEmptyAnimations(mixDuration.Value);
							skeleton.Update(0f);
							break;
						case AnimationCommand.AddNoEmptyMix:
							// The NoEmptyMix variants skip the mix-to-empty step and set only
							// timeScale on the new entry, leaving its mixDuration untouched.
							var trackEntryAddNoM = skeleton.state.AddAnimation(track.Value, animationName, loop.Value, delay.Value);
							trackEntryAddNoM.timeScale = timeScale.Value;
							break;
						case AnimationCommand.SetNoEmptyMix:
							var trackEntrySetNoM = skeleton.state.SetAnimation(track.Value, animationName, loop.Value);
							trackEntrySetNoM.timeScale = timeScale.Value;
							break;
						case AnimationCommand.ClearAll:
							skeleton.state.ClearTracks();
							skeleton.Update(0f);
							break;
						case AnimationCommand.SpeedUp:
							var trackEntry = skeleton.state.GetCurrent(track.Value);
							// SpeedUp adds timeScale to the entry now playing and SpeedDown
							// subtracts it; with timeScale 0.5, an entry at 1 goes to 1.5 or 0.5.
							// A track with nothing playing is skipped.
							if (trackEntry != null) trackEntry.timeScale += timeScale.Value;
							break;
						case AnimationCommand.SpeedDown:
							var trackEntryDowm = skeleton.state.GetCurrent(track.Value);
							if (trackEntryDowm != null) trackEntryDowm.timeScale -= timeScale.Value;
							break;
						case AnimationCommand.Clear:
							skeleton.state.ClearTrack(track.Value);
							skeleton.Update(0f);
							break;
					}
				}
				else
				{
					Debug.LogWarning("Not valid animation skeleton data!");
					base.Finish();
				}
			}
			else
			{
				base.Finish();	
			}
			
			// Every path reaches this call, so the action always completes inside OnEnter.
			base.Finish();	
		}
    }
}
