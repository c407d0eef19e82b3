/*
 * Start-of-race countdown. OnShow reads secondsToStart from the scene's Ride. Each onRaceTimerTick
 * plays a tick, lowers the count and redraws the label, until onRaceStart hides the timer.
 */
using UnityEngine;

public class GUIInGameRideTimerContext : GUIContextFrame
{
    [SerializeField]
    AudioClip tickSound;

    [SerializeField]
    UILabel labelTimer;

    int timeToStart;
    int maxValue;

    [SerializeField]
    GameObject timerRoot;

    AudioSource _audio;

	void OnTick()
	{
        _audio.Stop();
        if (tickSound!=null && _audio!=null)
	    {
             // Both values are ints, so the division is whole-number. With maxValue 3, a count of
             // 3 gives pitch 1, and counts of 2 and 1 give pitch 2.
             _audio.pitch = 2f - (timeToStart / maxValue);
             _audio.Play();
	    }

	    // Decremented after the pitch is set, so the first tick shows one less than
	    // secondsToStart.
	    timeToStart--;
        labelTimer.text = timeToStart.ToString();
        labelTimer.MarkAsChanged();
	}

    void OnRaceGo()
    {
        timerRoot.SetActive(false);
    }

	void OnEnable () 
    {
        Ride.onRaceTimerTick += OnTick;
        Ride.onRaceStart+=OnRaceGo;
	}

    void OnDisable()
    {
        Ride.onRaceTimerTick -= OnTick;
        Ride.onRaceStart -= OnRaceGo;
    }
	
    public override void OnShow(object arg = null)
    {
        // The AudioSource is added on the first show and reused on later ones.
        if (_audio == null) _audio = gameObject.AddComponent<AudioSource>();
        _audio.clip = tickSound;
        _audio.Stop();

        Ride ride = FindObjectOfType<Ride>();
        timeToStart = ride.secondsToStart;
        // Kept as the fixed divisor for the pitch while timeToStart counts down.
        maxValue = ride.secondsToStart;
        labelTimer.text =timeToStart.ToString();

    }
}
