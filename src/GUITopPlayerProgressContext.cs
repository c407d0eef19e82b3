using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Track progress bar: the local player on a slider, and markers for checkpoints and other riders
/// on an 800-unit-wide strip.
/// </summary>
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

    private void CreateRiders()
    {
        // Assigned but not read by anything shown.
        maxZ = backProgressSprite.relativeSize.y;
        var track = FindObjectOfType<Track>();
        trackLength = track.trackLength;

        foreach (var tPart in track.checkPoints)
        {
            // Start, finish and inactive checkpoints get no marker.
            if (!tPart.IsFinish && !tPart.IsStart && tPart.gameObject.activeInHierarchy)
            {
                var point_z = tPart.transform.position.z;
                var af = Instantiate(checkPointProgressPrefab) as GameObject;
                af.transform.parent = checkPointsRoot;
                af.transform.localScale = Vector3.one;
                af.transform.localRotation = Quaternion.identity;
                // Maps world z to strip x: z 250 on a 1000-long track lands at 200 of 800.
                af.transform.localPosition = new Vector3(((tPart.transform.position.z / trackLength) * (800.0f)), 0, 0);
            }
        }
        // otherAvatars must stay index-aligned with GetOtherPlayers, because Update pairs them by
        // position.
        otherAvatars.Clear();
        foreach (var rider in ride.GetOtherPlayers())
        {
            var rider_z = rider.transform.position.z;
            var af = Instantiate(otherPlayersUnitsPrefab) as GameObject;
            af.transform.parent = otherPlayersRoot;
            af.transform.localScale = Vector3.one;
            af.transform.localRotation = Quaternion.identity;
            var pos = calculatePosition(rider.transform.position.z, trackLength);
            af.transform.localPosition = pos;
            otherAvatars.Add(af);
        }
    }

    void Start()
    {
        ride = FindObjectOfType<Ride>();
        CreateRiders();

    }

    float calculateLocalPlayerValue(Vector3 pos)
    {
        // Fraction of the track covered, e.g. z 500 of 1000 gives 0.5; z past the end gives more
        // than 1.
        float result = (float)pos.z / (float)trackLength;
        return result;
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


        if (otherAvatars.Count > 0)
        {
            for (int i = 0; i < otherAvatars.Count; i++)
            {
                var localAvat = otherAvatars[i];
                // Relies on the other players list keeping the order and count it had when the
                // markers were created.
                var jet = ride.GetOtherPlayers()[i].playerJetSki;
                localAvat.transform.localPosition = calculatePosition(jet.transform.position.z, trackLength);
            }
        }

    }
}
