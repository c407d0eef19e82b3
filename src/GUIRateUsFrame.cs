/*
 * Button handler that opens the URL stored in AppLink through Application.OpenURL.
 */
using UnityEngine;

public class GUIRateUsFrame : MonoBehaviour
{
    [SerializeField]
    string AppLink = "https://play.google.com/store/apps/details?id=APP_PACKAGE_ID";

    public void G_Rate()
    {
        Application.OpenURL(AppLink);
    }
}
