/*
 * Runs an in-game coin store through the VoxelBusters billing plugin. It also handles the
 * game-services sign-in, leaderboard and achievement calls. A purchase starts when FetchProducts
 * shows a wait message and requests the product list configured in NPSettings.
 * OnDidFinishRequestForBillingProducts then swaps that message for the store popup and fills in
 * each product's title and price. Releasing a purchase-tagged collider buys the matching product,
 * and OnDidFinishProductPurchase sends the result either to a success path that adds coins to the
 * PlayerPrefs "totalcoins" key or to a failure message. The methods share m_products, coinsValue
 * and the message popup's text and Done button, and the billing handlers only receive events while
 * the component is enabled.
 */
using System.Collections.Generic;
using VoxelBusters.NativePlugins;
using UnityEngine;
using VoxelBusters.Utility;

public class Store : MonoBehaviour
{
	/// <summary>
	/// Assigned in OnEnable, so it refers to whichever Store instance was enabled most recently.
	/// </summary>
	public static Store _instance;
	/// <summary>
	/// Each collider's touch events are routed to processButtonsDown and processButtonsUp in Start;
	/// processButtonsUp tells buttons apart by the collider's tag and name.
	/// </summary>
	public ObserverCollider[] allColliders;
	public GameObject popupStore;
	public GameObject popupStoreMessage;
	public GameObject btnStoreMessageDone;
	public GameObject goMenuUI;
	public GameObject popupGamecontinue;
	public GameObject goTotalCoins;
	public TextMesh tmStoreMsg;
	/// <summary>
	/// Durations in seconds for the iTween vertical scale used to open and close both popups.
	/// </summary>
	float popupCloseTime=0.15f;
	float popupOpenTime=0.15f;
	bool isSuccess=false;
	public AudioSource auButton;
	/// <summary>
	/// Coins to credit for the current purchase. It is first parsed from the tapped button's name,
	/// then overwritten in unlockProductsData when the purchased identifier is one of the three
	/// known ones.
	/// </summary>
	int coinsValue;
	#region Exposed variables
	private BillingProduct	_product	= null;
	private bool			_isPurchased = false;
	#endregion
	private string[]      m_additionalInfoTexts  = new string[0];
	private List<string>  m_results              = new List<string>();
	private int m_productIter;
	/// <summary>
	/// Taken from NPSettings in Awake. PurchaseProducts assumes entries 0, 1 and 2 are in the same
	/// order as productIdentifiers.
	/// </summary>
	private BillingProduct[] m_products;
	private bool m_productRequestFinished;
	private eLeaderboardTimeScope m_timeScope;
	/// <summary>
	/// Index order matters: position i here selects m_products[i] in PurchaseProducts and a fixed
	/// coin amount in unlockProductsData.
	/// </summary>
	string[] productIdentifiers={"tsm.500","tsm.2000","tsm.8000"};
	/// <summary>
	/// Subscribing here and unsubscribing the same handlers in OnDisable means a disabled store
	/// gets no billing callbacks, and re-enabling it does not add a second subscription.
	/// </summary>
	private void OnEnable () {
		_instance=this;
		Billing.DidFinishRequestForBillingProductsEvent	+= OnDidFinishRequestForBillingProducts;
		Billing.DidFinishProductPurchaseEvent       	+= OnDidFinishProductPurchase;
	}
	
	private void OnDisable () {
		Billing.DidFinishRequestForBillingProductsEvent	-= OnDidFinishRequestForBillingProducts;
		Billing.DidFinishProductPurchaseEvent       	-= OnDidFinishProductPurchase;
	}
	
	void Awake(){
		
		isSuccess=false;
		//Products List
		m_products			= NPSettings.Billing.Products;
		m_productRequestFinished	= false;
		// Only stored in m_additionalInfoTexts; nothing in this class reads it back.
		AddExtraInfoTexts("You can configure this feature in NPSettings->Billing Settings.",
		                  "In Billing Settings you can also store all the Product information and access it at runtime using getter NPSettings.Billing.Products.",
		                  "Billing workflow is pretty much simple. \n1. Request for product infomation.\n2. If your product list includes non consummable products, then restore old purchases.\n3. Initiate purchase using BuyProduct API. Also use IsPurchased API to check if product is already purchase or not.");
	}
	void Start(){
		// Both handlers are attached once per collider, so a collider listed twice in the array
		// would fire them twice.
		foreach (ObserverCollider coll in allColliders) {
			coll.TouchDown += new ObserverColliderTouchEventHandler (processButtonsDown);
			coll.TouchUp += new ObserverColliderTouchEventHandler (processButtonsUp);
		}
		IntiLeaderBoared();
	}
	public void Update() {
		
		// Pressing Space wipes every PlayerPrefs key, including the "totalcoins" balance.
		if (Input.GetKeyDown(KeyCode.Space))
		{
			PlayerPrefs.DeleteAll();
		}
	}
	#region Workflow calls
	/**
	 * This will fetch products
	 */
	public void StartFetchProducts()
	{
		
		// Requests product data without touching the store UI. FetchProducts is the variant that
		// also shows progress and checks connectivity.
		isSuccess=false;
		
		if(m_products == null)
		{
			Debug.Log("Product Null");
		}
		else
		{
			Debug.Log("Sending request to load product information from store.");
			
			// Load product info
			RequestBillingProducts(m_products);
			
			// debugging purpose
			for (int i = 0; i < m_products.Length; i++) {
				Debug.Log (" No Of Product = " + i + " ,Product Name = " +m_products [i].Name + " ,ProductIdentifier = " + m_products [i].ProductIdentifier + " ,Products LocalizedPrice = " + m_products [i].LocalizedPrice);
			}
		}
	}
	/// <summary>
	/// Opens the message popup and hides its Done button while the request is pending. The button
	/// reappears only when a product callback reports no products. With no connection, the Done
	/// button is shown at once so the user can dismiss the error.
	/// </summary>
	public void FetchProducts(){
		if (CommonFunctions.CheckInternetConnection ()) {
			isSuccess=false;
			openPopupStoreMessage ();
			
			btnStoreMessageDone.SetActive (false);
			tmStoreMsg.text = "Please wait...\nCommunicating\n with Store";
			
			if (m_products == null) {
				Debug.Log ("Product Null");
			} else {
				Debug.Log ("Sending request to load product information from store.");
				
				// Load product info
				RequestBillingProducts (m_products);
				
				// debugging purpose
				for (int i = 0; i < m_products.Length; i++) {
					Debug.Log (" No Of Product = " + i + " ,Product Name = " +m_products [i].Name + " ,ProductIdentifier = " + m_products [i].ProductIdentifier + " ,Products LocalizedPrice = " + m_products [i].LocalizedPrice);
				}
			}
		} else {
			openPopupStoreMessage ();
			btnStoreMessageDone.SetActive (true);
			tmStoreMsg.text = "Ooops...\nInternet\nConnection Not\nAvailable";
		}
	}
	#endregion
	public void processButtonsDown(ObserverTouch source)
	{
	}
	
	/// <summary>
	/// Processes the buttons up.
	/// </summary>
	/// <param name="source">Source.</param>
	public void processButtonsUp(ObserverTouch source)
	{
		// The collider's tag selects purchase buttons, and its name doubles as the product
		// identifier, so a purchase button's name must match an entry in productIdentifiers.
		string goName = source.TouchCollider.name;
		string goTag = source.TouchCollider.tag;
		auButton.Play();
		Debug.Log(goName);
		if(goTag.Equals("tagpurchase")){
			PurchaseProduct(goName);
			// Takes the part after the dot as the coin amount, e.g. "tsm.2000" splits to
			// {"tsm","2000"} and gives 2000. A name without a dot or with a non-numeric suffix
			// throws here, after PurchaseProduct has already been called.
			string[] strValue = goName.Split ('.');
			coinsValue=int.Parse(strValue[1]);
		} else if(goName.Equals("btnStoreBack")){
			closePopupStore();
			// Closing the store returns the user to wherever it was opened from: the menu UI in
			// the menu, or the continue popup plus coin total during gameplay.
			if(Menu.level==Menu.Level.menu)
			{
				goMenuUI.SetActive(true);
			}else if(Menu.level==Menu.Level.gameplay)
			{
				popupGamecontinue.SetActive(true);
				goTotalCoins.SetActive(true);
			}
		}else if(goName.Equals("btnStoreMessageDone")){
			if(Menu.level==Menu.Level.menu)
			{
				goMenuUI.SetActive(true);
			}else if(Menu.level==Menu.Level.gameplay)
			{
				popupGamecontinue.SetActive(true);
				goTotalCoins.SetActive(true);
			}
			closePopupStoreMessage();
		}
	}
	
	/// <summary>
	/// Replaces the store popup with a wait message and hides Done until the purchase callback sets
	/// the final text.
	/// </summary>
	private void PurchaseProduct(string product){
		isSuccess=false;
		closePopupStore();
		openPopupStoreMessage ();
		
		btnStoreMessageDone.SetActive (false);
		tmStoreMsg.text = "Please wait...\nIn the process\nof purchase\n product";
		
		PurchaseProducts(product);
	}
	
	// purchase products
	public void PurchaseProducts(string product)
	{
		Debug.Log ("Product name === "+product);
		// An identifier not in the table buys nothing, and the wait message stays up with no Done
		// button.
		if (product==productIdentifiers [0]) {
			BuyProduct (m_products [0]);
		} else if (product==productIdentifiers [1]) {
			BuyProduct (m_products [1]);
		} else if (product==productIdentifiers [2]) {
			BuyProduct (m_products [2]);
		}
	}
	void openPopupStore(){
		popupStore.SetActive (true);
		iTween.ScaleTo (popupStore,iTween.Hash("y",1d,"time",popupOpenTime,"easetype",iTween.EaseType.linear,"islocal",true));
	}
	void openPopupStoreMessage(){
		popupStoreMessage.SetActive (true);
		iTween.ScaleTo (popupStoreMessage,iTween.Hash("y",1d,"time",popupOpenTime,"easetype",iTween.EaseType.linear,"islocal",true));
	}
	void closePopupStore(){
		// Shrinks the popup to zero height, then iTween calls doAnim on this object with the popup
		// as its argument, which deactivates it. The open methods reactivate it before scaling
		// back to 1.
		iTween.ScaleTo (popupStore,iTween.Hash("y",0d,"time",popupCloseTime,"easetype",iTween.EaseType.linear,"islocal",true, "oncomplete", "doAnim", "oncompleteparams", popupStore, "oncompletetarget", gameObject));
	}
	void closePopupStoreMessage(){
		iTween.ScaleTo (popupStoreMessage,iTween.Hash("y",0d,"time",popupCloseTime,"easetype",iTween.EaseType.linear,"islocal",true, "oncomplete", "doAnim", "oncompleteparams", popupStoreMessage, "oncompletetarget", gameObject));
	}
	public void unlockProductsData(string purchse){
		// For example, "tsm.8000" sets 8000 and a stored total of 1200 becomes 9200. An unknown
		// identifier keeps whatever coinsValue already held.
		if (purchse == productIdentifiers [0]) {
			coinsValue = 500;
		} else if (purchse == productIdentifiers [1]) {
			coinsValue = 2000;
		} else if (purchse == productIdentifiers [2]) {
			coinsValue = 8000;
		}
		
		// PlayerPrefs.GetInt returns 0 when the key is absent, so the first purchase starts from
		// zero. Save writes the total to disk immediately instead of waiting for the application
		// to quit.
		PlayerPrefs.SetInt("totalcoins", PlayerPrefs.GetInt("totalcoins") + coinsValue);
		PlayerPrefs.Save();
		// FindObjectOfType returns null when no Menu or DeathTrigger exists in the loaded scene,
		// and these lines would then throw.
		FindObjectOfType<Menu>().tmCoins.text = PlayerPrefs.GetInt("totalcoins").ToString();
		FindObjectOfType<DeathTrigger>().tmtotalcoins.text = PlayerPrefs.GetInt("totalcoins").ToString();
		FindObjectOfType<Menu>().tmGPTotalCoins.text = PlayerPrefs.GetInt("totalcoins").ToString();
	}
	void doAnim(GameObject obj) {
		obj.SetActive (false);
	}
	private void billingSupportedEvent()
	{
		Debug.Log("billingSupportedEvent");
	}
	
	private void billingNotSupportedEvent( string error )
	{
		Debug.Log("billingNotSupportedEvent: " + error);
	}
	
	/// <summary>
	/// Leaves the message popup open with the Done button enabled so the user can leave it.
	/// </summary>
	private void queryInventoryFailedEvent( string error )
	{
		btnStoreMessageDone.SetActive(true);
		tmStoreMsg.text = "Products are\nnot available\nfor purchase,\nTry later...";
		Debug.Log("queryInventoryFailedEvent: " + error);
	}
	
	private void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
	}
	private void purchaseFailedEvent(  )
	{
		isSuccess=false;
		btnStoreMessageDone.SetActive(true);
		tmStoreMsg.text = "Oops!\nPurchase\nfailed";
	}
	
	private void consumePurchaseFailedEvent( string error )
	{
		Debug.Log("consumePurchaseFailedEvent: " + error);
	}
	/// <summary>
	/// Adds a line to m_results without clearing it; AddNewResult starts a fresh list.
	/// </summary>
	protected void	AppendResult (string _result)
	{
		m_results.Add(_result);
	}
	
	protected void	AddNewResult (string _result)
	{
		m_results.Clear();
		m_results.Add(_result);
	}
	protected void	AddExtraInfoTexts (params string[]  _infoTexts)
	{
		// A null array keeps the previous texts. Calling with no arguments passes an empty array,
		// not null, and clears them.
		if (_infoTexts == null)
			return;
		
		m_additionalInfoTexts	= _infoTexts;
	}
	#region  API methods
	
	/// <summary>
	/// Gets a value indicating whether this instance is available.
	/// </summary>
	/// <returns><c>true</c> if this instance is available; otherwise, <c>false</c>.</returns>
	public bool IsAvailable(){
		return NPBinding.Billing.IsAvailable ();
	}
	
	/// <summary>
	/// The list passed in is the NPSettings product list. The response arrives later through
	/// OnDidFinishRequestForBillingProducts.
	/// </summary>
	public void RequestBillingProducts(BillingProduct[] _products){
		NPBinding.Billing.RequestForBillingProducts (_products);
		Debug.Log ("Request Fetch Products == "+_products);
	}
	
	public bool CanMakePayments(){
		return NPBinding.Billing.CanMakePayments ();
	}
	
	public void BuyProduct(BillingProduct _product){
		NPBinding.Billing.BuyProduct (_product);
	}
	#endregion
	
	#region 
	public bool IsProductPurchased (BillingProduct _product){
		return NPBinding.Billing.IsProductPurchased (_product);
	}
	#endregion
	
	#region Extra API methods
	/// <summary>
	/// Gets the current product.
	/// </summary>
	/// <returns>The current product.</returns>
	public BillingProduct GetCurrentProduct()
	{
		// Throws if the product list is empty or m_productIter is out of range.
		return m_products[m_productIter];
	}
	
	/// <summary>
	/// Goto next product in list
	/// </summary>
	public void GotoNextProduct()
	{
		// Wraps around: with three products, index 2 becomes 3 and is reset to 0.
		m_productIter++;
		if (m_productIter >= m_products.Length)
		{
			m_productIter    = 0;
		}
	}
	
	/// <summary>
	/// This will set to previous product in list.
	/// </summary>
	public void GotoPreviousProduct()
	{
		// Wraps backwards: index 0 becomes -1 and is reset to Length - 1, which is 2 for three
		// products.
		m_productIter--;
		
		if (m_productIter < 0)
		{
			m_productIter    = m_products.Length - 1;
		}
	}
	
	/// <summary>
	/// Gets the products count.
	/// </summary>
	/// <returns>The products count.</returns>
	public int GetProductsCount()
	{
		return m_products.Length;
	}
	
	#endregion
	
	#region API callback methods
	//This will call when it finish requesting for product list
	public void OnDidFinishRequestForBillingProducts (BillingProduct[] _products, string _error){
		// A null _products response changes nothing, so the wait message from FetchProducts stays
		// up with Done hidden.
		Debug.Log ("Billing products request finished. Error = {0}. = "+_error.GetPrintableString());
		if (_products != null)
		{
			m_productRequestFinished	= true;
			
			Debug.Log ("Totally {0} billing products information were received. = "+_products.Length);
			
			
			foreach (BillingProduct _currentProduct in _products)
			{
				Debug.Log ("_currentProduct name == "+_currentProduct.ProductIdentifier);
			}
			if (_products.Length > 0)
			{
				// The message popup is swapped for the store popup only when at least one product
				// came back.
				closePopupStoreMessage ();
				openPopupStore ();
				for (int i = 0; i < _products.Length; i++) {
					
					// The popup must have a child named after each product identifier with "title"
					// and "price" children, e.g. "tsm.500/title". The title shows only the first
					// space-separated word of the product name, e.g. "Gold Pack" shows "Gold".
					string[] productTitle = _products [i].Name.Split (' ');
					popupStore.transform.Find (_products [i].ProductIdentifier + "/title").GetComponent<TextMesh> ().text = productTitle [0];
					popupStore.transform.Find (_products [i].ProductIdentifier + "/price").GetComponent<TextMesh> ().text = "@\n" + _products [i].Price;
				}
				Debug.Log ("Price == "+_products[0].Price);
			}
			else
			{
				// An empty list keeps the message popup and shows the unavailable text with Done
				// enabled.
				btnStoreMessageDone.SetActive (true);
				tmStoreMsg.text = "Products are\nnot available\nfor purchase,\nTry later...";
			}
		}
	}
	
	public void purchaseSucceededEvent( string purchase )
	{
			isSuccess=true;
			Debug.Log("purchased product: " + purchase);
			
			btnStoreMessageDone.SetActive (true);
			tmStoreMsg.text = "Congratulations!\nproduct has\nbeen purchased\nsuccessfully";
		// Credits the coins after the success text is set, so the balance labels update while the
		// message is showing.
		unlockProductsData (purchase);
	}
	
	//This will call when it complete purchase product
	private void OnDidFinishProductPurchase (BillingTransaction _transaction){
		// m_results is rebuilt for each purchase response and then filled with the transaction's
		// details.
		AddNewResult("Received product purchase response.");
		AppendResult("Product Identifier = " + _transaction.ProductIdentifier);
		AppendResult("Transaction State = " + _transaction.TransactionState);
		AppendResult("Verification State = " + _transaction.VerificationState);
		AppendResult("Transaction Date[UTC] = " + _transaction.TransactionDateUTC);
		AppendResult("Transaction Date[Local] = " + _transaction.TransactionDateLocal);
		AppendResult("Transaction Identifier = " + _transaction.TransactionIdentifier);
		AppendResult("Transaction Receipt = " + _transaction.TransactionReceipt);
		AppendResult("Error = " + _transaction.Error.GetPrintableString());
		
		if (_transaction != null){
			// Coins are credited only when verification succeeded and the state is PURCHASED. A
			// failed verification shows the failure message whatever the transaction state.
			// RESTORED, and any other verification state, leave the wait message unchanged.
			if (_transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS){
				if (_transaction.TransactionState== eBillingTransactionState.PURCHASED){
					purchaseSucceededEvent (_transaction.ProductIdentifier);
				} else if (_transaction.TransactionState == eBillingTransactionState.FAILED){
					purchaseFailedEvent ();
				}else if (_transaction.TransactionState == eBillingTransactionState.RESTORED){
					
				}
			}else if (_transaction.VerificationState == eBillingTransactionVerificationState.FAILED){
					purchaseFailedEvent ();
				}			
		}
	}
	//This will call when it finish restoring purchases
	private void OnDidFinishRestoringPurchases (BillingTransaction[] _transactions, string _error){
		
		Debug.Log("Received restore purchases response. Error = {0}. =" +_error.GetPrintableString());
		if (_transactions != null)
		{
			Debug.Log ("Count of transaction information received = {0}. = "+_transactions.Length);
			
			foreach (BillingTransaction _currentTransaction in _transactions )
			{
				Debug.Log("Product Identifier = " + _currentTransaction.ProductIdentifier);
				Debug.Log("Transaction State = " + _currentTransaction.TransactionState);
				Debug.Log("Verification State = " + _currentTransaction.VerificationState);
				Debug.Log("Transaction Date[UTC] = " + _currentTransaction.TransactionDateUTC);
				Debug.Log("Transaction Date[Local] = " + _currentTransaction.TransactionDateLocal);
				Debug.Log("Transaction Identifier = " + _currentTransaction.TransactionIdentifier);
				Debug.Log("Transaction Receipt = " + _currentTransaction.TransactionReceipt);
				Debug.Log("Error = " + _currentTransaction.Error.GetPrintableString());
				
				// Only the first identifier in productIdentifiers changes state here, by setting
				// isSuccess. The "cash." identifiers are only logged, and no restored transaction
				// credits coins.
				if(_currentTransaction.ProductIdentifier.Equals(productIdentifiers[0])){
					isSuccess=true;
				}else if(_currentTransaction.ProductIdentifier == "cash.3000"){
					Debug.Log("Restore cash 3000");
				}else if(_currentTransaction.ProductIdentifier == "cash.7000"){
					Debug.Log("Restore cash 7000");
				}else if(_currentTransaction.ProductIdentifier == "cash.15000"){
					Debug.Log("Restore cash 15000");
				}else if(_currentTransaction.ProductIdentifier == "cash.31000"){
					Debug.Log("Restore cash 31000");
				}else if(_currentTransaction.ProductIdentifier == "cash.63000"){
					Debug.Log("Restore cash 63000");
				}else if(_currentTransaction.ProductIdentifier == "cash.127000"){
					Debug.Log("Restore cash 127000");
				}
			}
		}else
			Debug.Log("transaction information null");
		
		Debug.Log("restoreTransactionsFinished");
	}
	#endregion
	public void IntiLeaderBoared(){
		// Game-services sign-in runs only in the scene named "MainMenu". The leaderboard metadata
		// count read below is only logged.
		if(Application.loadedLevelName != ("MainMenu")){return;}

		LeaderboardMetadata[] leaderboardMetadataCollection	= NPSettings.GameServicesSettings.LeaderboardMetadataCollection;
		int LeaderBoardCounter = leaderboardMetadataCollection.Length;
		Debug.Log("LeaderBoardCounter = " + LeaderBoardCounter);
		if (!IsAuthenticated())
		{
			Debug.Log("is Not Autho get auto");
			AuthenticateUser();
		}else 
			Debug.Log("is  already Autho");
	}
	#region Get User event methods
	private bool IsAuthenticated()
	{
		return NPBinding.GameServices.LocalUser.IsAuthenticated;
	}
	
	private void AuthenticateUser()
	{
		// The callback only logs. A failed sign-in is not retried until IntiLeaderBoared runs
		// again.
		NPBinding.GameServices.LocalUser.Authenticate((bool _success, string _error) => {
			Debug.Log("Local user authentication finished.");
			Debug.Log("Error. = " + _error.GetPrintableString());
			
			if (_success)
			{
				Debug.Log("Login Success = " + NPBinding.GameServices.LocalUser);
			}
		});
	}
	
	private void SignOut()
	{
		NPBinding.GameServices.LocalUser.SignOut((bool _success, string _error) => {
			if (_success)
			{
				Debug.Log("Local user is signed out successfully!");
			}
			else
			{
				Debug.Log("Request to signout local user failed.");
				Debug.Log("Error. = " + _error.GetPrintableString());
			}
		});
	}
	
	private void LoadUsers(string[] _userIDList)
	{
		NPBinding.GameServices.LoadUsers(_userIDList, (User[] _users, string _error) => {
			Debug.Log("Load users info request finished.");
			Debug.Log("Error. = " + _error.GetPrintableString());
			if (_users != null)
			{
				foreach (User _currentUser in _users)
				{
					Debug.Log("Currunt user. = " + _currentUser);
				}
			}
		});
	}
	
	#endregion
	#region Showing leaderboard  event methods
	
	/// <summary>
	/// Shows the leaderboard UI with global identifier.
	/// </summary>
	public void ShowLeaderboardUIWithGlobalID()
	{
		Debug.Log ("Sending request to show leaderboard view.");
		// Opens the leaderboard identified by CommonFunctions.LBRatingId for the time scope held
		// in m_timeScope.
		NPBinding.GameServices.ShowLeaderboardUIWithGlobalID(CommonFunctions.LBRatingId, m_timeScope,(string _error) => {
			Debug.Log ("Leaderboard view dismissed.");
			Debug.Log("Error. = " + _error.GetPrintableString());
		});
	}
	#endregion
	/// <summary>
	/// Submits the given value as the score to the CommonFunctions.LBRatingId leaderboard. The
	/// callback only logs the outcome.
	/// </summary>
	public void ReportLeaderboardWithGlobalID(int _randomScore){
		// Sending request to report score
		NPBinding.GameServices.ReportScoreWithGlobalID(CommonFunctions.LBRatingId, _randomScore, (bool _success, string _error) => {
			if (_success)
			{
				Debug.Log ("Request to report score to leaderboard with GID finished successfully. = "+CommonFunctions.LBRatingId);
				Debug.Log ("New score. = "+_randomScore);
			}
			else
			{
				Debug.Log ("Request to report score to leaderboard with GID ffailed. = "+CommonFunctions.LBRatingId);
				Debug.Log("Error. = " + _error.GetPrintableString());
			}
		});
	}
	#region ReportProgress events methods
	/// <summary>
	/// Reports the progress with achivement global identifier.
	/// </summary>
	public void ReportProgressWithAchivementGlobalID(string _achievementGID)
	{
		// Fetching the total number of steps needed to complete the achivement
		int _noOfSteps	= NPBinding.GameServices.GetNoOfStepsForCompletingAchievement(_achievementGID);
		
		int _stepsCompleted		= 100;
		// The progress sent is always 100 whatever the achievement's step count, so each call
		// reports the achievement as complete.
		double _progress		= 100;
		
		// Report current progress
		NPBinding.GameServices.ReportProgressWithGlobalID(_achievementGID, _progress, (bool _status, string _error) => {
			// The outcome replaces m_results, and the reported percentage or error is appended to
			// it.
			if (_status)
			{
				AddNewResult(string.Format("Request to report progress of achievement with GID= {0} finished successfully.", _achievementGID));
				AppendResult(string.Format("Percentage completed= {0}.", _progress));
			}
			else
			{
				AddNewResult(string.Format("Request to report progress of achievement with GID= {0} failed.", _achievementGID));
				AppendResult(string.Format("Error= {0}.", _error.GetPrintableString()));
			}
		});
	}
	#endregion
}
