/*
 * Collects this coin when a collider tagged "taggrabbed" enters it before a loss. It plays a
 * sound, counts the coin in ScoreManager, shows the run total and the saved total plus this run,
 * then hides itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CoinsHandler : MonoBehaviour
{
    public AudioSource aucoincollect;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if ((FindObjectOfType<DeathTrigger>().hasLost == false) && (other.tag.Equals("taggrabbed")))
        {
            aucoincollect.Play();
            FindObjectOfType<ScoreManager>().coins += 1;
            FindObjectOfType<CoinsManager>().hidecoins -= 1;

            FindObjectOfType<ScoreManager>().tmGPCoins.text = string.Empty + FindObjectOfType<ScoreManager>().coins;
            FindObjectOfType<DeathTrigger>().tmGPTotalCoins.text = (PlayerPrefs.GetInt("totalcoins") + FindObjectOfType<ScoreManager>().coins).ToString();

            this.gameObject.SetActive(false);
            // Collecting the last of the seven coins clears CoinsManager.enable, which lets
            // CoinsManager schedule the next set.
            if(FindObjectOfType<CoinsManager>().hidecoins==0)
               FindObjectOfType<CoinsManager>().enable = false;
        }
    }
}
