/*
 * Snaps the object to the centre of a cell in the parent tiled map's grid when the scene starts.
 * Awake must run first: it sets the cell size from the map's tile size times its export scale, and
 * Start then reads it.
 */
using System;
using UnityEngine;

public class Adjust : MonoBehaviour
{
    private const float CELLOFFSET_X = 0f;
    private const float CELLOFFSET_Y = 0f;
    public float pivotHorizontalOffset;
    public float pivotVerticalOffset;

    private float cellWidth;
    private float cellHeight;

    // At Awake Takes Object measures
    private void Awake()
    {
        cellWidth = GetComponentInParent<Tiled2Unity.TiledMap>().TileWidth * GetComponentInParent<Tiled2Unity.TiledMap>().ExportScale;
        cellHeight = GetComponentInParent<Tiled2Unity.TiledMap>().TileHeight * GetComponentInParent<Tiled2Unity.TiledMap>().ExportScale;
    }

    private void Start()
    {
        adjust();
    }

    private void adjust()
    {
        int i, j;
        Vector2 position = transform.position;

        // The int cast truncates toward zero. With cellWidth 32, x 50 and offset 0, j is 1 and the
        // new x is 16 + 32 = 48. With y -50, i is -1 and the new y is -16 - 32 = -48, because rows
        // run downward.
        j = (int)((position.x + pivotHorizontalOffset) / cellWidth);
        i = (int)((position.y + pivotVerticalOffset) / cellHeight);

        Vector2 result;
        result.x = (cellWidth / 2 + j * cellWidth) + pivotHorizontalOffset;
        result.y = (-cellHeight / 2 + i * cellHeight) - pivotVerticalOffset;
        transform.position = result;
    }
}
