/// <summary>
/// Marks tape as either a user's tape or a goal tape.
/// </summary>
public enum TapeType
{
    USER, GOAL
}
