/*
 * Clears a -8 mark on its tile to 0; any other value is left as it is.
 */
using UnityEngine;

public class Floor : MonoBehaviour 
{
	int FX;
	int FY;

	// Use this for initialization
	void Start() 
	{
		Game.PositionToTile(transform.position, out FX, out FY);
		if (Game.Field(FX, FY) == -8) Game.SetField(FX, FY, 0);
	}
}
