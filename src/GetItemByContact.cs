/*
 * Base pickup. Start finds the GameController and registers this item with its score calculator.
 * When a Player-tagged collider enters, the item awards its score, runs the OnGetItem hook, plays
 * its optional clip at the player's position and destroys itself.
 */
using UnityEngine;

public class GetItemByContact : MonoBehaviour, ScoreItem
{
    public int scoreValue;
    public AudioClip audioClip;
    protected GameController gameController;

    public float getScore()
    {
        return scoreValue;
    }

    void Start()
    {
        GameObject gameControllerObject = GameObject.FindGameObjectWithTag("GameController");
        if (gameControllerObject != null)
        {
            gameController = gameControllerObject.GetComponent<GameController>();
        }
        if (gameController == null)
        {
            Debug.Log("Cannot find 'GameController' script");
        }
        gameController.getScoreCalculator().saveScore(this);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            gameController.getScoreCalculator().getScoreFromObject(this);
            OnGetItem(other);
            if (audioClip != null)
            {
                AudioSource.PlayClipAtPoint(audioClip, other.transform.position);
            }
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Empty here; subclasses override it to apply their own effect.
    /// </summary>
    protected virtual void OnGetItem(Collider other)
    {
    }
}
