/*
 * An updatable item that also exposes an integer Order value.
 */
namespace Spine {
	public interface IConstraint : IUpdatable {
		int Order { get; }
	}
}
