/*
 * Holds one jet ski's stats and reports each as a fraction of a reference asset's maxima. For
 * example, maxSpeed 24 against a maximum of 30 gives 0.8.
 */
using UnityEngine;

public class JetSkiDescriptionInfo : DBItem
{

    [SerializeField]
    private JetSkiDescriptionInfo maxCharacterstics;

    public float maxSpeed;
    public float jumpForce;
    public float speedUp;

    public float getMaxSpeedProgressValue()
    {
        return maxSpeed / maxCharacterstics.maxSpeed;
    }

    public float getJumpForceProgressValue()
    {
        return jumpForce / maxCharacterstics.jumpForce;
    }

    public float getSpeedUpProgressValue()
    {
        return speedUp / maxCharacterstics.speedUp;
    }

}
