/*
 * Names the side of a bound that was hit, or inside, as values 0 to 4.
 */
namespace XNACS1Lib
{
    public enum BoundCollideStatus
    {
        CollideLeft = 0,
        CollideRight = 1,
        CollideBottom = 2,
        CollideTop = 3,
        InsideBound = 4
    }
}
