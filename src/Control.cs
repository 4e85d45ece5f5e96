using UnityEngine;

public class Control : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Every click goes to Game, with none of the pause or mode checks that Button makes.
	/// </summary>
	void OnMouseDown()
	{
		Game.ControlClicked(gameObject);
	}
}
