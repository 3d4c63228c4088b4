using UnityEngine;

/// <summary>
/// The vehicles the player can drive; the one at currentVehicleIndex is the selected one. While the
/// vehicle selection camera is on, a button per vehicle picks it.
/// </summary>
public class VehicleSelection : ALRORIOSingleton<VehicleSelection>
{
    public GameObject[] PlayableVehicles;

    public int currentVehicleIndex;

    [Tooltip("Where the first vehicle's button is drawn; the others follow below it")]
    public Rect FirstButton = new Rect(20, 20, 200, 60);

    public GameObject SelectedVehicle
    {
        get
        {
            return PlayableVehicles[currentVehicleIndex];
        }
    }

    /// <summary>
    /// Takes the vehicle at currentVehicleIndex: the main camera is back on, the selection camera
    /// off, and the references point at the vehicle.
    /// </summary>
    public void SelectVehicle()
    {
        P_Levels.I.vehicleSelectionCamera.SetActive(false);
        P_Levels.I.mainCamera.SetActive(true);
        ReferenceManager.I.RefreshRefrences();
    }

    public void PlaceVehicleAtStartingPosition()
    {
        SelectedVehicle.transform.position = P_Levels.I.startingPosition.position;
        SelectedVehicle.transform.rotation = P_Levels.I.startingPosition.rotation;
    }

    public void EnableSelectedVehicle()
    {
        SelectedVehicle.SetActive(true);
    }

    void OnGUI()
    {
        if (!P_Levels.I.vehicleSelectionCamera.activeSelf)
        {
            return;
        }
        for (int index = 0; index < PlayableVehicles.Length; index++)
        {
            Rect button = new Rect(FirstButton.x, FirstButton.y + index * (FirstButton.height + 10), FirstButton.width, FirstButton.height);
            if (GUI.Button(button, PlayableVehicles[index].name))
            {
                currentVehicleIndex = index;
                SelectVehicle();
            }
        }
    }
}
