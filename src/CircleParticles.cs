using UnityEngine;

public class CircleParticles : MonoBehaviour 
{
	float pos = 0.0f;
	public float size = 2.5f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Circles the point (0, 1.741379) with radius size at 3 radians per second, so one turn
		// takes about 2.1 s.
		pos += 3.0f * Time.deltaTime;
		transform.position = new Vector3(
			size * Mathf.Sin(pos),
			1.741379f + size * Mathf.Cos(pos),
			transform.position.z);
	}
}
