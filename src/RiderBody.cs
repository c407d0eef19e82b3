/*
 * Kills the parent jet ski on any collision with the rider body. Dead jet skis and bot riders are
 * skipped; the JetSki is found once in Awake.
 */
using UnityEngine;

public class RiderBody : MonoBehaviour
{
    JetSki jet;

    private void Awake()
    {
        jet = GetComponentInParent<JetSki>();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (jet.IsDead || jet.rider.isBot)
            return;

        jet.Die();
    }

}
