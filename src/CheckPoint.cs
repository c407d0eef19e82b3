/*
 * A trigger volume raises one of three static events when a collider carrying a JetSki enters it;
 * the inspector flags isStart and isFinish pick which event. A checkpoint with neither flag raises
 * onCheckPointPass.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{

    [SerializeField]
    private bool isStart = false;
    [SerializeField]
    private bool isFinish = false;

    public bool IsStart
    {
        get
        {
            return isStart;
        }
    }

    public bool IsFinish
    {
        get
        {
            return isFinish;
        }
    }

    /// <summary>
    /// The events are static, so subscribers hear every checkpoint in the scene; the second
    /// argument tells them which one fired.
    /// </summary>
    public static event System.Action<JetSki, CheckPoint> onGameStarted;
    public static event System.Action<JetSki, CheckPoint> onGameFinish;
    public static event System.Action<JetSki, CheckPoint> onCheckPointPass;

    void OnTriggerEnter(Collider collider)
    {
        // The JetSki must sit on the same object as the entering collider, because parent objects
        // are not searched.
        JetSki jet = collider.gameObject.GetComponent<JetSki>();

        if (jet != null)
        {
            if (isStart)
            {
                if (onGameStarted != null)
                    onGameStarted(jet, this);
            }

            // If both flags are set, the start and finish events both fire for one entry.
            if (isFinish)
            {
                if (onGameFinish != null)
                    onGameFinish(jet, this);
            }

            if (!isFinish && !isStart)
            {
                if ( onCheckPointPass != null )
                    onCheckPointPass(jet , this);
            }
        }
    }
	
}
