using UnityEngine;

public class Rotate : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
	{
	    // Spins 100 degrees per second about its own up axis, whatever the frame rate.
	    transform.Rotate(Vector3.up * Time.deltaTime * 100);
	}
}
