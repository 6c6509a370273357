/// <summary>
/// Picks random wander targets and retargets on a timeout or on arrival.
/// </summary>
internal sealed class RandomWanderer {
	private UnityEngine.Transform transform;
	private float timeLeft;
	private UnityEngine.Vector3 target;
	private float retargetInterval = 10f;
	private float maxDistance = 50f;
	private float arrivalRadius = 4f;
	public RandomWanderer(UnityEngine.Transform transform, float retargetInterval, float maxDistance, float arrivalRadius) {
		this.transform = transform;
		this.retargetInterval = retargetInterval;
		this.maxDistance = maxDistance;
		this.arrivalRadius = arrivalRadius;
		this.PickNewTarget();
	}
	public UnityEngine.Vector3 GetTarget() {
		return this.target;
	}
	private void SetTarget(UnityEngine.Vector3 value) {
		this.target = value;
	}
	public UnityEngine.Vector3 GetDirectionToTarget() {
		return (this.GetTarget() - this.transform.position).normalized;
	}
	public void ReflectTarget() {
		UnityEngine.Vector3 toTarget = this.GetTarget() - this.transform.position;
		UnityEngine.Vector3 reflected = UnityEngine.Vector3.Reflect(toTarget, this.transform.forward);
		this.SetTarget(this.transform.position + reflected);
	}
	public void DrawGizmo() {
		UnityEngine.Gizmos.DrawSphere(this.GetTarget(), this.arrivalRadius);
	}
	public void Advance(float deltaTime) {
		UnityEngine.Vector3 vector = this.GetTarget() - this.transform.position;
		// Arrival ignores height, so only the horizontal distance is compared with arrivalRadius.
		vector.y = 0f;
		this.timeLeft -= deltaTime;
		if (this.timeLeft <= 0f || vector.sqrMagnitude <= this.arrivalRadius * this.arrivalRadius) {
			this.PickNewTarget();
		}
	}
	private void PickNewTarget() {
		// The target lies up to maxDistance from the world origin, not from the transform, in a
		// random 3D direction, so its height can be non-zero.
		UnityEngine.Vector3 offset = new UnityEngine.Vector3(0f, 0f, UnityEngine.Random.Range(0f, this.maxDistance));
		UnityEngine.Quaternion rotation = UnityEngine.Random.rotation;
		offset = rotation * offset;
		this.SetTarget(offset);
		this.timeLeft = this.retargetInterval;
	}
}
