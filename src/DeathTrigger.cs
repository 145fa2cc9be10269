/*
 * Runs the lose, continue, pause and power-up flow of a round. A 2D trigger costs a point for each
 * object entering it, and the first entry after a reset starts the continue popup. Touch events
 * from allColliders reach processButtonsDown/Up, which mostly act through FadeIn. FadeIn starts an
 * iTween camera fade and, when it completes, calls the named method on this object, and each of
 * those methods ends with FadeOut. Coins live in PlayerPrefs under "totalcoins". The three
 * power-ups exclude one another and are timed by coroutines that restart themselves.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class DeathTrigger : MonoBehaviour
{
    /// <summary>
    /// Start subscribes to TouchDown and TouchUp on each of these.
    /// </summary>
    public ObserverCollider[] allColliders;

	/// <summary>
	/// Set on the first trigger entry and cleared by continue or restart; while true, trigger
	/// entries no longer start the continue flow and power buttons are refused.
	/// </summary>
	public bool hasLost;
	public GameObject gocam;
	public GameObject goMenuUI;
	
	public GameObject goGamePlayUI;
	public GameObject goPauseUI;
	public GameObject popupGameover;
	public GameObject popupGamecontinue;
	public GameObject popupNoAds;
	public GameObject popupNoCoins;
	public GameObject goTotalCoins;
	public GameObject popupPower;
	public GameObject popupInternetConnection;

    public TextMesh tmGameOverScore;
    public TextMesh tmGameOverBest;

    public TextMesh tmGPScore;
    public TextMesh tmGPTimer;

    public TextMesh tmtotalcoins;
    public TextMesh tmGPTotalCoins;

	public GameObject goFreeTimePower;
	public GameObject goFreezPower;
    public GameObject goSquareOnlyPower;


    /// <summary>
    /// Static, so these flags outlive the scene reload done by LoadMenu. The button checks keep at
    /// most one power active.
    /// </summary>
    public static bool isfreez = false;
	public static bool isfreetime = false;
	public static bool issquareonly = false;

	public static bool ispowerstart =false;
	public static bool ispause=false;

	/// <summary>
	/// Each power's explanation popup shows only on its first purchase while these stay false.
	/// </summary>
	public static bool ispowershow1=false;
	public static bool ispowershow2=false;
	public static bool ispowershow3=false;

    private int scorevalue;
    /// <summary>
    /// Countdown lengths in seconds; each coroutine restores its value when it finishes.
    /// </summary>
    private int _freezpowertime = 10;
	private int _freetimepowertime = 10;
	private int _squareonlytime = 15;
	/// <summary>
	/// Camera Y restored whenever the continue or power popup opens.
	/// </summary>
	private float fmaincamYPos = 2.5f;

	/// <summary>
	/// Coin prices checked against the "totalcoins" balance before deduction.
	/// </summary>
	int gamecontinuecoins=50;
	int freetimecoins=30;
	int freezcoins=70;
	int squareonlycoins=50;
	/// <summary>
	/// Tells LoadPowerPopup which panel to show: 1 free time, 2 square only, 3 freeze.
	/// </summary>
	int powernum=0;

	public AudioSource aubtnclick;
	private Store objStore;
    public bool dontstop = false;
 
    void Start()
    {
        foreach (ObserverCollider collider in allColliders)
        {
            collider.TouchDown += (processButtonsDown);
            collider.TouchUp += (processButtonsUp);
        }

        // Looked up by object name, so a scene without "_scriptstore" leaves objStore unusable.
        objStore = GameObject.Find("_scriptstore").GetComponent<Store>();
    }
   
    /// <summary>
    /// A point is removed for every entry but never goes below 0. The entering object is destroyed
    /// in every case.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (FindObjectOfType<ScoreManager>().score > 0)
        {
            FindObjectOfType<ScoreManager>().score--;            
            tmGPScore.text = FindObjectOfType<ScoreManager>().score.ToString();
        }
        // hasLost stops repeated entries from stacking more fades while the continue popup is
        // pending.
        if (!hasLost)
        {
            hasLost = true;            
            FadeIn("ContinueGame", this.gameObject);

            goTotalCoins.SetActive(true);
        }
        Destroy(col.gameObject);
    }

    /// <summary>
    /// The pause-menu buttons are handled before the ispause check, so they still react while the
    /// game is paused. All other buttons are ignored while paused.
    /// </summary>
    public void processButtonsDown(ObserverTouch source)
    {
        switch (source.TouchCollider.name)
        {
	            
	        case "btnpausehome":
	            {       
					source.TouchCollider.GetComponent<Renderer>().enabled = false;
					aubtnclick.Play();
	            }
	            break;
			case "btnpauseresume":
				{
					source.TouchCollider.GetComponent<Renderer>().enabled = false;
					aubtnclick.Play();
				}
				break;
        }
		
		if(ispause)
		{
			return; 
		}

		// Hiding the renderer is the pressed look; processButtonsUp turns it back on.
		source.TouchCollider.GetComponent<Renderer>().enabled = false;
		aubtnclick.Play();
    }

    /// <summary>
    /// As on touch down, only pause-menu buttons act while paused. Every other release first
    /// restores the renderer, then dispatches by collider name.
    /// </summary>
    public void processButtonsUp(ObserverTouch source)
    {

		string bName = source.TouchCollider.name;		
        switch (bName)
        {
	            
	        case "btnpausehome":
	            {

					FadeIn("LoadMenu", this.gameObject);
	                source.TouchCollider.GetComponent<Renderer>().enabled = true;
	            }
	            break;
			case "btnpauseresume":
				{
					goPauseUI.SetActive(false);
					FadeIn("LoadResume", this.gameObject);
					source.TouchCollider.GetComponent<Renderer>().enabled = true;
				}
				break;
        }
		
		if(ispause)
		{
			return; 
		}
       
		source.TouchCollider.GetComponent<Renderer>().enabled = true;
        switch (bName)
        {            
			case "btnbuycoins":
				{
					FadeIn("OpenStore", this.gameObject);					
				}
				break;
			case "btnclosenointernet":
				{
					FadeIn("CloseNoInernet", this.gameObject);					
				}
				break;
			case "btnclosepower":
				{
					FadeIn("ClosePowerPopup", this.gameObject);					
				}
				break;
			case "btnclosenocoins":
				{		
					FadeIn("CloseNoCoins", this.gameObject);				
				}
				break;
			case "btnclosenoads":
				{					
					FadeIn("CloseNoAds", this.gameObject);				
				}
				break;
			
			case "btngbskip":
				{					
					FadeIn("LoadGameOver", this.gameObject);
				}
				break;
            case "btngbusecoins":
                {
                    // A continue needs at least 50 coins; otherwise the no-coins popup replaces
                    // the continue popup.
                    if (GetCoins() >= gamecontinuecoins)
                    {
                        CoinsDeduction(gamecontinuecoins);
                        FadeIn("ContinueWithOldGame", this.gameObject);
                    }
                    else
                    {
                        FadeIn("NoCoinsAvailable", this.gameObject);
                    }                   
                }
                break;
			case "btngbwatchvideoad":
				{					
					// Shows the default Unity Ads placement. HandleShowResult continues the game
					// only when the video was watched to the end.
					if (Advertisement.IsReady())
                    {
						var options = new ShowOptions
            			{
                			resultCallback = HandleShowResult
            			};
            			Advertisement.Show(null, options);
					}
                    else
                    {
                        FadeIn("NoAdsAvailable", this.gameObject);
                    }
				}
				break;

            case "btngohome":
                {
					FadeIn("LoadMenu", this.gameObject);					
                }
                break;
            case "btngoleaderboard":
                {                    
                    Store._instance.ShowLeaderboardUIWithGlobalID();
                }
                break;
            case "btngorestart":
                {
					FadeIn("RestartGame", this.gameObject);
                }
                break;
            case "btnpause":
                {
					goGamePlayUI.SetActive(false);
					FadeIn("LoadPause", this.gameObject);					
                }
                break;
            case "btnpowerfreetime":
                {
					
					// A power is refused after losing, while it is already active, when coins are
					// short, or while another power runs. A shortfall just does nothing, with no
					// popup.
					if (GameObject.FindObjectOfType<DeathTrigger>().hasLost)
						return;
					
					if (isfreetime)
					return;
					
                    if (GetCoins() >= freetimecoins)
                    {						
						if (isfreez || issquareonly)
                            return;
						
						// The popup arrives after the fade and sets timeScale to 0. WaitForSeconds
						// uses scaled time, so the countdown started below stays halted until
						// ClosePowerPopup.
						if(!ispowershow1)
						{
							FadeIn("LoadPowerPopup", this.gameObject);
							powernum = 1;
						}
						
						CoinsDeduction(freetimecoins);
						isfreetime=true;
                        tmGPTimer.gameObject.SetActive(true);
						tmGPTimer.text="0";
                        // Started by name, so StopCoroutine with the same string can stop it.
                        StartCoroutine("FreeTimeCountDown");
                    }                   
                }
                break;
            case "btnpowersquare":
                {
					
					if (GameObject.FindObjectOfType<DeathTrigger>().hasLost)
						return;
					
					if (issquareonly)
						return;
					
                    if (GetCoins() >= squareonlycoins)
                    {						
						if (isfreez || isfreetime)
                            return;
						
						if(!ispowershow2)
						{
							FadeIn("LoadPowerPopup", this.gameObject);
							powernum = 2;
						}
						
						CoinsDeduction(squareonlycoins);
                        issquareonly = true;
                        tmGPTimer.gameObject.SetActive(true);
                        tmGPTimer.text = "0";
                        StartCoroutine("SquareOnlyCountDown");                        
                    }
                }
                break;
            case "btnpowerfreeze":
                {
					
					if (GameObject.FindObjectOfType<DeathTrigger>().hasLost)
						return;
					
					if (isfreez)
						return;
					
                    if (GetCoins() >= freezcoins)
                    {					
						if (isfreetime || issquareonly)
	                        return;
						
						if(!ispowershow3)
						{
							FadeIn("LoadPowerPopup", this.gameObject);
							powernum = 3;
						}
						
						CoinsDeduction(freezcoins);
						isfreez=true;
                        tmGPTimer.gameObject.SetActive(true);
						tmGPTimer.text="0";
                        StartCoroutine("FreezCountDown");						
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Deducts without checking the balance; every caller compares against the price first.
    /// Example: 120 coins minus 50 stores 70 and shows 70.
    /// </summary>
    void CoinsDeduction(int deductionValue)
    {
        int currCoins = this.GetCoins() - deductionValue;
		PlayerPrefs.SetInt("totalcoins", currCoins);
		tmGPTotalCoins.text = PlayerPrefs.GetInt("totalcoins").ToString();
    }

	int GetCoins()
	{
		return PlayerPrefs.GetInt("totalcoins");
	}

	/// <summary>
	/// Fetches store products when a network route exists; otherwise the no-internet popup replaces
	/// the no-coins popup.
	/// </summary>
	void OpenStore()
	{
		goTotalCoins.SetActive(false);

		if(CommonFunctions.CheckInternetConnection())
		{
			popupNoCoins.SetActive(false);
			objStore.FetchProducts();

		}
		else
		{
			popupNoCoins.SetActive(false);
			popupInternetConnection.SetActive(true);
		}

		FadeOut();
	}

	void CloseNoInernet()
	{
		popupInternetConnection.SetActive(false);
		popupGamecontinue.SetActive(true);
		FadeOut();
	}

	void CloseNoAds()
    {        
		popupGamecontinue.SetActive(true);
		popupNoAds.SetActive(false);
		FadeOut();
    }

	void NoAdsAvailable()
	{
		popupGamecontinue.SetActive(false);
		popupNoAds.SetActive(true);
		FadeOut();

	}

	void CloseNoCoins()
    {        
		popupGamecontinue.SetActive(true);
		popupNoCoins.SetActive(false);
		FadeOut();
    }

	void NoCoinsAvailable()
	{
		popupGamecontinue.SetActive(false);
		popupNoCoins.SetActive(true);
		FadeOut();
	}

	/// <summary>
	/// timeScale is set to 0 after FadeOut starts; the fade ignores time scale, so it still
	/// finishes.
	/// </summary>
	void LoadPause()
	{
		ispause = true;
		goPauseUI.SetActive(true);
		FadeOut();
		Time.timeScale = 0f;
	}

	void LoadResume()
	{
		Time.timeScale = 1;
		ispause = false;
		goGamePlayUI.SetActive(true);
		FadeOut();
	}
	
	/// <summary>
	/// Reached through the fade after the first loss. It calls the every-third-time interstitial
	/// counter and shows the continue popup with the current coin total.
	/// </summary>
	void ContinueGame()
    {
		CommonFunctions.showAdMobWithDelay();

		gocam.transform.localPosition = new Vector3(0, fmaincamYPos, -10);

		popupGamecontinue.SetActive (true);
		goGamePlayUI.SetActive(false);
		tmtotalcoins.text = PlayerPrefs.GetInt ("totalcoins").ToString ();
		FadeOut();
    }

    /// <summary>
    /// Removing Rigidbody2D from every "taggrabbed" object stops their physics. CameraMover's
    /// target is set back to its tempTargetY.
    /// </summary>
    void ContinueWithOldGame()
    {       
			popupGamecontinue.SetActive(false);
			goGamePlayUI.SetActive(true);
			goTotalCoins.SetActive(false);
			hasLost = false;

			tmGPScore.transform.parent.gameObject.SetActive(true);       
			FindObjectOfType<CoinsManager>().EnableCoins();
		
		
		GameObject[] objects = GameObject.FindGameObjectsWithTag("taggrabbed");
		foreach (GameObject piece in objects)
		{
			Destroy(piece.GetComponent<Rigidbody2D>());
		}
		
		Debug.Log(FindObjectOfType<CameraMover>().targetY+" : Y");
		
		FindObjectOfType<CameraMover>().targetY = FindObjectOfType<CameraMover>().tempTargetY;

		Debug.Log(FindObjectOfType<CameraMover>().targetY+" : Y");

			FadeOut();

    }

    /// <summary>
    /// Clears the lost state and sets the score to 0 for a fresh round.
    /// </summary>
    void RestartGame()
    {
		popupGameover.SetActive(false);
		goGamePlayUI.SetActive(true);
		goTotalCoins.SetActive(false);
		hasLost = false;
		tmGPScore.transform.parent.gameObject.SetActive(true);
		FindObjectOfType<ScoreManager>().score = 0;
		FindObjectOfType<CoinsManager>().EnableCoins();
		FadeOut();
    }

    /// <summary>
    /// timeScale persists across scene loads, so it is restored before the reload when paused.
    /// Menu.level is static, so its value survives the reload.
    /// </summary>
    void LoadMenu()
    {        
		if(ispause)
		{
			Time.timeScale = 1;
			ispause = false;
		}
		Menu.level = Menu.Level.menu;
        Application.LoadLevel(Application.loadedLevel);
		FadeOut();
    }

    /// <summary>
    /// Keeps the higher of the score and the stored best: score 12 over best 9 stores 12. The score
    /// is reported to the leaderboard, and every "taggrabbed" object is destroyed.
    /// </summary>
    void LoadGameOver()
    {
		popupGameover.SetActive (true);
		popupGamecontinue.SetActive (false);
		tmGPScore.text = "0";

        scorevalue = FindObjectOfType<ScoreManager>().score;
        tmGameOverScore.text = "" + scorevalue;
        if (scorevalue > PlayerPrefs.GetInt("bestscore"))
        {
            PlayerPrefs.SetInt("bestscore", scorevalue);
        }
        tmGameOverBest.text = "" + PlayerPrefs.GetInt("bestscore");
        Store._instance.ReportLeaderboardWithGlobalID(scorevalue);

		GameObject[] objects = GameObject.FindGameObjectsWithTag("taggrabbed");

		Debug.Log(objects.Length);

		foreach (GameObject piece in objects)
		{
			Destroy(piece);
		}

		FadeOut();
    }

	/// <summary>
	/// Fades the camera to half opacity, then iTween calls the method named loadfunction on go.
	/// ignoretimescale lets this finish while timeScale is 0.
	/// </summary>
	void FadeIn(string loadfunction, GameObject go)
	{
		iTween.CameraFadeAdd();

		iTween.CameraFadeTo(iTween.Hash("amount", 0.5, "delay", 0, "onComplete", loadfunction, "onCompleteTarget", go, "ignoretimescale", true));
	}

	/// <summary>
	/// Fades the overlay back to clear.
	/// </summary>
	void FadeOut()
	{
		iTween.CameraFadeTo(iTween.Hash("amount", 0.0, "ignoretimescale", true));
	}

	
	/// <summary>
	/// Each pass shows the remaining seconds, decrements, waits one second and restarts while time
	/// remains and the round is not lost. From 10 it shows 10 down to 1. At the end it resets to
	/// 10, zeroes MouseManager.freezcnt and hides the timer.
	/// </summary>
	IEnumerator FreezCountDown()
	{
		tmGPTimer.text = ""+_freezpowertime;
		_freezpowertime--;
		yield return new WaitForSeconds(1);        
		if (0 < _freezpowertime && !hasLost)
		{
			StartCoroutine("FreezCountDown");   
		}
		else
		{			
			_freezpowertime = 10;
			FindObjectOfType<MouseManager>().freezcnt = 0;
			isfreez= false;
			tmGPTimer.text = "0";
			tmGPTimer.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same countdown as freeze, from 10, without touching MouseManager.
	/// </summary>
	IEnumerator FreeTimeCountDown()
	{
		tmGPTimer.text = ""+_freetimepowertime;
		_freetimepowertime--;
		yield return new WaitForSeconds(1);        
		if (0 < _freetimepowertime && !hasLost)
		{
			StartCoroutine("FreeTimeCountDown");   
		}
		else
		{			
			_freetimepowertime = 10;
			isfreetime = false;
			tmGPTimer.text = "0";
			tmGPTimer.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same countdown, from 15.
	/// </summary>
	IEnumerator SquareOnlyCountDown()
	{
        tmGPTimer.text = "" + _squareonlytime;
		_squareonlytime--;
		yield return new WaitForSeconds(1);        
		if (0 < _squareonlytime && !hasLost)
		{
			StartCoroutine("SquareOnlyCountDown");   
		}
		else
		{			
			_squareonlytime = 15;
			 issquareonly = false;
			tmGPTimer.text = "0";
			tmGPTimer.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Pauses time and opens the panel chosen by powernum, marking that power's popup as shown.
	/// </summary>
	void LoadPowerPopup()
	{		
		gocam.transform.localPosition = new Vector3(0, fmaincamYPos, -10);
		goGamePlayUI.SetActive(false);
		popupPower.SetActive(true);
		Time.timeScale = 0f;
		switch (powernum)
		{
		    case 1:
		        {		
					ispowershow1 = true;	
					goFreeTimePower.SetActive(true);
		        }
		        break;
		    case 2:
		        {
					ispowershow2 = true;	
					goSquareOnlyPower.SetActive(true);
		        }
		        break;
		    case 3:
		        {
					ispowershow3 = true;	
					goFreezPower.SetActive(true);
		        }
		        break;
		}
		FadeOut();
	}
	
	/// <summary>
	/// Hides all three power panels, whatever powernum was.
	/// </summary>
	void ClosePowerPopup()
	{		
		goGamePlayUI.SetActive(true);
		popupPower.SetActive(false);
		Time.timeScale = 1;
		
		goFreeTimePower.SetActive(false);
		goSquareOnlyPower.SetActive(false);
		goFreezPower.SetActive(false);		
		FadeOut();
	}

    void HandleShowResult (ShowResult result)
    {
        Debug.Log ("Done : " + result);
        if (result == ShowResult.Finished) {
		
			FadeIn("ContinueWithOldGame", this.gameObject);

		}
    }
}
