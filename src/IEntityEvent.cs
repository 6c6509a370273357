using UnityEngine;

/// <summary>
/// The fire timing of a weapon part: the object it fires from, and its timing started afresh.
/// </summary>
internal interface IEntityEvent
{
    void SetTargetObject(GameObject target);

    void ClearSettings();
}
