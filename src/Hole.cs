/*
 * Writes -15 to its tile in Game's field at start. Sphere looks for that value to drop a ball in,
 * then replaces it with 15.
 */
using UnityEngine;

public class Hole : MonoBehaviour
{
    private int FX;
    private int FY;

    private bool Filled = false;

    // Use this for initialization
    void Start()
    {
        Game.PositionToTile(transform.position, out FX, out FY);

        if (!Filled)
        {
            Game.SetField(FX, FY, -15);
        }
    }
}
