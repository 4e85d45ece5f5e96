/*
 * Tile selector that passes its X and Y to Game.SelectTile when clicked, or when dragged onto with
 * the button held.
 */
using UnityEngine;

public class Select : MonoBehaviour
{
    public int X = 1;
    public int Y = 1;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // While ButtonChange is positive, the selector is kept left of x=20 in the editor and 40
        // units to the right of that otherwise. The x test stops it shifting again on every frame.
        if (Game.ButtonChange > 0)
        {
            if (Game.MODE == Game.MODE_EDITOR)
            {
                if (transform.position.x > 20f)
                {
                    transform.Translate(0f - 40f, 0f, 0f);
                }
            }
            else
            {
                if (transform.position.x < 20f)
                {
                    transform.Translate(0f + 40f, 0f, 0f);
                }
            }
        }
    }

    void OnMouseDown()
    {
        Game.lastTouched = this.gameObject;

        Game.SelectTile(X, Y);
    }

    void OnMouseOver()
    {
        if (Input.GetMouseButton(0) && Game.lastTouched != this.gameObject)
        {
            OnMouseDown();
        }
    }
}
