/*
 * Shows the car-selection menu's lock, unlock and play buttons and keeps them in step with store
 * purchases. SetupBillingData takes the purchase and SKU lists from outside, picks the SKU for the
 * selected car and runs CheckPurchasing, which unlocks the cars that were bought and turns ads off
 * or on. Entry 0 of products is the no-ads product; entry j from 1 upward is the car with index j
 * in carsUnlocked. Update re-picks the SKU when the selection changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyMenu : MonoBehaviour {
	public static MyMenu Instance {get; set;}	
	public CarSelection carSelection;
	
	private List<GooglePurchase> purchaseList;
	private List<GoogleSkuInfo> skuInfoList;
	private GoogleSkuInfo currentSkuInfo;
	
	public string[] products;
	private bool noAds;
	private bool[] carsUnlocked;
			
	private Rect lockRect;
	private Rect carPriceRect;
	private Rect playRect;
	private Rect disableAdsRect;
	
	public Texture lockTexture;
	
	public GUIStyle playButtonStyle;
	public GUIStyle UnlockButtonStyle;
	public GUIStyle disableAdsButtonStyle;
	public GUIStyle middleTextStyle;
	
	public bool testGUI;
	
	void Awake () {
		Instance = this;
	}
	
	void Start () {
		// Car 0 is unlocked from the start, before any billing data arrives.
		carsUnlocked = new bool[5];
		carsUnlocked[0] = true;
		
		initGUI();	
	}
	
	void initGUI(){
		float screenW = Screen.width;
		float screenH = Screen.height;
		
		float disableAdsSize = Screen.width*0.3f;
		float buttonSize = Screen.width*0.06f;
		
		float carFrameWidth = Screen.width*0.05f;
		float carFrameHeight = Screen.height*0.05f;
		
		playRect = new Rect(screenW*0.35f,screenH*0.7f,screenW*0.3f,screenW*0.06f);
		lockRect = new Rect(screenW*0.35f,screenH*0.15f,screenW*0.3f,screenH*0.4f);
		carPriceRect = new Rect(0,screenH*0.55f,screenW,screenH*0.1f);
		disableAdsRect = new Rect(carFrameHeight,carFrameHeight,disableAdsSize,buttonSize);
	}
	
	public void SetupBillingData(List<GooglePurchase> pList, List<GoogleSkuInfo> siList){
		purchaseList = pList;
		skuInfoList = siList;
		
		for(int i = 0;i<skuInfoList.Count;i++){
			// If several SKUs match, the last one found is kept.
			if (products[carSelection.currentCar] == skuInfoList[i].productId){
				currentSkuInfo = skuInfoList[i];			
			}
		}
		
		// purchaseList must be set before CheckPurchasing runs, which is why it is only called
		// from here.
		CheckPurchasing();
	}
			
	void Update () {
		FindCurrentSkuInfo();
	}
	
	void CheckPurchasing (){
		for(int i = 0;i < purchaseList.Count; i++){
			for(int j = 1;j < products.Length; j++){
				if (purchaseList[i].productId == products[j]){
					carsUnlocked[j] = true;	
				}
			if (purchaseList[i].productId == products[0] ){
					noAds = true;
					AdsManager.Instance.DisableAds();
				}
			}
		}
		
		carsUnlocked[0] = true;
		
		// Ads are turned on only when no no-ads purchase was found and the AdsManager component is
		// enabled.
		if (noAds == false && AdsManager.Instance.enabled == true){
			AdsManager.Instance.EnableAds();
		}
	}
	
	void FindCurrentSkuInfo (){
		// Does nothing until SetupBillingData has set a SKU, and searches again only when the
		// selected car's product differs from the stored one.
		if (currentSkuInfo != null && products[carSelection.currentCar] != currentSkuInfo.productId){
			for(int i = 0;i<skuInfoList.Count;i++){
				if (products[carSelection.currentCar] == skuInfoList[i].productId){
					currentSkuInfo = skuInfoList[i];
				}
			}
		}
	}
	
	void OnGUI(){
		if (testGUI == true){
			GUI.DrawTexture(lockRect, lockTexture, ScaleMode.StretchToFill);
			GUI.Label(carPriceRect, "Unlock for: ", middleTextStyle);
			
			if(GUI.Button(playRect, string.Empty, UnlockButtonStyle)){
				BillingManager.Instance.Purchase(currentSkuInfo.productId);
			}
		}else{
			if (carsUnlocked[carSelection.currentCar]){
				CarUnlockedGUI();
			}else{
				CarLockedGUI();
			}
		}	
		
		// The no-ads button stays visible until a no-ads purchase is found.
		if (noAds == false){
			if(GUI.Button(disableAdsRect, string.Empty, disableAdsButtonStyle)){
				BillingManager.Instance.Purchase(products[0]);
			}
		}
	}

	void CarLockedGUI(){
		GUI.DrawTexture(lockRect, lockTexture, ScaleMode.StretchToFill);
		// The price comes from the SKU picked for the selected car.
		GUI.Label(carPriceRect, "Unlock for: " +  currentSkuInfo.price, middleTextStyle);
		
		if(GUI.Button(playRect, string.Empty, UnlockButtonStyle)){
			BillingManager.Instance.Purchase(currentSkuInfo.productId);
		}
	}
	
	void CarUnlockedGUI(){		
		if(GUI.Button(playRect, string.Empty, playButtonStyle)){
			// Scene 1 is loaded to start playing.
			Application.LoadLevel(1);
		}
	}
	
	
}
