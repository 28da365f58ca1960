using System.Collections.Generic;
using AppStore;
using UnityEngine;

/// <summary>
/// Buys and restores courses through the platform's store for SelectLevel. Course index 0 is free;
/// 1 to 3 are products. A course is marked owned only when the store reports it paid or restored.
/// Every answer clears SelectLevel's spinner.
/// </summary>
public class InGameShop : MonoBehaviour {

	private const string PRODUCT_PREFIX = "com.solvotra.minigolf.course";

	private SelectLevel selectLevel;
	private Dictionary<string, Product> products = new Dictionary<string, Product>();

	void Start() {
		selectLevel = FindObjectOfType(typeof(SelectLevel)) as SelectLevel;
		string[] productIds = new string[ SelectLevel.numberOfLevels - 1 ];
		for (int i = 1; i < SelectLevel.numberOfLevels; i++) {
			productIds[i - 1] = GetProductId( i );
		}
		Store.RequestProducts( productIds, ProductsReceived );
	}

	public static string GetProductId( int levelIndex ) {
		return PRODUCT_PREFIX + (levelIndex + 1);
	}

	public void Buy( int levelIndex ) {
		Store.Purchase( GetProductId( levelIndex ), Purchased, PurchaseFailed );
	}

	public void RestoreBuy() {
		Store.RestorePurchases( Restored );
	}

	private void ProductsReceived( List<Product> received ) {
		foreach (Product product in received) {
			products[product.productIdentifier] = product;
			selectLevel.UpdateBuyInfo( GetLevelIndex( product.productIdentifier ), product.localizedPrice );
		}
	}

	private void Purchased( Transaction transaction ) {
		Unlock( transaction );
		ReportTransaction( transaction );
		selectLevel.SetWaitState( false );
	}

	private void PurchaseFailed( string error ) {
		Debug.Log( "Purchase failed: " + error );
		selectLevel.SetWaitState( false );
	}

	private void Restored( List<Transaction> transactions ) {
		foreach (Transaction transaction in transactions) {
			Unlock( transaction );
		}
		selectLevel.SetWaitState( false );
	}

	private void Unlock( Transaction transaction ) {
		int levelIndex = GetLevelIndex( transaction.productIdentifier );
		BuyLevel.GetBuyLevel().SetLevelBought( levelIndex );
		PlayerPrefs.Save();
		selectLevel.UnlockLevel( levelIndex );
	}

	/// <summary>Only a purchase is reported: a restore brings back what was paid and counted before.</summary>
	private void ReportTransaction( Transaction transaction ) {
		Product product;
		products.TryGetValue( transaction.productIdentifier, out product );
		GoogleAnalytics analytics = FindObjectOfType<GoogleAnalytics>();
		analytics.SendInAppPurchaseTransaction( transaction.transactionIdentifier,
			product != null ? product.price : 0f,
			product != null ? product.currencyCode : string.Empty,
			product != null ? product.localizedTitle : transaction.productIdentifier,
			transaction.productIdentifier );
	}

	private static int GetLevelIndex( string productId ) {
		return int.Parse( productId.Substring( PRODUCT_PREFIX.Length ) ) - 1;
	}
}
