/// <summary>
/// The player's field bounds as set in the Inspector; nothing reads them, since
/// ContactWithBoundary wraps the ship instead.
/// </summary>
[System.Serializable]
public class Done_Boundary
{
}
