/*
 * Wraps Unity Ads as a singleton that persists across scene loads: the first instance is kept and
 * any later copy is destroyed. Rewarded videos are shown with RewardResult as their completion
 * callback. RewardResult raises the static onRewardPlayer event only when a video is watched to
 * the end, so listeners can grant rewards without holding a reference to the manager.
 */
using UnityEngine;
using UnityEngine.Advertisements;


  public class AdManager : MonoBehaviour
    {
        public static AdManager instance;
        public static event System.Action onRewardPlayer;
        protected string rewardVideoID = "rewardedVideo";
        protected string uadsInterstitial = "video";
        private void Awake()
        {
            if (instance != null && instance != this)
            {
                DestroyImmediate(this.gameObject);
                
            }else
            {
                instance = this;
                DontDestroyOnLoad(this.gameObject);
            }
            // This call sits outside the if/else, so a show is attempted on every Awake. Nothing
            // plays if the placement isn't ready yet.
            ShowInterstitial();
        }
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void ShowInterstitial()
        {
            if (Advertisement.IsReady(uadsInterstitial))
                Advertisement.Show(uadsInterstitial);
        }


        private void RewardResult(ShowResult result)
        {
            if (result == ShowResult.Finished)
            {
                if (onRewardPlayer != null)
                    onRewardPlayer();
            }
        }

        public bool rewardedIsReady()
        {
            return Advertisement.IsReady(rewardVideoID);
        }

        public void ShowRewardedVideo()
        {
           

            if (Advertisement.IsReady(rewardVideoID))
            {
                var options = new ShowOptions();
                options.resultCallback = RewardResult;
                Advertisement.Show(rewardVideoID, options);
            }
        }  

    }
