namespace Spine {
	/// <summary>
	/// A constraint that modifies a skeleton's posed data. Constraints are used to implement inverse kinematics (IK), path positioning, transform constraints,
	/// and ragdoll physics.</summary>
	public interface IConstraint : IUpdatable {
		/// <summary>
		/// Controls the order the constraint is applied relative to other constraints. Lower values are applied first.
		/// </summary>
		int Order { get; }
	}
}
