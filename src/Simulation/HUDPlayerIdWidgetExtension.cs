/*
 * Abstract widget extension base, where each subclass decides how a given alpha value is applied.
 */
using UnityEngine;

namespace Simulation
{
	public abstract class HUDPlayerIdWidgetExtension : MonoBehaviour
	{
		public abstract void UpdateAlpha(float alpha);
	}
}
