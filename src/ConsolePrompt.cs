/*
 * Every frame, shows a prompt label built by the injected factory while the main camera is within
 * distance of promptTarget and faces it within angle degrees, and hides the label otherwise.
 */
using UnityEngine;
using Svelto.Factories;
using Svelto.IoC;

public sealed class ConsolePrompt : MonoBehaviour
{
    public GameObject promptTarget;
	Camera playerCamera;

    public float angle;
    public float distance;
    
	GameObject promptLabelPrefab;
    
	public ConsoleType consoleType;

    [Inject]
    internal IGameObjectFactory GameObjectFactory { private get; set; }

    // ---------------------------------------------------------------------------------------------------------------
    void Start()
    {
        playerCamera = Camera.main;

        // Any consoleType other than Normal builds the broken-console asset.
        if (consoleType == ConsoleType.Normal)
        {
            promptLabelPrefab = GameObjectFactory.Build("ConsolesAsset");
        }
        else
        {
            promptLabelPrefab = GameObjectFactory.Build("BrokenConsolesAsset");
        }
    }


    // ---------------------------------------------------------------------------------------------------------------
    void Update()
    {
        if (Vector3.Distance(playerCamera.transform.position, promptTarget.transform.position) < distance)
        {
            Vector3 distanceVector = promptTarget.transform.position - playerCamera.transform.position;

            // Vector3.Angle returns values from 0 to 180, so an angle setting above 180 shows the
            // label at any heading inside the range.
            if (Vector3.Angle(distanceVector, playerCamera.transform.forward) < angle)
            {
                promptLabelPrefab.SetActive(true);
            }
            else
            {
                promptLabelPrefab.SetActive(false);
            }
        }
        else
        {
            promptLabelPrefab.SetActive(false);
        }
    }
}
