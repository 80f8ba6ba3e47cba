/*
 * Texture wrap settings: mirrored repeat, clamp to edge, or repeat.
 */
namespace Spine {
	public enum TextureWrap {
		MirroredRepeat, ClampToEdge, Repeat
	}
}
