// Stand-in for the store's in-app billing controller. There is no store here: every purchase answers unpaid and
// unlocks nothing. MainMenu reaches the same controller under the name GSF_InAppController.
global using GSF_InAppController = VALVOBEX_InAppController;
using UnityEngine;

public class VALVOBEX_InAppController
{
	public static readonly VALVOBEX_InAppController Instance = new VALVOBEX_InAppController();

	public void BuyInAppProduct(int productIndex)
	{
		Debug.Log("In-app product " + productIndex + " was not bought: no store, unpaid");
	}
}
