/*
 * Registers with the ticker only when the rigidbody has CubeTankTrack children. Each tick then
 * rewinds the TankTrackSet to its last update, and each physics tick reconciles a physics step.
 * Both are skipped while the rigidbody is destroyed or inactive.
 */
using Svelto.Ticker;
using UnityEngine;

namespace Simulation
{
	public class TankTrackRemoteManager : IPhysicallyTickable, ITickable
	{
		TankTrackSet _reconciliation;
		Rigidbody _rigidbody;

		public void InitialiseMachineTankTracks(Rigidbody rigidbody, ITicker ticker)
		{
			var cubeTracks = rigidbody.GetComponentsInChildren<CubeTankTrack>();
			if( cubeTracks.Length == 0 )
				return;

			ticker.Add(this);

			_rigidbody = rigidbody;
			_reconciliation = new TankTrackSet(_rigidbody, cubeTracks);
		}

		public void Tick(float deltaSec)
		{
			if(_rigidbody == null || !_rigidbody.gameObject.activeInHierarchy)
				return;

			_reconciliation.RewindToLastUpdate();
		}

		public void PhysicsTick(float deltaSec)
		{
			if(_rigidbody == null || !_rigidbody.gameObject.activeInHierarchy)
				return;

			_reconciliation.ReconcilePhysicsStep();
		}
	}
}
