/*
 * Debug helper driven from Update. F11 or the printMemoryInfo field counts the items held in
 * static collections across the calling assembly. F12 or the changeToEmptyScene field starts an
 * asset unload that logs Mono and total memory figures once it finishes. Each flag is cleared
 * after its action runs, so one key press runs the action once.
 */
using System;
using Object = UnityEngine.Object;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Reflection;
using System.Collections;
using System.Linq;
using System.Collections.Generic;


public class MemoryProfilerInterface : MonoBehaviour
{
    #region Attributes

    /// <summary>
    /// Public so the actions can also be triggered from the Inspector.
    /// </summary>
    public bool printMemoryInfo = false;
    public bool changeToEmptyScene = false;

    #endregion

    #region Functions

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.F11))
            printMemoryInfo = true;

        if (Input.GetKeyUp(KeyCode.F12))
            changeToEmptyScene = true;

        if (printMemoryInfo)
        {
            printInfo();
            printMemoryInfo = false;
        }

        if (changeToEmptyScene)
        {
            unsynchLoadEmptyScene();
            changeToEmptyScene = false;
        }
    }

    private void printInfo()
    {
        int fieldIndex;
        int totalCount = 0;

        Debug.Log("Began collect of leak occurrences.");

        // Unlike UnloadUnusedAssetsCoroutine, this does not wait for the unload; the collection
        // runs right after starting it.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        // GetCallingAssembly is the assembly of printInfo's caller, which is Update in this class.
        foreach (var type in Assembly.GetCallingAssembly().GetTypes())
        {
            // Only the statics the type declares, so an inherited field is counted once, on its
            // declaring type.
            var fields = type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly);
            if (fields != null)
            {
                for (fieldIndex = 0; fieldIndex < fields.Length; fieldIndex++)
                {
                    var field = fields[fieldIndex];
                    try
                    {
                        // A field counts only if its declared type implements ICollection<T> and
                        // its value also implements non-generic ICollection. A List<T> value
                        // qualifies, while a HashSet<T> value gives null and is skipped. For
                        // example, static lists holding 3 and 5 items give a total of 8.
                        bool isCollection = field.FieldType.GetInterfaces().Any(it => it.IsGenericType && it.GetGenericTypeDefinition() == typeof(ICollection<>));
                        if (isCollection)
                        {
                            ICollection collection = field.GetValue(null) as ICollection;
                            if (collection != null)
                                totalCount += collection.Count;
                        }
                    }
                    catch (Exception e)
                    {
                        // A field whose type or value cannot be read is logged and skipped, so one
                        // failing field does not stop the scan.
                        Debug.LogWarning(e.Message);
                    }
                }
            }
        }

        Debug.Log("Finish collect of leak occurrences: " + totalCount);
    }

    private void StartUnloadUnusedAssets()
    {
        StartCoroutine(UnloadUnusedAssetsCoroutine());
    }

    private IEnumerator UnloadUnusedAssetsCoroutine()
    {
        AsyncOperation unloadUnusedAssetsTask = Resources.UnloadUnusedAssets();
        // Polls once per frame until the unload finishes, so the collection and the figures below
        // come after it completes.
        while (!unloadUnusedAssetsTask.isDone)
        {
            yield return null;
        }

        System.GC.Collect();

        Debug.Log(string.Format("Mono height: {0}", UnityEngine.Profiler.GetMonoHeapSize()));
        Debug.Log(string.Format("Mono used: {0}", UnityEngine.Profiler.GetMonoUsedSize()));
        Debug.Log(string.Format("Total allocated: {0}", UnityEngine.Profiler.GetTotalAllocatedMemory()));
        Debug.Log(string.Format("Total reserved: {0}", UnityEngine.Profiler.GetTotalReservedMemory()));
    }

    /// <summary>
    /// Only starts the unload coroutine; nothing here changes the scene.
    /// </summary>
    private void unsynchLoadEmptyScene()
    {
        StartUnloadUnusedAssets();
    }

    #endregion
}
