/*
 * A parameterless Update step, which IConstraint also requires of constraints.
 */
namespace Spine {
	public interface IUpdatable {
		void Update ();
	}
}
