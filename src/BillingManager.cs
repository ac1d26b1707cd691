/*
 * Wraps Google in-app billing. Awake subscribes to the billing events, Start initialises with
 * publicKey, and a billing-supported event queries inventory for the products listed on MyMenu.
 * The query result is handed to MyMenu and also kept here.
 */
using UnityEngine;
using System.Collections.Generic;

public class BillingManager : MonoBehaviour {

	public static BillingManager Instance {
		get;
		set;
	}

	public string publicKey;
	private List<GooglePurchase> purchaseList;
	private List<GoogleSkuInfo> SkuInfoList;
	private bool eventHappen;
	bool billingSupported;

	void Awake() {
		Instance = this;
		GoogleIABManager.billingNotSupportedEvent += GoogleIABManager_billingNotSupportedEvent;
		GoogleIABManager.billingSupportedEvent += GoogleIABManager_billingSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += GoogleIABManager_queryInventorySucceededEvent;
	}

	void GoogleIABManager_queryInventorySucceededEvent (List<GooglePurchase> arg1, List<GoogleSkuInfo> arg2) {
		MyMenu.Instance.SetupBillingData (arg1, arg2);
		purchaseList = arg1;
		SkuInfoList = arg2;
	}

	void Start() {
		GoogleIAB.init(publicKey);
	}

	void GoogleIABManager_billingSupportedEvent () {
		billingSupported = true;
		eventHappen = true;
		GoogleIAB.queryInventory (MyMenu.Instance.products);
	}
	
	void GoogleIABManager_billingNotSupportedEvent (string obj) {
		billingSupported = false;
		eventHappen = true;
	}

	/// <summary>
	/// Does nothing until the billing-supported event has arrived, and if billing is unsupported
	/// the request is silently dropped.
	/// </summary>
	public void Purchase(string sku) {
		if (billingSupported) {
			GoogleIAB.purchaseProduct (sku);
		}
	}
}
