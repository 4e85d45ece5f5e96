using UnityEngine;

public class Diamond : MonoBehaviour 
{
	int FX;
	int FY;

	// Use this for initialization
	void Start () 
	{
		Game.PositionToTile(transform.position, out FX, out FY);
		// Marks its tile as 33. IsFreeAtPosition does not check any state.
		Game.SetField(FX, FY, 33);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public bool IsFreeAtPosition(int fx, int fy)
	{
		return (fx == FX) && (fy == FY);
	}
}
