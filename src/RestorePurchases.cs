using UnityEngine;

public class RestorePurchases : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Public and parameterless, so a UI Button click event can call it.
    /// </summary>
    public void RestorePurchase ()
    {
        //Restore purchases
		PurchaseManager.instance.RestorePurchases();
		
    }
}
