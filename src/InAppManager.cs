/*
 * Handles the single "Remove Ads" purchase from one instance that is kept across scenes. Start
 * initialises the purchase manager and subscribes to its finished event if needed. Two seconds
 * later it restores an earlier purchase, updating the UI only on the main menu. BuyInApp shows the
 * loader until the flow reports back, and a success stores PaidFor as 42 and calls
 * PurchaseAftermath to grey out the buy buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class InAppManager : MonoBehaviour 
{
	
	public Button removeAdsButton;
	public Text removeAdsText;
	public Button removeAdsButtonFail;
	public Text removeAdsTextFailText;
	public Button checkPointButton;
	public Text checkPointText;
	
	private static InAppManager _instance;

	public GameObject loader;

	void Awake()
	{
		if (_instance == null) 
		{
			_instance = this;
			DontDestroyOnLoad (_instance);
		} 
		else 
		{
			Destroy (this.gameObject);
		}
	}

	void Start()
	{
		if (!SA_Singleton<UM_InAppPurchaseManager>.Instance.IsInited)
		{
			SA_Singleton<UM_InAppPurchaseManager>.Instance.Init();
			
			SetUpEvents();
		}		

		StartCoroutine (AutoRestorePurchase ());
	}

	IEnumerator AutoRestorePurchase()
	{
		yield return new WaitForSeconds (2.0f);

		// The PaidFor test means the restore happens only once; after PaidFor has been set to 42,
		// later launches skip it.
		if(SA_Singleton<UM_InAppPurchaseManager>.Instance.IsProductPurchased("Remove Ads") && PlayerPrefs.GetInt("PaidFor")<42)
		{
            MobileNativeMessage msg = new MobileNativeMessage(string.Empty, PlayerPrefs.GetString("RestorePurchaseMain"));

			PlayerPrefs.SetInt("PaidFor", 42);

			if (SceneManager.GetActiveScene().name == "MainMenu") 
			{
				PurchaseAftermath ();
			} 
		}
	} 

	void SetUpEvents()
	{
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
	}

	public void BuyInApp()
	{
		if(SA_Singleton<UM_InAppPurchaseManager>.Instance.IsInited)
		{	
			loader.SetActive (true);
			SA_Singleton<UM_InAppPurchaseManager>.Instance.Purchase("Remove Ads");
		}
	}

	void OnPurchaseFlowFinishedAction (UM_PurchaseResult result) 
	{
		loader.SetActive (false);

		// The handler detaches itself and reattaches only on failure, so a failed purchase can be
		// retried while a successful one is not handled twice.
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction -= OnPurchaseFlowFinishedAction;
		
		if(result.isSuccess) 
		{
			PlayerPrefs.SetInt("PaidFor", 42);

			PurchaseAftermath ();

			GoogleAnalytics.Client.SendEventHit("InApp Purchase", "Bought", string.Empty, -1, false);
		} 
		else 
		{
			UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
		}
	}

	void PurchaseAftermath()
	{
		removeAdsButton.interactable = false;
		// An alpha of 128 out of 255 draws the label at about half opacity next to the disabled
		// button.
		removeAdsText.color = new Color32 (255, 255, 255, 128);

		if (Application.loadedLevelName == "MainMenu") 
		{
			if (PlayerPrefs.GetInt ("CurrentCheckpoint") > 0) 
			{
				checkPointButton.interactable = true;
				checkPointText.color = new Color32 (255, 255, 255, 255);    
			}

		} 
		else if (Application.loadedLevelName == "InGame") 
		{
			removeAdsButtonFail.interactable = false;
			removeAdsTextFailText.color = new Color32 (255, 255, 255, 128);
		
			PlayerPrefs.SetInt ("PaidForAftermath", 1);
		}
	} 
}
