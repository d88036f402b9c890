/// <summary>
/// The way the player, an enemy or a spawn point faces.
/// </summary>
public enum Direction
{
    Up,
    Down,
    Left,
    Right
}
