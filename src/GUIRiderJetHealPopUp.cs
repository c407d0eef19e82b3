/*
 * A popup that sells an amount of fuel for money. The amount arrives as text in body, and the
 * price is shown when the popup opens.
 */
using UnityEngine;

public class GUIRiderJetHealPopUp : GUIPopUp {

    public PlayerResourcesInfo playerFuel;
    public PlayerResourcesInfo playerMoney;

    [SerializeField]
    UILabel priceLabel;

    private int price;

    float need;

    
    public override void OnShow()
    {
        // float.Parse throws FormatException if body is not a number.
        need =  float.Parse(body);
        // The int cast truncates. For example, need 100 gives 0.17*100+1 = 18, and need 0 costs 1.
        price = (int)(0.17f * need + 1);
        priceLabel.text = price.ToString();
    }
    public override void OnHide()
    {
    }

    public override void OnMB_OK()
    {

        if (playerMoney.resourceAmount >= price)
        {
            playerMoney.UseResource(price);
            playerFuel.AddResource(need);
        }else
        {
            // Without enough money nothing is deducted or added. Only the no-resource event fires.
            playerMoney.ForceCallNoResourceEvent();
        }
    }

    public override void OnMB_Cancel()
    {
    }
}
