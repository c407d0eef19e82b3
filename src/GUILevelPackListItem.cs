/*
 * A list row for a story-line level pack. UpdateItem sets the localization keys for the title and
 * description, the full-version-only badge, the icon, the price and the lock overlay. G_Select
 * passes the pack to the GUILevelSelectionFrame found among this object's parents.
 */
using UnityEngine;
using System;

public class GUILevelPackListItem : GUIListItem {
    [SerializeField]
    UILabel title;
    [SerializeField]
    UILabel price;
    [SerializeField]
    UITexture icon;
    [SerializeField]
    GameObject lockRoot;
    [SerializeField]
    UILabel description;
    [SerializeField]
    GameObject fullVersionOnly;
 
    StoryLineLevelPackInfo packInfo = null;

    public static event Action<StoryLineLevelPackInfo> onLevelPackSelected;

    public override void UpdateItem(object obj)
    {
        packInfo = (StoryLineLevelPackInfo)obj;

        UILocalize titleLoader = title.GetComponent<UILocalize>();
        UILocalize descLoader = description.GetComponent<UILocalize>();

        // Writing keys rather than text lets the UILocalize components supply the translated
        // strings.
        titleLoader.key = packInfo.Title;
        descLoader.key = packInfo.Description;
        
        // The badge shows only in a non-full build for a pack flagged as full-version-only. The
        // full version never shows it.
        bool _isForFullOnly = (AppModules.instance.isFullVersion == false && packInfo.fullVersionPack == true);


        fullVersionOnly.SetActive(_isForFullOnly);
        
        icon.mainTexture = packInfo.LoadIcon();
        icon.MarkAsChanged(); 
        

        price.text = packInfo.price.ToString();
        // The lock overlay follows the pack's own IsUnlocked result, not the price.
        bool _isLocked = !packInfo.IsUnlocked();
        lockRoot.SetActive(_isLocked);
    }


    public void G_Select()
    {
        // GetComponentInParent searches this object first, then its ancestors.
        GUILevelSelectionFrame frm = GetComponentInParent<GUILevelSelectionFrame>();
        frm.OnUpdateLevels(packInfo); 
    }

    void OnLocalize()
    {
       
        // Called by NGUI on a language change. It writes the translated title into the label.
        title.text = Localization.Localize(packInfo.Title);
    }
}
