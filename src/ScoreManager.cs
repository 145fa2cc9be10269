/*
 * Adds one point when a collider tagged tag0 enters this trigger, unless DeathTrigger reports a
 * loss, and then updates the gameplay score text.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{

    public int score, coins;
    public TextMesh tmGPScore, tmGPCoins;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (!FindObjectOfType<DeathTrigger>().hasLost && other.tag.Equals("tag0"))
        {
            score++;
            tmGPScore.text = score.ToString();
            // Retagging the object stops it from scoring a second time.
            other.tag = "tag1";
        }
    }
    void OnGUI()
    {
    }

}
