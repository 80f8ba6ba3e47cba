/*
 * Which pose timelines apply against: setup, current, or layered current.
 */
namespace Spine {
	public enum MixPose {
		Setup,
		Current,
		CurrentLayered
	}
}
