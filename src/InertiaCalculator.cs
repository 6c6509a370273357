/*
 * Derives a mass center, a principal orientation and a diagonal rotational inertia for a list of
 * bodies, and delivers them through a callback. SetBodies copies bodies into an owned list.
 * Calculate then runs three passes in a fixed order: a weighted center, a plane-by-plane rotation
 * search over body offsets from that center, and a per-shape inertia sum in the rotated frame.
 * Each body's position comes from GetBodyPosition. One InertiaResult instance is refilled and
 * handed to the callback on each run.
 */
using System;
using System.Collections.Generic;
using Svelto.DataStructures;
using UnityEngine;

/// <summary>
/// Calculates the center, orientation and rotational inertia of a set of bodies.
/// </summary>
internal sealed class InertiaCalculator
{
    /// <summary>
    /// Holds the result of an inertia calculation.
    /// </summary>
    public sealed class InertiaResult
    {
        public Vector3 Center;
        public Vector3 Inertia;
        public Quaternion Rotation;
        public float MinBound;
        public float MaxBound;


        public InertiaResult() {}

        /// <summary>
        /// Overwrites all five fields together. Calculate reuses a single instance, so values a
        /// callback keeps will change on the next run.
        /// </summary>
        public void Assign(Vector3 center, Vector3 inertia, Quaternion rotation, float minBound, float maxBound)
        {
            this.Center = center;
            this.Inertia = inertia;
            this.Rotation = rotation;
            this.MinBound = minBound;
            this.MaxBound = maxBound;
        }
    }

    private InertiaResult metrics;
    private Action<InertiaResult> metricsCalculatedCallback;
    /// <summary>
    /// Owned copy filled by SetBodies; every pass walks it in the same order.
    /// </summary>
    private FasterList<BuffEntity> bodies;

    /// <summary>
    /// Read by PointMassInertia. MatrixScalarMult writes into a new array, so this stays the
    /// identity.
    /// </summary>
    private readonly float[,] identity33 = new float[3,3] {{1,0,0}, {0,1,0}, {0,0,1}};
    

    public InertiaCalculator(Action<InertiaResult> callback, int capacity)
    {
        this.metrics = new InertiaResult();
        this.metricsCalculatedCallback = callback;
        this.bodies = new FasterList<BuffEntity>(capacity);
    }

    /* Replaces the stored bodies with the given ones. */
    public void SetBodies(FasterList<BuffEntity> bodies)
    {
        // Clearing first makes the call a replacement. The entries are copied, so the caller may
        // go on changing its own list.
        this.bodies.Clear();
        for (int i = 0; i < bodies.Count; i++)
        {
            this.bodies.Add(bodies[i]);
        }
    }

    /* Computes center, rotation and inertia of the stored bodies and reports them to the callback. */
    public void Calculate()
    {
        Vector3 CoG; float volume; float density;
        // The center must come first, because both later passes measure offsets from it; the
        // inertia pass also needs the rotation found in between.
        this.CalculateCOGAndVolume(out CoG, out volume, out density);

        Quaternion q = this.CalculatePrincipalRotation(CoG);
        Vector3 RoG = this.CalculateRotationalInertia(CoG, q);

        // The averaged volume and averaged density fill the last two result fields, in that order.
        this.metrics.Assign(CoG, RoG, q, volume, density);
        // The callback runs synchronously and receives the shared metrics instance.
        this.metricsCalculatedCallback(this.metrics);
    }

    private void CalculateCOGAndVolume(out Vector3 objectCenter, out float volume, out float density)
    {
        objectCenter = Vector3.zero;
        volume = 0f;
        density = 0f;

        float totalMass = 0f;
        for (int i = 0; i < bodies.Count; i++)
        {
            BuffEntity body = bodies[i];
            // Mass here is weight times scale, while the axis search and the inertia pass use
            // weight alone.
            float mass = body.objectWeight * body.objectScale;

            totalMass += mass;
            objectCenter = objectCenter + mass * GetBodyPosition(body);            
            volume = volume + body.objectVolume;
            density = density + body.objectDensity;
        }
        // These are float divisions, so with no bodies, or with masses summing to zero, they yield
        // NaN or infinity rather than throwing.
        objectCenter = objectCenter / totalMass;
        volume = volume / this.bodies.Count;
        density = density / this.bodies.Count;
    }

    private Quaternion CalculatePrincipalRotation(Vector3 objectCenter)
    {
        // Offsets live in a separate dictionary, so the rotations below never touch the bodies
        // themselves.
        var offsets = CalculateBodyOffsets(objectCenter);
        var directionRotation = Vector3.zero;
        int i, j;
        // Visits the planes (0,1), (0,2) and (1,2) in that order. Each step finds the angle that
        // removes the cross term in one plane, then turns the offsets by it.
        for (i = 0; i < 3; i++)
        {
            for (j = i + 1; j < 3; j++)
            {
                int v = GetThirdAxis(i, j);
                float Bij, Hij;
                CalculateBxBy(offsets, i, j, out Bij, out Hij, v);
                float dirSum = CalculatePrincipalAxis(Bij, Hij);
                // The angle for plane i-j is stored on the third axis, the one that plane turns
                // around, converted to degrees for Quaternion.Euler.
                directionRotation[v] = dirSum * Mathf.Rad2Deg;
                // Later planes read the already-turned offsets, so each angle depends on the ones
                // before it.
                RotateBodyOffsets(offsets, i, j, dirSum);
            }
        }
        CorrectDirection(ref directionRotation);

        return Quaternion.Euler(directionRotation);
    }

    // Brings each angle into the range (-45, 45] by quarter turns.
    private void CorrectDirection(ref Vector3 xyzRotation)
    {
        for (int a = 0; a < 3; a++)
        {
            while (xyzRotation[a] <= -45f)
            {
                this.SimplifyExtremeCases(ref xyzRotation, a, 1f);
            }
            while (xyzRotation[a] > 45f)
            {
                this.SimplifyExtremeCases(ref xyzRotation, a, -1f);
            }
        }
    }

    private void SimplifyExtremeCases(ref Vector3 xyzRotation, int axis, float transformationSign)
    {
        var quarterTurn = Vector3.zero;
        quarterTurn[axis] = transformationSign * 90f;
        // Turns the angle vector itself a quarter turn about the chosen axis. That leaves the
        // component on that axis unchanged and swaps the other two, one with a sign change; the
        // next line then shifts the axis component by 90. For example, an x angle of 100 with sign
        // -1 becomes 10, which ends the loop in CorrectDirection.
        xyzRotation = Quaternion.Euler(quarterTurn) * xyzRotation;
        xyzRotation[axis] += transformationSign * 90f;
    }


    private Vector3 CalculateRotationalInertia(Vector3 objectCenter, Quaternion dir)
    {
        var inertia = Vector3.zero;
        for (int i = 0; i < bodies.Count; i++)
        {
            BuffEntity body = bodies[i];
            Vector3 position = GetBodyPosition(body);
            Vector3 ri = position - objectCenter;
            // ri is the body's offset from the center, before rotation.
            Vector3 bodyInertia = CalculateMomentOfInertia(body, ri, dir);
            inertia = inertia + bodyInertia;
        }
        return inertia;
    }

    private Dictionary<BuffEntity, Vector3> CalculateBodyOffsets(Vector3 objectCenter)
    {
        Dictionary<BuffEntity, Vector3> offsets = new Dictionary<BuffEntity, Vector3>();
        for (int i = 0; i < bodies.Count; i++)
        {
            BuffEntity body = bodies[i];
            Vector3 halfShapeSum = GetBodyPosition(body);
            Vector3 addQ = halfShapeSum - objectCenter;
            // Bodies that compare equal share one entry; the last write wins.
            offsets[body] = addQ;
        }
        return offsets;
    }

    private void CalculateBxBy(Dictionary<BuffEntity, Vector3> offsets, int ax, int ay, out float Bij, out float Hij, int v)
    {
        Bij = Hij = 0f;
        for (int i = 0; i < this.bodies.Count; i++)
        {
            BuffEntity body = bodies[i];
            Vector3 xyzShapePos = offsets[body];
            float xxValue = xyzShapePos[ax];
            float yyValue = xyzShapePos[ay];
            // For the planes turning about x or z, the first coordinate is negated. This flips the
            // sign of the cross term, and so of the angle, while leaving the squared difference
            // unchanged.
            if (v == 0 || v == 2) xxValue = -xxValue;

            Hij = Hij + body.objectWeight * xxValue * yyValue;
            Bij = Bij + body.objectWeight * (xxValue*xxValue - yyValue*yyValue);
        }
        // Doubling the cross term lets CalculatePrincipalAxis take half of atan(-H/B) as the
        // turning angle.
        Hij = 2 * Hij;
    }

    private float CalculatePrincipalAxis(float Bij, float Hij)
    {
        float bA;
        // A zero cross term yields no rotation; a zero difference with a cross term yields a
        // quarter of a half turn, the limit of the formula below, without dividing by zero.
        if (Hij == 0f)
        {
            bA = 0f;
        }
        else if (Bij == 0f)
        {
            bA = -Mathf.Sign(Hij) * Mathf.PI * 0.25f;
        }
        else
        {
            // For example, B = 2 and H = 2 give atan(-1) / 2, which is -π/8, or -22.5 degrees.
            // Results lie strictly between -π/4 and π/4.
            bA = Mathf.Atan(-Hij / Bij) * 0.5f;
        }
        return bA;
    }

    private void RotateBodyOffsets(Dictionary<BuffEntity, Vector3> offsets, int ax, int ay, float dir)
    {
        for (int i = 0; i < this.bodies.Count; i++)
        {
            BuffEntity body = bodies[i];
            float xx, yy;
            Vector3 xyzShapePos = offsets[body];
            xx = xyzShapePos[ax];
            yy = xyzShapePos[ay];

            // A standard plane rotation by dir radians. Both old coordinates are read before
            // either is written.
            xyzShapePos[ax] = xx * Mathf.Cos(dir) - yy * Mathf.Sin(dir);
            xyzShapePos[ay] = xx * Mathf.Sin(dir) + yy * Mathf.Cos(dir);
            offsets[body] = xyzShapePos;
        }
    }

    /// <summary>
    /// Wraps any index into 0..2; for example, 4 becomes 1 and -1 becomes 2.
    /// </summary>
    private int GetAxisRoll(int i)
    {
        while (i < 0) i = i + 3;
        while (i >= 3) i = i - 3;
        return i;
    }

    private int GetThirdAxis(int ax, int ay)
    {
        for (int v = 0; v < 3; v++)
        {
            if (v != ax && v != ay) return v;
        }
        // The loop always returns first, since two indices can exclude at most two of the three
        // axes.
        return 0;
    }

    private float[,] MatrixVecToN(Vector3 _a, Vector3 _b)
    {
        float[,] __a = new float[3, 3];
        for (int __i = 0; __i < 3; __i++)
        {
            for (int __j = 0; __j < 3; __j++)
            {
                // Outer product: entry (i, j) is a[i] * b[j].
                __a[__i, __j] = _a[__i] * _b[__j];
            }
        }
        return __a;
    }

    private float[,] MatrixScalarMult(float[,] matrix, float scalar)
    {
        float[,] __a = new float[3, 3];
        for (int __i = 0; __i < 3; __i++)
        {
            for (int __j = 0; __j < 3; __j++)
            {
                __a[__i, __j] = matrix[__i, __j] * scalar;
            }
        }
        return __a;
    }

    private float[,] MatrixSub(float[,] matrix, float[,] matrix2)
    {
        float[,] __a = new float[3, 3];
        for (int __i = 0; __i < 3; __i++)
        {
            for (int __j = 0; __j < 3; __j++)
            {
                __a[__i, __j] = matrix[__i, __j] - matrix2[__i, __j];
            }
        }
        return __a;
    }

    private Vector3 GetDiagonalVector3(float[,] matrix)
    {
        return new Vector3(matrix[0, 0], matrix[1, 1], matrix[2, 2]);
    }

    /* Sums the box inertia and the offset inertia of every shape of the body. */
    private Vector3 CalculateMomentOfInertia(BuffEntity body, Vector3 ri, Quaternion dir)
    {
        Vector3 accIm = Vector3.zero;
        // A body whose shapes have no total volume skips the loop and contributes nothing.
        float sumShapesVol = CalculateShapesVolume(body.shapes);
        if (sumShapesVol > 0f)
        {
            for (int shapeIndex = 0; shapeIndex < body.shapes.Length; shapeIndex++)
            {
                NavVertex[] shapeArray = body.shapes;
                BoxShape shape = shapeArray[shapeIndex].Shape;
                float shapeVolume = GetShapeVolume(shape);
                // Each shape takes a share of the body's weight in proportion to its volume.
                float shapeMass = body.objectWeight * (shapeVolume / sumShapesVol);

                Vector3 shapeSize = shape.GetSize();
                Vector3 shapePos = shape.GetPosition();
                // The shape's offset from the center is expressed in the principal frame by
                // undoing the found rotation.
                Vector3 Irii = Quaternion.Inverse(dir) * (ri + shapePos);
                Vector3 fTriIrilr = this.PointMassInertia(shapeMass, Irii);
                Vector3 IRm = this.BoxInertia(shapeMass, shapeSize);
                CorrectMagnitudes(ref IRm, ref fTriIrilr);
                Vector3 iii = IRm + fTriIrilr;
                accIm = accIm + iii;
            }
        }
        // The share is added per body, before bodies are summed, so it depends on each body's own
        // vector length.
        AddMagnitudeShare(ref accIm);
        return accIm;
    }

    // Diagonal of the point mass inertia m * (|r|^2 * I - r * r^T)
    private Vector3 PointMassInertia(float m, Vector3 IRi)
    {
        // For example, m = 2 and r = (1, 0, 0): |r|² = 1, the diagonal of I - r·rᵀ is (0, 1, 1),
        // and the result is (0, 2, 2).
        float IRiSqrMag = Vector3.Dot(IRi, IRi);
        float[,] id3 = MatrixScalarMult(identity33, IRiSqrMag);
        float[,] ri = MatrixVecToN(IRi, IRi);

        float[,] r = MatrixSub(id3, ri);
        float[,] __r = MatrixScalarMult(r, m);

        Vector3 r3 = GetDiagonalVector3(__r);
        return r3;
    }

    /* Box inertia diagonal: m / 12 * (b^2 + c^2) for each axis,
    with b and c the sizes along the other two axes. */
    private Vector3 BoxInertia(float m, Vector3 IR)
    {
        Vector3 IRm = Vector3.zero;
        float twelfthMass = m / 12f;
        for (int y = 0; y < 3; y++)
        {
            // For example, m = 12 and size (1, 2, 3) give x: 4 + 9 = 13, y: 9 + 1 = 10 and z: 1 +
            // 4 = 5.
            float x1 = IR[GetAxisRoll(y+1)], x2 = IR[GetAxisRoll(y+2)];
            IRm[y] = twelfthMass * (x1 * x1 + x2 * x2);
        }
        return IRm;
    }

    private void CorrectMagnitudes(ref Vector3 IRm, ref Vector3 fTriIRiILr) {
        for (int y = 0; y < 3; y++) {
            // Taking absolute values keeps both terms non-negative, even for a negative weight.
            IRm[y] = Mathf.Abs(IRm[y]);
            fTriIRiILr[y] = Mathf.Abs(fTriIRiILr[y]);
        }
    }

    // Adds a fifteenth of the vector's length to each component.
    private void AddMagnitudeShare(ref Vector3 accIm) {
        float im = accIm.magnitude;
        // For example, (3, 4, 0) has length 5, so 1/3 is added to each component, giving roughly
        // (3.33, 4.33, 0.33).
        Vector3 sm = Vector3.one * im * (1/15f);
        accIm = accIm + sm;
    }

    private Vector3 GetBodyPosition(BuffEntity body)
    {
        // Returns the anchor point converted by ToWorldPoint, plus the normal-axis direction
        // scaled by the anchor distance and converted by ToWorldVector, both for the player
        // target.
        return MuzzleLocator.ToWorldPoint(body.AnchorPoint, TargetType.Player)
            + MuzzleLocator.ToWorldVector(ScaleTable.AxisToVector(body.NormalAxis) * body.AnchorDistance, TargetType.Player);
    }

    private float CalculateShapesVolume(NavVertex[] shapeArray)
    {
        float shapesVol = 0f;
        for (int i = 0; i < shapeArray.Length; i++)
        {
            shapesVol = shapesVol + GetShapeVolume(shapeArray[i].Shape);
        }
        return shapesVol;
    }

    private float GetShapeVolume(BoxShape shape)
    {
        Vector3 size = shape.GetSize();
        // The absolute value keeps volume positive when a size component is negative.
        return Mathf.Abs(size.x*size.y*size.z);
    }
}
