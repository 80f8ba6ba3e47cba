/*
 * Contract for animated skeletons: three bone-update events, LateUpdate, and the Skeleton itself.
 */
namespace Spine.Unity {
	public interface ISkeletonAnimation {
		event UpdateBonesDelegate UpdateLocal;
		event UpdateBonesDelegate UpdateWorld;
		event UpdateBonesDelegate UpdateComplete;
		void LateUpdate ();

		Skeleton Skeleton { get; }
	}
}
