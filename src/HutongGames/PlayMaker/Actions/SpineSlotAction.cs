/*
 * A PlayMaker action that makes one change to the target's Spine skeleton, either on entry or
 * after an optional delay: switching skin, showing or hiding a slot attachment, or tinting a slot.
 * OnEnter runs Do at once when delay is unset, or starts a countdown that OnUpdate lowers each
 * frame. The called flag stops Do from running more than once per entry.
 */
using UnityEngine;

using HutongGames.PlayMaker;
using Spine.Unity;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Spine")]
    [Tooltip("")]
    public class SpineSlotAction : FsmStateAction
    {
		[RequiredField]
        [CheckForComponent(typeof(Spine.Unity.SkeletonAnimation))]
        [Tooltip("The GameObject with an AudioSource component.")]
        public FsmOwnerDefault gameObject;
		
		[Tooltip("")]
		public CommandEnum command;

        [Tooltip("")]
        public string skinName;

        [Tooltip("")]
        public string slotName;

        [Tooltip("")]
        public string attachmentName;

        [Tooltip("")]
        public FsmColor color;
		
		[Tooltip("")]
		public FsmFloat delay;

        public FsmBool enabled;


		public enum CommandEnum{
			skin, attachment, color
		}

		GameObject go;
		SkeletonAnimation skeletonAnimation;

		/// <summary>
		/// Set by Do and cleared on entry, so the countdown fires at most once per state entry.
		/// </summary>
		bool called;
		float remainingDelay;

        public override void Reset()
        {
			skinName = string.Empty;
			slotName = string.Empty;
			attachmentName = string.Empty;
			// These are marked as variable-backed, and the IsNone checks in OnEnter and Do decide
			// whether delay and enabled take part.
			delay = new FsmFloat{ UseVariable = true };
			color = new FsmColor{ UseVariable = true };
			enabled = new FsmBool{ UseVariable = true };
			called = false;
			remainingDelay = 0f;
        }
		
		public override void OnEnter(){
			
			called = false;
			
			go = base.Fsm.GetOwnerDefaultTarget( gameObject ) ;
			
			// With no target, the action finishes and Do never runs.
			if (go == null)
			{
				base.Finish();
			}
			else if (delay.IsNone)
			{
				Do();
			}
			else
			{
				remainingDelay = delay.Value;
			}
		}

		public override void OnUpdate()
		{
			if(!delay.IsNone && !called){

				remainingDelay -= Time.deltaTime;
				// For example, a delay of 0.5 at 60 fps reaches zero after about 30 frames; Do
				// then sets called, which stops the countdown.
				if(remainingDelay <= 0f){
					Do();
				}
			}
		}

		void Do(){
			called = true;

			skeletonAnimation = go.GetComponent<SkeletonAnimation>();
			
			if(skeletonAnimation){
				switch(command)
				{
					case CommandEnum.skin:
						skeletonAnimation.skeleton.SetSkin(skinName);
						// Resetting slots to setup pose lets them pick up their setup attachments
						// from the newly set skin.
						skeletonAnimation.skeleton.SetSlotsToSetupPose();
						break;
					case CommandEnum.attachment:
						// When enabled is unset or true, the named attachment is shown; when it is
						// false, the slot is cleared by passing null.
						if(enabled.IsNone){
							skeletonAnimation.skeleton.SetAttachment(slotName, attachmentName);	
						}
						else if(enabled.Value){
							skeletonAnimation.skeleton.SetAttachment(slotName, attachmentName);	
						}
						else{
							skeletonAnimation.skeleton.SetAttachment(slotName, null);	
						}
                        break;
                    case CommandEnum.color:
						var targetSlot = skeletonAnimation.skeleton.FindSlot(slotName);

                        // An unknown slot name leaves colors unchanged and raises no error.
                        if (targetSlot != null)
                        {
							targetSlot.SetColor(color.Value);
                        }
                        break;
				}
			}else{
				Debug.LogError("No SkeletonAnimation component found!");
			}
			
			// Do finishes the action whether or not the component was found.
			base.Finish();
		}
    }
}
