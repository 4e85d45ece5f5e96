/*
 * Tilts the board from the accelerometer on mobile, or from the mouse offset elsewhere, averaging
 * the last three distinct readings. It also publishes whether the primary button is held.
 */
using UnityEngine;

public class TouchControl : MonoBehaviour
{
    public GameObject board;

    public static float posX = 0f;
    public static float posY = 0f;

    private Vector3 olddir1 = new Vector2(0f, 0f);
    private Vector3 olddir2 = new Vector2(0f, 0f);

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        posX = Input.acceleration.y;
        posY = -Input.acceleration.x;

        if (!Game.IsMobile)
        {
            // Both axes divide by 1.5 screen widths so they share one scale: mouse x 800 on a
            // 1000-wide screen gives 300/1500 = 0.2.
            posX = (Input.mousePosition.x - Screen.width / 2) / (Screen.width * 1.5f);
            posY = (Input.mousePosition.y - Screen.height / 2) / (Screen.width * 1.5f);
        }

        posX = (posX + olddir1.x + olddir2.x) / 3f;
        posY = (posY + olddir1.y + olddir2.y) / 3f;

        // The history shifts only when the average changes, so a steady input does not flush the
        // older values.
        if (posX != olddir1.x || posY != olddir1.y)
        {
            olddir2 = olddir1;
            olddir1 = new Vector2(posX, posY);
        }

        if (!Game.IgnoreMousedown())
        {
            board.transform.position = new Vector3(posX * 0.9f, posY * 0.9f, 98f);
        }
        else
        {
            board.transform.position = new Vector3(0f, 0f, 98f);
        }

        bool pressed = false;

        // Clearing lastTouched on release lets the next press retrigger the object that Gate,
        // Switch and Select would otherwise skip while dragging.
        if (!Input.GetMouseButton(0))
        {
            Game.lastTouched = null;
        }
        else
        {
            pressed = true;
        }

        Game.touching = pressed;
    }
}
