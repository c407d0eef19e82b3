using System;
using UnityEngine;

public class JetSki : MonoBehaviour
{
    public static event System.Action<JetSki> onPlayerDied;
    public Rider rider;
    [SerializeField]
    public RiderIK IKTargets;
    public bool IsDead
    {
        get
        {
            return rider.isDead;
        }
    }
    /// <summary>
    /// Throws if nothing has subscribed to onPlayerDied, since the event is invoked without a null
    /// check.
    /// </summary>
    public void Die()
    {
        rider.Die();
        onPlayerDied(this);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
