/*
 * A scene-persistent singleton that counts finished races in PlayerPrefs and shows an interstitial
 * ad periodically. Awake keeps the first instance across loads and destroys any later duplicate.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrystalFarmSimple: MonoBehaviour {

    public static CrystalFarmSimple instance;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
    }
    
    void OnStartRace()
    {
    
    }

    void OnEndRace(List<GamePlayer> playerList)
    {
        int raceCount = PlayerPrefs.GetInt("RaceCount", 0);

        // Trace from 0: finishes one to five store 1 to 5, and the sixth sees 5, resets to 0 and
        // shows an ad. So an ad appears every sixth race.
        if (raceCount > 4)
        {
            PlayerPrefs.SetInt("RaceCount", 0);

            AdManager.instance.ShowInterstitial();
        }
        else {
            raceCount++;
            PlayerPrefs.SetInt("RaceCount",raceCount); }


    }

    void OnEnable()
    {
        Ride.onRaceStart += OnStartRace;
        Ride.onRaceFinish += OnEndRace;
    }

    void OnDisable()
    {
        Ride.onRaceStart -= OnStartRace;
        Ride.onRaceFinish -= OnEndRace;
    }
}
