/*
 * Keeps two totals: allScore, summed by saveScore, and currentScore, summed by getScoreFromObject
 * and pushed to the listener on each gain. getCurrentRates returns their ratio, which is compared
 * with the star thresholds.
 */
using UnityEngine;

public class ScoreCalculator
{
    public interface Listener
    {
        void onScoreChanged(float actualScore);
    }

    public const float ONE_STAR = 0.7f;
    public const float TWO_STAR = 0.8f;
    public const float THREE_STAR = 0.95f;

    private float allScore ;
    private float currentScore;

    private Listener listener;

    public void setListener(Listener listener)
    {
        this.listener = listener;
    }

    public void resetScore()
    {
        // Clears only allScore; the listener receives the unchanged currentScore.
        allScore = 0;

        if(listener != null)
        {
            listener.onScoreChanged(currentScore);
        }
    }

    public void saveScore(ScoreItem obj)
    {
        allScore += obj.getScore();
    }

    public void getScoreFromObject(ScoreItem obj)
    {
        currentScore += obj.getScore();
        if (listener != null)
        {
            listener.onScoreChanged(currentScore);
        }
    }

    public float getCurrentScore()
    {
        return currentScore;
    }

    public float getCurrentRates()
    {
        // Example: 40 of 50 gives 0.8, exactly TWO_STAR. A zero or negative total gives 0 instead
        // of dividing by zero.
        if(allScore <= 0 || currentScore <= 0)
        {
            return 0;
        }

        return currentScore / allScore;
    }
}
