/*
 * Shows one of six fixed patterns of seven coins from tr. After all seven are collected, it waits
 * 10 seconds and shows a new random pattern. On a loss it hides every coin, banks the run's coins
 * into the saved "totalcoins", zeroes them and stops a pending refill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinsManager : MonoBehaviour
{
    public Transform[] tr;
    public int hidecoins = 7;
    public bool enable;

    /// <summary>
    /// Each row lists seven indices into tr, the largest being 14, so tr needs at least 15 entries.
    /// </summary>
    int[,] arraycoins =  { {2,5,6,7,8,9,12},
                           {0,1,2,3,4,7,12},
                           {2,3,4,7,10,11,12},
                           {0,2,4,7,10,12,14},
                           {1,3,5,7,9,11,13},
                           {0,2,4,6,8,12,14}};
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (FindObjectOfType<DeathTrigger>().hasLost)
        {
            for (int i = 0; i < tr.Length; i++)
                tr[i].gameObject.SetActive(false);

            hidecoins = 7;
            enable = false;
            // This runs every frame while lost, but coins is zeroed on the first frame, so later
            // frames add nothing.
            PlayerPrefs.SetInt("totalcoins", PlayerPrefs.GetInt("totalcoins") + FindObjectOfType<ScoreManager>().coins);
            FindObjectOfType<ScoreManager>().coins = 0;
            FindObjectOfType<ScoreManager>().tmGPCoins.text = "0";

            StopCoroutine("NewCoins");
        }

        if ((hidecoins == 0)  && (enable == false))
        {
            // Resetting the counter keeps later frames from starting the coroutine again.
            hidecoins = 7;
            enable = false;
            StartCoroutine("NewCoins");
        }
            
    }

    public void EnableCoins()
    {
        if (enable == false)
        {
            int rand = Random.Range(0, 6);
            for (int k = 0; k < 7; k++)
                tr[arraycoins[rand, k]].gameObject.SetActive(true);
            enable = true;
        }
    }

    IEnumerator NewCoins()
    {
        yield return new WaitForSeconds(10);
        if (FindObjectOfType<DeathTrigger>().hasLost==false)
          EnableCoins();
    }
}
