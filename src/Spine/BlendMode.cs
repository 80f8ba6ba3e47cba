/*
 * Ways a Spine slot's colors combine with what is already drawn.
 */
namespace Spine {
	public enum BlendMode {
		Normal, Additive, Multiply, Screen
	}
}
