/*
 * A list row for one rider. UpdateItem fills the localized title, the price, both icons and the
 * lock overlay from the RiderInfo. G_Select applies the rider to the scene's PlayerCustomisation
 * model, then tells ancestor objects whether it was locked.
 */
using UnityEngine;

public class GUIRiderCustomizationListItem : GUIListItem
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


    /// <summary>
    /// Hidden in the inspector but still serialized, and set only by UpdateItem.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    RiderInfo riderInfo;
    public override void UpdateItem(object obj)
    {
        riderInfo = (RiderInfo)obj;

        title.text = Localization.Localize(riderInfo.Title);

        // Free riders show no price and no price icon.
        if (riderInfo.price > 0)
        {
            price.text = riderInfo.price.ToString();
            price.MarkAsChanged();
            // Re-enables the currency icon, since an earlier free rider may have hidden it on this
            // row.
            price_icon.gameObject.SetActive(true);
            price_icon.mainTexture = riderInfo.PriceResource.LoadIcon();
        }
        else
        {
            price.text = string.Empty;
            price_icon.gameObject.SetActive(false);
        }

        Texture _texture = riderInfo.LoadIcon();

        if (_texture != null)
        {
            icon.mainTexture = _texture;
            icon.MarkAsChanged();
            icon.Update();
        }

        // Locked means paid and not bought. For example, price 300 and not bought gives locked,
        // while price 0 is never locked.
        bool _isSelfLocked = (!riderInfo.IsBought && riderInfo.price > 0);
        isLocked.SetActive(_isSelfLocked);
    }

    public void G_Select()
    {
        PlayerCustomisation model = GameObject.FindObjectOfType<PlayerCustomisation>();
        model.SetRider(riderInfo);
        // Matches the lock overlay for any non-negative price, so free or bought riders count as
        // unlocked.
        bool isSelfUnlocked = (riderInfo.IsBought && riderInfo.price > 0) || riderInfo.price == 0;
        if (isSelfUnlocked)
        {

            // Any ancestor may handle this message, and having no handler is allowed.
            SendMessageUpwards("OnUnLockedItemSelected", riderInfo, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            SendMessageUpwards("OnLockedItemSelected", riderInfo, SendMessageOptions.DontRequireReceiver);
        }
    }
}
