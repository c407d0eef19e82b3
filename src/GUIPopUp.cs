/*
 * The base popup behaviour. SetParent attaches the popup under an NGUIFrame. Show writes the
 * labels, stores both strings, marks its GUIPopUpInfo as shown and calls OnShow. Hide clears that
 * flag, calls OnHide and destroys the object. The G_Ok and G_Cancel handlers run the matching
 * virtual hook before hiding, so subclasses override the hooks.
 */
using UnityEngine;

public class GUIPopUp : MonoBehaviour {

    public string body;
    public string header;

    [SerializeField]
    private UILabel headerLabel;
    [SerializeField]
    private UILabel bodyLabel;
    NGUIFrame parent;

    public void SetParent(NGUIFrame parentFrm)
    {
        parent = parentFrm;
        transform.parent = parent.transform;
        transform.localScale = Vector3.one;
        Vector3 _localPos = Vector3.zero;
        // The popup sits at the parent's origin, offset by -1 on local z.
        _localPos.z = -1;
        transform.localPosition = _localPos;
        transform.localRotation = Quaternion.identity;

    }

    public void Show(string bodyMessage, string headerMessage)
    {
        if (headerLabel != null)
        {
            headerLabel.text = headerMessage;
            headerLabel.MarkAsChanged();
        }
        if (bodyLabel != null)
        {
            bodyLabel.text = bodyMessage;
            bodyLabel.MarkAsChanged();
        }

        // The strings are stored before OnShow so subclasses can read body and header there.
        body = bodyMessage;
        header = headerMessage;
        // Requires a GameItemResource on the same object whose item is a GUIPopUpInfo.
        var info = GetComponent<GameItemResource>().GetItem() as GUIPopUpInfo;

        info.isShown = true; 

        OnShow();
    }

    public void Hide()
    {
        var info = gameObject.GetComponent<GameItemResource>().GetItem() as GUIPopUpInfo;

        info.isShown = false;

        OnHide();
        // Unity defers Destroy to the end of the frame.
        Destroy(gameObject);
    }

    public virtual void OnHide()
    {

    }

    public virtual void OnShow()
    {

    }

    public virtual void OnMB_OK()
    {

    }

    void G_Ok()
    {
        OnMB_OK();
        Hide(); 
    }

    void G_Cancel()
    {
        OnMB_Cancel();
        Hide(); 
    }

    public virtual void OnMB_Cancel()
    {
      
    }

    
}
