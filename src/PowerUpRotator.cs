using UnityEngine;

public class PowerUpRotator : MonoBehaviour {

	private Transform trans;
	private float rotateSpeed = 80;
	private Vector3 rotateAxis = new Vector3(0, 0, 1);
	// Use this for initialization
	void Start () {
		trans = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Degrees per second, so 60 fps turns about 1.33 per frame.
		trans.Rotate(rotateAxis, rotateSpeed * Time.deltaTime);
	}
}
