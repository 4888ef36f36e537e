/// <summary>
/// Nine values: the eight sides and corners around a tile, plus its center.
/// </summary>
public enum TILE_DIRECTION
{
    TOP,
    TOP_LEFT,
    TOP_RIGHT,
    BOTTOM,
    BOTTOM_LEFT,
    BOTTOM_RIGHT,
    LEFT,
    RIGHT,
    CENTER
}
