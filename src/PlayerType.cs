/// <summary>
/// The car's index; the game reads it only as (int)playerType.
/// </summary>
public enum PlayerType {
}
