/*
 * Contract for components that expose the Spine AnimationState they drive.
 */
namespace Spine.Unity {
	public interface IAnimationStateComponent {
		AnimationState AnimationState { get; }
	}
}
