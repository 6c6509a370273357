internal sealed class CubeLegController2 : ControllerBase {
    public CubeLegController2(UnityEngine.GameObject vehicle) {
        UnityEngine.Rigidbody body = vehicle.GetComponentInChildren<UnityEngine.Rigidbody>();
        this.rigidbodyHandle = new LegRigidbodyHandle(body.gameObject);
    }

    public override void UpdateLegPhysics(float deltaTime) {
        // Machines with no legs skip physics and state updates entirely.
        if (this.legs.Count <= 0) {
            return;
        }
        this.rigidbodyHandle.Tick(deltaTime);
    }

    public override void UpdateLegs(float deltaTime) {
        if (this.legs.Count <= 0) {
            return;
        }
        for (int i = 0; i < this.legs.Count; i++) {
            Simulation.CubeLeg cubeLeg = this.legs[i];
            // Destroyed or suspended legs are skipped. Height is updated before movement for each
            // active leg.
            if (cubeLeg.legObject == null) {
                continue;
            }
            if (cubeLeg.IsSuspended()) {
                continue;
            }
            cubeLeg.RefreshState();
            this.UpdateLegHeight(cubeLeg, deltaTime);
            this.UpdateLegMovement(cubeLeg, deltaTime);
        }
    }
}
