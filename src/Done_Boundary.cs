/// <summary>
/// Set on PlayerController in the Inspector; nothing reads a member of it.
/// </summary>
[System.Serializable]
public class Done_Boundary
{
}
