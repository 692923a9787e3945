// Stand-in for the billing plugin's IAPManager: a service that is not rebuilt here. It answers
// unpaid: a purchase or a restore is refused and changes nothing.
using System;
using UnityEngine;

public class IAPManager : MonoBehaviour
{
    public static IAPManager instance;
    public string[] nonConsumableProduct;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void BuyThisProduct(string productId) => Console.WriteLine("purchase refused: " + productId + " (unpaid)");

    public void RestorePurchases() => Console.WriteLine("restore refused: no purchases (unpaid)");
}
