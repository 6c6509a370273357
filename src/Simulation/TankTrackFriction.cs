/*
 * Builds Unity WheelFrictionCurve settings for tank-track wheels, one for forward grip and one for
 * sideways grip, from serialized tuning values. Both getters scale their stiffness by
 * groundFrictionMultiplier, by a dynamic friction value the caller passes in, and by a slope
 * scalar. CalculateSlopeScalar stores that slope scalar from an averaged ground normal, so it
 * should run before the getters for the current slope to count. Until it first runs, the scalar is
 * 1.
 */
using UnityEngine;

namespace Simulation
{
	[System.Serializable]
	public sealed class TankTrackFriction
	{
		/// <summary>
		/// Stays 1 on ground at or below angleWithFullFriction and falls to minFrictionScalar at or
		/// above angleWithMinFriction, with a linear blend in between.
		/// </summary>
		float _slopeScalar = 1;

		[Tooltip("When we have the least friction our friction is scaled by this")]
		public float minFrictionScalar;

		public float movingRPMRatio = 0.01f;
		public InterpollationCurve stoppedCurve = InterpollationCurve.InverseSquare;
		public float F_ExtremumSlip = 1f;
		public float F_ExtremumValue = 20000f;
		public float F_AsymptoteSlip = 2f;
		public float F_AsymptoteValue = 10000f;
		public float F_StiffnessFactorStopped = 0.1f;
		public float F_StiffnessFactorMoving = 0.1f;

		public float S_ExtremumSlip = 1f;
		public float S_ExtremumValue = 20000f;
		public float S_AsymptoteSlip = 2f;
		public float S_AsymptoteValue = 10000f;
		public float S_StiffnessFactorStopped = 0.1f;
		public float S_StiffnessFactorMoving = 0.1f;

		public float groundFrictionMultiplier = 1f;

		[Tooltip("When on surface of this angle or below we have full friction")]
		public float angleWithFullFriction = 30;

		[Tooltip("When on surface of this angle or above we have the least friction")]
		public float angleWithMinFriction = 60;

		//Calculate the translation of Forward friction powers from slope angle. 
		public WheelFrictionCurve GetForwardWheelFrictionCurve(float dynamicFrictionValue, float rpmRatio)
		{
			WheelFrictionCurve friction = new WheelFrictionCurve();

			float stiffness = F_StiffnessFactorMoving;

			// Below the threshold, stiffness blends between the two factors. A ratio of 0 gives
			// the moving factor and a ratio of 1 gives the stopped factor.
			if( rpmRatio < movingRPMRatio ) //When moving rpmRatio will be higher than this, so on the sides we only need this less refined calculation
			{
				float ratio = rpmRatio.InterpolateWithCurve (movingRPMRatio, stoppedCurve);
				stiffness = F_StiffnessFactorMoving + ratio * (F_StiffnessFactorStopped - F_StiffnessFactorMoving );
			}

			friction.extremumSlip = F_ExtremumSlip;
			friction.extremumValue = F_ExtremumValue;
			friction.asymptoteSlip = F_AsymptoteSlip;
			friction.asymptoteValue = F_AsymptoteValue;
			friction.stiffness = stiffness * groundFrictionMultiplier * dynamicFrictionValue * _slopeScalar;

			return friction;
		}
		
		//Calculate the translation of Sideways friction powers from slope angle.
		public WheelFrictionCurve GetSidewaysWheelFrictionCurve(float dynamicFrictionValue, float rpmRatio)
		{
			WheelFrictionCurve friction = new WheelFrictionCurve();

			// The sideways curve uses a hard 0.01 cut-off rather than movingRPMRatio and does no
			// blending, so changing movingRPMRatio has no effect here.
			float stiffness = (rpmRatio < 0.01f) 
				? S_StiffnessFactorStopped
				: S_StiffnessFactorMoving;
			
			friction.extremumSlip = S_ExtremumSlip;
			friction.extremumValue = S_ExtremumValue;
			friction.asymptoteSlip = S_AsymptoteSlip;
			friction.asymptoteValue = S_AsymptoteValue;
			friction.stiffness = stiffness * groundFrictionMultiplier * dynamicFrictionValue * _slopeScalar;

			return friction;
		}

		public void CalculateSlopeScalar(Vector3 aveHitNormals)
		{
			_slopeScalar = 1;

			// Vector3.Angle returns degrees from 0 to 180, so flat ground gives 0.
			var slopeAngle = Vector3.Angle(aveHitNormals, Vector3.up);
			if (slopeAngle >= angleWithMinFriction)
			{
				_slopeScalar = minFrictionScalar;
			}else if (slopeAngle > angleWithFullFriction)
			{
				// Worked example: with limits of 30 and 60 and a slope of 45, amount is 0.5. With
				// minFrictionScalar at 0.2, the scalar is 0.5*0.2 + 0.5 = 0.6.
				var amount = ((((slopeAngle - angleWithFullFriction) / (angleWithMinFriction - angleWithFullFriction))));
				_slopeScalar = amount * minFrictionScalar + (1 - amount) * 1;
			}
		}
	}
}
