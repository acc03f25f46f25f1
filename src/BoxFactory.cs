/*
 * Takes a pooled box and places it in the grid at (x, y) through Init, which also registers it in
 * boxGrid.
 */
using UnityEngine;

public abstract class BoxFactory : PoolFactory<Box>
{
    public Box Create(Grid grid ,int x,int y)
    {
        Box box = GetInstance();
        box.Init(grid, x, y);
        return box;
    }
}
