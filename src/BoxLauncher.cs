/*
 * Fires a box from the launcher's position on a fixed-step timer during gameplay, choosing from
 * the start of boxPrefabs, and the range of choices widens as the ScoreManager score passes set
 * windows. A loss shrinks the choice back to two prefabs. Pause and free time freeze both
 * unlocking and the countdown, and square-only mode fires a single prefab.
 */
using UnityEngine;

public class BoxLauncher : MonoBehaviour
{

    public GameObject[] boxPrefabs;
    /// <summary>
    /// Highest boxPrefabs index that may be fired. Random.Range with an int upper bound of
    /// lastUnlockedShape+1 excludes that bound, so it picks 0 through this value, and boxPrefabs
    /// needs at least 9 entries once this reaches 8.
    /// </summary>
    private int lastUnlockedShape;
    public float fireDelay = 3;
    public float nextFire = 1;
    public float fireVelocity = 3;

    public GameObject squareOnlyPrefabs;
    private int powercnt;
    private int newshapestartcnt = 5;
 
    public AudioSource auboxlauncher;

    void Start()
    {
        lastUnlockedShape = 1;
    }

    private void FixedUpdate()
    {
        if (Menu.level == Menu.Level.gameplay)
        {

            if (FindObjectOfType<DeathTrigger>().hasLost)
            {
                lastUnlockedShape = 1;
            }
            else if (DeathTrigger.ispause == false && DeathTrigger.isfreetime == false)
            {
                // Each window is open only strictly between two scores, such as above 5 and below
                // 7. Outside the windows the value is left alone, so it stays raised until a loss.
                if ((FindObjectOfType<ScoreManager>().score > newshapestartcnt) && (FindObjectOfType<ScoreManager>().score < (newshapestartcnt + 2)))
                {
                    lastUnlockedShape = 3;
                }
                else if ((FindObjectOfType<ScoreManager>().score > (newshapestartcnt + 4)) && (FindObjectOfType<ScoreManager>().score < (newshapestartcnt + 6)))
                {
                    lastUnlockedShape = 4;
                }
                else if ((FindObjectOfType<ScoreManager>().score > (newshapestartcnt + 9)) && (FindObjectOfType<ScoreManager>().score < (newshapestartcnt + 11)))
                {
                    lastUnlockedShape = 6;
                }
                else if ((FindObjectOfType<ScoreManager>().score > (newshapestartcnt + 14)) && (FindObjectOfType<ScoreManager>().score < (newshapestartcnt + 16)))
                {
                    lastUnlockedShape = 8;
                }


                // In FixedUpdate, Time.deltaTime gives the fixed step, so with fireDelay 3 a box
                // leaves every 3 seconds of unpaused play.
                nextFire -= Time.deltaTime;
                if (nextFire <= 0)
                {
                    nextFire = fireDelay;

                    if (DeathTrigger.issquareonly == false)
                    {
                        GameObject clone = Instantiate(boxPrefabs[UnityEngine.Random.Range(0, lastUnlockedShape+1)],
                        transform.position, transform.rotation);
                        clone.tag = "tag0";
                        // Rotating the up vector launches the box along the launcher's local up
                        // axis.
                        clone.GetComponent<Rigidbody2D>().velocity = transform.rotation * new Vector2(0, fireVelocity);
                    }
                    else if (DeathTrigger.issquareonly == true)
                    {
                        GameObject clonesquare = Instantiate(squareOnlyPrefabs, transform.position, transform.rotation);
                        clonesquare.tag = "tag0";
                        clonesquare.GetComponent<Rigidbody2D>().velocity = transform.rotation * new Vector2(0, fireVelocity);
                    }


                    auboxlauncher.Play();
                }
            }
        }

    }
}
