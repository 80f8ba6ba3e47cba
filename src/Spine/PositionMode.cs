/*
 * Whether a path position is absolute or a fraction of path length.
 */
namespace Spine {
	public enum PositionMode {
		Fixed, Percent
	}
}
