// Stand-in for the Unity engine's UnityEngine.Assertions namespace: files name it, nothing in it is called.
namespace UnityEngine.Assertions
{
}
