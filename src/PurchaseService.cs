using UnityEngine;
using Purchasing;

/// <summary>
/// Diamond packs bought in the store. A paid purchase goes to Data_Save 9 with the pack's index;
/// anything else shows a message and grants nothing.
/// </summary>
public static class PurchaseService
{
    static readonly string[] Packs = { "dia_1100", "dia_3300", "dia_5500", "dia_11000", "dia_22000" };

    public static void Purchase(string productId)
    {
        Store.Buy(productId, (paid, error) =>
        {
            if (paid)
            {
                PlayerData.Data_Save(9, System.Array.IndexOf(Packs, productId), 0, productId);
            }
            else
            {
                Debug.Log("purchase " + productId + ": " + error);
                Menu_Message.Message_Text("message_purchase_not");
            }
        });
    }
}
