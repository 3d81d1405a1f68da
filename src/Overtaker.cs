using UnityEngine;

/// <summary>
/// Counts a close call when a vehicle with the set tag is within distance to the left or right of
/// the player's centre while the player is above speedTreshold.
/// </summary>
public class Overtaker : MonoBehaviour
{
    public OvertakeListener overtakeListener;
    public PlayerVehicle player;
    public string overtakenVehiclesTag;
    public float speedTreshold = 29;
    public float distance = 0.7f;

    // Use this for initialization
    void Start ()
    {
        player = GetComponent<PlayerVehicle>();
        if(overtakeListener == null)
        {
            Debug.LogError("OvertakeListener is NOT set!");
        }
    }
	
	// Update is called once per frame
	void Update ()
    {        
        bool hited = false;
        RaycastHit hit;
        // Left is cast first. When it hits a tagged vehicle, the right side is not checked that frame.
        if(Physics.Raycast(player.COM().position, Vector3.left, out hit, distance) && hit.collider.tag == overtakenVehiclesTag)
        {
            hited = true;
        }
        else if (Physics.Raycast(player.COM().position, Vector3.right, out hit, distance))
        {
            hited = true;
        }

        if (hited && hit.collider.tag == overtakenVehiclesTag)
        {             
            Overtakee overtakee = hit.collider.transform.GetComponent<Overtakee>();
            // A vehicle counts once until its Overtakee is reset. Tagged colliders need an
            // Overtakee.
            if (overtakee.isOvertaken)
                return;

            if (player.CurrentSpeed() > speedTreshold)
            {
                overtakeListener.OnOvertakeDone(player.CurrentSpeed());
                overtakee.isOvertaken = true;
            }
        }                  
    }
}
