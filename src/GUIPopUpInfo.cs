/*
 * A database item recording whether its popup is currently shown.
 */
using UnityEngine;

public class GUIPopUpInfo : DBItem {

    public bool isShown = false;

}
