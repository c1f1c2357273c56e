/// <summary>
/// Something worth points: ScoreCalculator adds them to the level's total when it appears and to
/// the player's score when it is destroyed or picked up.
/// </summary>
public interface ScoreItem
{
    float getScore();
}
