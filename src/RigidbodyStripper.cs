/*
 * Destroys every Rigidbody found on the given transforms and their children as soon as it is
 * constructed, and keeps the root object.
 */
using System;
using Svelto.Command;
using Svelto.DataStructures;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.Assertions;

internal sealed class RigidbodyStripper {
    public Rigidbody Body;
    public GameObject Root;

    public RigidbodyStripper(FasterList<Transform> transforms, GameObject root) {
        Root = root;
        for (int i = 0; i < transforms.Count; i++) {
            // GetComponentsInChildren includes the transform itself but skips bodies on inactive
            // GameObjects; Destroy takes effect at the end of the frame.
            Rigidbody[] bodies = transforms[i].GetComponentsInChildren<Rigidbody>();
            foreach (Rigidbody body in bodies) UnityEngine.Object.Destroy(body);
        }
    }
}
