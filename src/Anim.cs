/*
 * Plays a sprite-sheet animation by advancing a timer each frame and pointing the material's main
 * texture offset and scale at one cell of a grid. Update does nothing while pausedInEditor is set
 * and Game.AnimationAllowed is false. SetAnimation changes the start cell, the cell count and the
 * rate, cutting fps down to an integer.
 */
using UnityEngine;

public class Anim : MonoBehaviour  
{
    public int colCount = 1;
    public int rowCount = 1;
    public int rowNumber = 0;
    public int colNumber = 0;
    public int totalCells = 6;
    public int fps = 10;
    public float border = 0f;
    public int looping = 1;
    public bool pausedInEditor = true;
    private Vector2 offset;
    public float animTime = 0f;
    public bool selfDestruct = false;
    
    private void Update() {
        if (pausedInEditor && !Game.AnimationAllowed()) {
            return;
        }
        animTime += Time.deltaTime;
        SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
    }
    
    private void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps) {
        // Elapsed time picks the cell: 0.35 s at 10 fps gives cell 3.
        int index = (int)(animTime * fps);
        if (index >= totalCells && looping == 0) {
            if (selfDestruct && index > totalCells) {
                Destroy(gameObject);
            }
            index = totalCells - 1;
        } else {
            index = index % totalCells;
        }
        float width = (1.0f - border) / colCount;
        float height = (1.0f - border) / rowCount;
        Vector2 size = new Vector2(width,height);
        int u = index % colCount;
        int v = index / colCount;
        float x = (u + colNumber) * size.x;
        // Rows count down from the top of the texture: with two rows, row 0 gives y = 1 - 0.5 - 0
        // = 0.5.
        float y = 1.0f - size.y - (v + rowNumber) * size.y;
        Vector2 offset = new Vector2(x,y);
        renderer.material.SetTextureOffset("_MainTex", offset);
        renderer.material.SetTextureScale("_MainTex", size);
    }
    
    public void SetAnimation(int rowN, int colN, int totalC, float _fps) {
        rowNumber = rowN;
        colNumber = colN;
        totalCells = totalC;
        fps = Mathf.FloorToInt(_fps);
    }
}
