/*
 * A list row for one jet ski. UpdateItem fills the title, the price, both icons and the lock
 * overlay from the JetSkiInfo. G_Select applies the jet ski to the scene's PlayerCustomisation
 * model, then tells ancestor objects whether it was locked or unlocked.
 */
using UnityEngine;

public class GUIJetSkiCustomizationListItem : GUIListItem
{
    [SerializeField]
    UITexture icon;

  
    [SerializeField]
    UITexture price_icon;

    [SerializeField]
    UILabel title;

    [SerializeField]
    UILabel price; 

    [SerializeField]
    GameObject isLocked;

    [SerializeField]
    JetSkiInfo jetSkiInfo;
    
    public override void UpdateItem(object obj)
    {
        jetSkiInfo = (JetSkiInfo)obj;

        title.text = jetSkiInfo.Title; 

        // A free jet ski (price 0) shows an empty price and hides the currency icon.
        if (jetSkiInfo.price > 0)
        {
            price.text = jetSkiInfo.price.ToString();
            price_icon.mainTexture = jetSkiInfo.PriceResource.LoadIcon();
        }
        else
        {
            price.text = string.Empty;
            price_icon.gameObject.SetActive(false);
        }

        Texture _texture = jetSkiInfo.LoadIcon();

        if (_texture != null)
        {
            icon.mainTexture = _texture;
            icon.MarkAsChanged();
            icon.Update();
        }

        // Locked means paid and not bought. For example, price 500 and not bought gives locked,
        // while price 0 is never locked.
        bool _isLocked = (!jetSkiInfo.IsBought && jetSkiInfo.price > 0);
        isLocked.SetActive(_isLocked);
    }

    public void G_Select()
    {
        PlayerCustomisation model = GameObject.FindObjectOfType<PlayerCustomisation>();
        model.SetJetSki(jetSkiInfo);
        // Matches the lock overlay for any non-negative price. Bought paid items and free items
        // count as unlocked.
        bool isSelfUnlocked = (jetSkiInfo.IsBought && jetSkiInfo.price > 0) || jetSkiInfo.price == 0;
        if (isSelfUnlocked)
        {

            // SendMessageUpwards lets any ancestor handle this, and DontRequireReceiver means
            // having no handler is not an error.
            SendMessageUpwards("OnUnLockedItemSelected", jetSkiInfo, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            SendMessageUpwards("OnLockedItemSelected", jetSkiInfo, SendMessageOptions.DontRequireReceiver);
        }
        
    }
}
