using System;
using UnityEngine;

internal sealed class ViewActionBinder
{
    public ViewActionBinder()
    {
    }public void BindActions(azd view) {
        view.wap(new Action(OnActivated));
        view.war(new Action<Vector3>(OnPositionChanged));
        view.wat(new Action<int>(OnIndexChanged));
        view.wav(new Action<Vector3>(OnTargetChanged));
        view.wax(new Action(OnDeactivated));
    }public void UnbindActions(azd view) {
        view.waq(new Action(OnActivated));
        view.was(new Action<Vector3>(OnPositionChanged));
        view.wau(new Action<int>(OnIndexChanged));
        view.waw(new Action<Vector3>(OnTargetChanged));
        view.way(new Action(OnDeactivated));
    }private void OnActivated() {
    }private void OnPositionChanged(Vector3 position) {
    }private void OnIndexChanged(int index) {
    }private void OnTargetChanged(Vector3 target) {
    }private void OnDeactivated() {
    }
}
