/*
 * Each frame, shows the bonus button only while AdManager has a rewarded ad ready. G_GoFarming
 * opens the profile frame.
 */
using UnityEngine;

public class GoToBonus : MonoBehaviour
{
    [SerializeField]
    GameObject goBonusButtonRoot;

    [SerializeField]
    NGUIFrameInfo profileInfo;

    CrystalFarmSimple farm;
    // Use this for initialization
	void Start () {
        farm = CrystalFarmSimple.instance;
       
	}
	
	// Update is called once per frame
	void Update () {

        AdManager manager = AdManager.instance;


      // A missing AdManager hides the button instead of throwing.
      goBonusButtonRoot.SetActive(manager != null && manager.rewardedIsReady()); 

		
		
	}

    void G_GoFarming()
    {
        NGUIFrame.Show(profileInfo);
    }

}
