using UnityEngine;

public interface PlayerVehicle
{
    /// <summary>
    /// The centre that close calls are measured from.
    /// </summary>
    Transform COM();

    float CurrentSpeed();
}
