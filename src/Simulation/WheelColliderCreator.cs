/*
 * Stamps each serialized WheelColliderData with this transform and its array index as priority. It
 * then passes each one to every IWheelColliderInfo on the same GameObject and records those
 * receivers in the data's list. The array is exposed through IWheelColliderComponent, and
 * WheelColliderNodeHolder supplies the matching node.
 */
using System.Collections.Generic;
using Svelto.ES;
using Svelto.ES.Legacy;
using UnityEngine;

namespace Simulation
{
	public class WheelColliderCreator : MonoBehaviour, IWheelColliderComponent
	{
		[Tooltip("In order of importance")]
		public WheelColliderData[] wheelObj;

		public WheelColliderData[] wheelData
		{
			get { return wheelObj; }
		}

		void Awake()
		{
			var wheelColliderInfos = GetComponents<IWheelColliderInfo>();
			
			for (int j = 0; j < wheelObj.Length; j++) 
			{
				var data = wheelObj [j];
				data.cubeRoot = transform;
                // The first entry gets priority 0.
                data.priority = j;  //Priority is loaded in order
				for ( int i = 0; i < wheelColliderInfos.Length; i++) 
				{
					wheelColliderInfos[i].SetWheelColliderInfo(data);
				}

				// Appends rather than replaces, so the list contains one entry for each receiver
				// on this object.
				data.wheelColliderInfo.AddRange(wheelColliderInfos);
			}
		}
	}

	[System.Serializable]
	public class WheelColliderData
	{
		public Transform wheelObj;
		public float mass;
		public float radius;
		public float wheelDampingRate;
		public float suspensionDistance;
		public Vector3 centerOffset;

		[System.NonSerialized]
		public Transform cubeRoot;
		[System.NonSerialized] 
		public int priority;
		/// <summary>
		/// This class does not assign this field.
		/// </summary>
		[System.NonSerialized]
		public WheelCollider wheelCollider;
		[System.NonSerialized]
		public List<IWheelColliderInfo> wheelColliderInfo = new List<IWheelColliderInfo>();
	}

	public sealed class WheelColliderNode : INode
	{
		public IWheelColliderComponent wheelColliderComponent;
	}

	public sealed class WheelColliderNodeHolder : UnityNodeHolder<WheelColliderNode>
	{
		protected override WheelColliderNode GenerateNode()
		{
			return new WheelColliderNode();
		}
	}
}
