using UnityEngine;

public class showcasecam : MonoBehaviour {

    public Transform rotationPoint;
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Orbits rotationPoint about world up at 20 degrees per second, so one full turn takes 18
        // s.
        transform.RotateAround(rotationPoint.position, Vector3.up, 20f * Time.deltaTime);


    }
}
