/*
 * How spacing between path bones is measured: length, fixed, or percent.
 */
namespace Spine {
	public enum SpacingMode {
		Length, Fixed, Percent
	}
}
