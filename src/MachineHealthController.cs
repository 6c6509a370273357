using UnityEngine;

/// <summary>
/// Shows the health of a robot's cubes: a cube darkens as it loses health.
/// </summary>
internal sealed class MachineHealthController
{
    public void ApplyDamage(BuffEntity cube)
    {
        foreach (Renderer renderer in cube.GetGameObject().GetComponentsInChildren<Renderer>(true))
        {
            foreach (Material material in renderer.materials)
            {
                if (material.HasProperty(GameView.FaderPropertyName))
                {
                    material.SetFloat(GameView.FaderPropertyName, 1f - cube.Health / (float)cube.CubeMaxHealth);
                }
            }
        }
    }
}
