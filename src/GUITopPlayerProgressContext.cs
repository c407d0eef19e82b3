/*
 * Race progress strip. Start finds the Ride and the scene's Track. It places a marker for each
 * active checkpoint that is neither start nor finish and one for each other player, at an x of
 * their z position divided by the track length, times 800. Every frame the local player's slider
 * is set to that same ratio and the other players' markers are moved. otherAvatars[i] is paired
 * with GetOtherPlayers()[i], so both lists must keep the same order and count after Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUITopPlayerProgressContext : GUIContextFrame
{

    [SerializeField]
    UISlider progressBar;

    [SerializeField]
    UISprite backProgressSprite;

    [SerializeField]
    GameObject otherPlayersUnitsPrefab;

    [SerializeField]
    GameObject checkPointProgressPrefab;

    [SerializeField]
    Transform otherPlayersRoot;

    [SerializeField]
    Transform checkPointsRoot;

    float maxZ;
    float trackLength;
    Ride ride;

    List<GameObject> otherAvatars = new List<GameObject>();

    private void CreateMarkers()
    {
        // Assigned but never read.
        maxZ = backProgressSprite.relativeSize.y;
        var track = FindObjectOfType<Track>();
        trackLength = track.trackLength;

        foreach (var checkPoint in track.checkPoints)
        {
            if (!checkPoint.IsFinish && !checkPoint.IsStart && checkPoint.gameObject.activeInHierarchy)
            {
                var marker = Instantiate(checkPointProgressPrefab) as GameObject;
                marker.transform.parent = checkPointsRoot;
                marker.transform.localScale = Vector3.one;
                marker.transform.localRotation = Quaternion.identity;
                // Same mapping as calculatePosition: a checkpoint at z 250 on a track 1000 long
                // sits at x 200.
                marker.transform.localPosition = new Vector3(((checkPoint.transform.position.z / trackLength) * (800.0f)), 0, 0);
            }
        }
        // Only the list of player markers is cleared; checkpoint markers are left in place.
        otherAvatars.Clear();
        foreach (var rider in ride.GetOtherPlayers())
        {
            var marker = Instantiate(otherPlayersUnitsPrefab) as GameObject;
            marker.transform.parent = otherPlayersRoot;
            marker.transform.localScale = Vector3.one;
            marker.transform.localRotation = Quaternion.identity;
            marker.transform.localPosition = calculatePosition(rider.transform.position.z, trackLength);
            otherAvatars.Add(marker);
        }
    }

    void Start()
    {
        // Assigned before CreateMarkers, which reads ride.
        ride = FindObjectOfType<Ride>();
        CreateMarkers();

    }

    float calculateLocalPlayerValue(Vector3 pos)
    {
        // 0 at z 0 and 1 at a z equal to trackLength; z 500 on a track of 1000 gives a slider
        // value of 0.5.
        return pos.z / trackLength;
    }

    Vector3 calculatePosition(float _z, float _trackLength)
    {
        Vector3 result = Vector3.zero;
        result.x = (_z / _trackLength) * (800.0f);
        return result;
    }



    void Update()
    {
        if (ride != null && ride.GetLocalPlayer() != null)
        {
            var localPlayer = ride.GetLocalPlayer();
            if (localPlayer.playerJetSki != null)
            {
                var jet = localPlayer.playerJetSki;
                progressBar.sliderValue = calculateLocalPlayerValue(jet.transform.position);
                progressBar.ForceUpdate();

            }
        }


        // Positions here come from each rider's jet, while the first placement used the rider's
        // own transform.
        if (otherAvatars.Count > 0)
        {
            for (int i = 0; i < otherAvatars.Count; i++)
            {
                var otherAvatar = otherAvatars[i];
                var jet = ride.GetOtherPlayers()[i].playerJetSki;
                otherAvatar.transform.localPosition = calculatePosition(jet.transform.position.z, trackLength);
            }
        }

    }
}
