/*
 * Callback signature for bone-update events, receiving the animated component that raised them.
 */
namespace Spine.Unity {
	public delegate void UpdateBonesDelegate (ISkeletonAnimation animated);
}
