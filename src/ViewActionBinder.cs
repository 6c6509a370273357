/*
 * Connects this object's five handlers to a view service's activation, position, index, target and
 * deactivation events, and UnbindActions detaches them in the same order.
 */
using System;
using UnityEngine;

internal sealed class ViewActionBinder
{
    public ViewActionBinder()
    {
    }public void BindActions(IViewService view) {
        view.AddActivatedListener(new Action(OnActivated));
        view.AddPositionChangedListener(new Action<Vector3>(OnPositionChanged));
        view.AddIndexChangedListener(new Action<int>(OnIndexChanged));
        view.AddTargetChangedListener(new Action<Vector3>(OnTargetChanged));
        view.AddDeactivatedListener(new Action(OnDeactivated));
    }public void UnbindActions(IViewService view) {
        // Each removal passes a new delegate over the same method and instance; delegates with the
        // same target and method compare equal, which lets a standard delegate removal match the
        // ones added in BindActions.
        view.RemoveActivatedListener(new Action(OnActivated));
        view.RemovePositionChangedListener(new Action<Vector3>(OnPositionChanged));
        view.RemoveIndexChangedListener(new Action<int>(OnIndexChanged));
        view.RemoveTargetChangedListener(new Action<Vector3>(OnTargetChanged));
        view.RemoveDeactivatedListener(new Action(OnDeactivated));
    }private void OnActivated() {
    }private void OnPositionChanged(Vector3 position) {
    }private void OnIndexChanged(int index) {
    }private void OnTargetChanged(Vector3 target) {
    }private void OnDeactivated() {
    }
}
