/*
 * Connects UI requests and purchase results to game systems: instance methods forward purchase and
 * restore requests to iapController's IAPManager, and static methods apply the rewards that
 * IAPManager triggers.
 */
using UnityEngine;

public class IAPActions : MonoBehaviour
{

    public IAPController iapController;

    public void BuyItem(string id)
    {
        iapController.iapManager.Purchase(id);
    }

    public void RewardStars(int stars)
    {
        PlayerManager.instance.IncreaseStar(stars);
    }

    public static void RemoveAds()
    {
        HUDManager.instance.ChangeRemoveAdsButton();
    }

    public static void UnlockGame()
    {
        LockSystem.instance.UnlockALL();
    }

    public void RestorePurchase()
    {
        iapController.iapManager.RestorePurchase();
    }

    public static void GetPrize()
    {
        HUDManager.instance.WinPrize(false);
    }

}
