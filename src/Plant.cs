/*
 * Marks its tile in Game's field with -20 when it starts.
 */
using UnityEngine;

public class Plant : MonoBehaviour
{
    private int FX;
    private int FY;

    // Use this for initialization
    void Start()
    {
        Game.PositionToTile(transform.position, out FX, out FY);

        Game.SetField(FX, FY, -20);
    }
}
