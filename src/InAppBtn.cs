using UnityEngine;

// The "OpenIAB" object: records each product the player has as PlayerPrefs sku = 1.
public class InAppBtn : MonoBehaviour {

	public void PurchaseCall(string sku){
		if(OpenIAB.purchaseProduct(sku)){
			PlayerPrefs.SetInt(sku,1);
		}
		else{
			print("Purchase of " + sku + " was not made");
		}
	}

	public void RestoreCall(){
		foreach(string sku in OpenIAB.paid){
			PlayerPrefs.SetInt(sku,1);
		}
	}
}
