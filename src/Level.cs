/// <summary>
/// One level's progress; BinaryFormatter writes it into the save file within Game.levels.
/// </summary>
[System.Serializable]
public class Level
{
    public string name;
    public int number;
    public bool opened;
    public int stars;
}
