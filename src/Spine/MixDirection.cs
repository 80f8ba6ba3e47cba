/*
 * Two mixing directions, In and Out, for blending animation timelines.
 */
namespace Spine {
	public enum MixDirection {
		In, Out
	}
}
