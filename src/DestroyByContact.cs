/*
 * Gives an enemy object health that is lowered by contacts from anything carrying a Damager and by
 * Weapon-tagged triggers. A collision with the player also lowers the controller's player hp, with
 * a cooldown. When this object's hp first reaches zero, it may split into child enemies spawned
 * through the Wave, may drop a gem, hands itself to the score calculator, reports a kill to the
 * Wave and destroys itself. Start needs objects tagged GameController and Wave, and it registers
 * the object with the score calculator.
 */
using UnityEngine;

public class DestroyByContact : MonoBehaviour, ScoreItem
{
    public GameObject explosion;
    public GameObject playerExplosion;
    public int scoreValue;
    public float hpValue;
    public GameObject redGem;
    public GameObject blueGem;
    /// <summary>
    /// One child is spawned for each entry when this object is destroyed.
    /// </summary>
    public GameObject[] chieldAsteroids;
    public float redGemtAppearChance;
    public float blueGemtAppearChance;
    public float damage;

    /// <summary>
    /// Minimum number of seconds between two player contacts that both lower the player's hp.
    /// </summary>
    public float collisionFrequency = 0.2f;
    protected GameController gameController;
    private Wave currentWave;
    /// <summary>
    /// Makes the kill path run only once, even if a collision and a trigger both bring hp to zero.
    /// </summary>
    private bool destroyed;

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
        currentWave = GameObject.FindGameObjectWithTag("Wave").GetComponent<Wave>();
        gameController.getScoreCalculator().saveScore(this);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (explosion != null)
        {
            Instantiate(explosion, transform.position, transform.rotation);
        }
        GameObject otherGameObject = collision.gameObject;
        string otherGameObjectTag = otherGameObject.tag;
        switch (otherGameObjectTag)
        {
            case "Player":
                float newPlayerHp = gameController.playerHp - damage;
                // At or below zero the contact is fatal and ignores the cooldown: hp is set to 0,
                // the game is ended and the player object is destroyed.
                if (newPlayerHp <= 0)
                {
                    gameController.playerHp = 0;
                    Instantiate(playerExplosion, otherGameObject.transform.position, otherGameObject.transform.rotation);
                    gameController.GameOver();
                    Destroy(otherGameObject);
                }
                else
                {
                    PlayerController player = otherGameObject.GetComponent<PlayerController>();
                    // lastExplosion is refreshed on every contact, even one that does no damage.
                    // Example with a frequency of 0.2: contacts at 1.0, 1.1 and 1.2 seconds give
                    // gaps of 0.1, so only the first lowers hp, but every contact still pushes the
                    // player away.
                    if (Time.time - player.lastExplosion > collisionFrequency)
                    {
                        gameController.playerHp = newPlayerHp;
                    }
                    player.lastExplosion = Time.time;
                    otherGameObject.GetComponent<Rigidbody>().AddExplosionForce(10f, transform.position, 10f, 0f, ForceMode.Impulse);
                }
                break;
        }
        // Any collider carrying a Damager, the player included, lowers this object's hp. A Weapon
        // is then removed whether or not the hit was fatal.
        Damager damagerOtherObject = otherGameObject.GetComponent<Damager>();
        if (damagerOtherObject != null)
        {
            float newHpValue = hpValue - damagerOtherObject.damage;
            if (newHpValue <= 0 && !destroyed)
            {
                destroyed = true;
                hpValue = 0;
                OnDestroyAsteroid(otherGameObjectTag);
                gameController.getScoreCalculator().getScoreFromObject(this);
                currentWave.KillEnemy();
                Destroy(this.gameObject);
            }
            else
            {
                hpValue = newHpValue;
            }

            if (otherGameObjectTag == "Weapon")
                Destroy(otherGameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Only Weapon-tagged triggers are handled. The weapon is destroyed on both the fatal and
        // the non-fatal branch.
        if (other.tag == "Boundary" || other.tag == "Enemy" || other.tag == "Gem")
        {
            return;
        }
        if (other.tag == "Weapon")
        {
            if (explosion != null)
            {
                Instantiate(explosion, transform.position, transform.rotation);
            }
            Damager damagerOtherObject = other.GetComponent<Damager>();
            float newHpValue = hpValue - damagerOtherObject.damage;
            if (newHpValue <= 0 && !destroyed)
            {
                destroyed = true;
                hpValue = 0;
                string otherTag = other.tag;
                Destroy(other.gameObject);
                OnDestroyAsteroid(otherTag);
                gameController.getScoreCalculator().getScoreFromObject(this);
                currentWave.KillEnemy();
                Destroy(this.gameObject);
            }
            else
            {
                hpValue = newHpValue;
                Destroy(other.gameObject);
            }

        }
    }

    void OnDestroyAsteroid(string otherTag)
    {
        int chieldAsteroidsCount = chieldAsteroids.Length;
        if (chieldAsteroidsCount > 0)
        {
            // Integer division: 3 children give 120 and 7 give 51. With 2 children, deltaAngle is
            // 180, so child 0 heads between 126 and 171 degrees and child 1 between 252 and 342.
            float deltaAngle = 360 / chieldAsteroidsCount;
            for (int i = 0; i < chieldAsteroidsCount; i++)
            {
                float angle = deltaAngle * (i + 1) * Random.Range(0.7f, 0.95f);

                var spawnObject = currentWave.InstantiateEnemy(chieldAsteroids[i],
                    transform.position, Quaternion.Euler(0, angle, 0));
                var enemyCopy = spawnObject.GetComponent<Mover>();
                if (enemyCopy != null)
                {
                    var speedCopy = enemyCopy.speed;
                    // Each child's Mover speed is re-rolled within 2 units of its prefab value.
                    enemyCopy.speed = Random.Range(speedCopy - 2, speedCopy + 2);
                }
            }
        }
        // Drops depend on redGem being set, blue included. Blue is rolled first and red only if
        // blue fails: with chances 0.2 and 0.5, blue drops 20% of the time and red 0.8 × 0.5,
        // which is 40%.
        if (redGem != null)
        {
            if (blueGemtAppearChance >= Random.value)
            {
                Instantiate(blueGem, transform.position, transform.rotation);
            }
            else if (redGemtAppearChance >= Random.value)
            {
                Instantiate(redGem, transform.position, transform.rotation);
            }
        }
    }
}
