/*
 * Contract for objects advanced by one parameterless Update call.
 */
namespace Spine {
	public interface IUpdatable {
		void Update();
	}
}
