/*
 * Switches rendering between an underwater look and the scene's normal look based on this camera's
 * height. Start snapshots the fog, skybox and background settings. Each frame, Update picks
 * underwater mode at y 0 or below, turning on the projector and dense fog from distance 0; above
 * that it restores the snapshot. Both modes rewrite the global RenderSettings every frame.
 */
using UnityEngine;

public class Underwater : MonoBehaviour
{

    //:::::::::::::::::::::
    //Define Public  Variables
    //:::::::::::::::::::::
    public int underwaterLevel = 7;
    [SerializeField]
    private Camera camera;
    
    [SerializeField]
    private Projector projectorlight;

    [SerializeField]
    private Color underWaterFogColor = Color.cyan;
    [SerializeField]
    private float underWaterFogDencity= 0.5f;

    //:::::::::::::::::::::
    //Define Private Variables
    //:::::::::::::::::::::
    bool defaultFog;
    Color defaultFogColor;
    Color defaultBackColor;
    float defaultFogDensity;
    Material defaultSkybox;
    float defaultFogStartDistace;

    Material noSkybox;


    void Start()
    {
        // This needs a Camera on the same object; the serialized field is replaced here.
        camera = GetComponent<Camera>();
        //:::::::::::::::::::::
        //Define the defaut value of the camera
        //:::::::::::::::::::::
        projectorlight.enabled = false;
        // The snapshot is taken only once, so any RenderSettings changes made after Start are
        // overwritten the next time SetDefaultMode runs.
        defaultFog = RenderSettings.fog;
        defaultFogColor = RenderSettings.fogColor;

        defaultFogDensity = RenderSettings.fogDensity;
        defaultSkybox = RenderSettings.skybox;
        defaultFogStartDistace = RenderSettings.fogStartDistance;
        defaultBackColor = camera.backgroundColor;

    }

    public void SetUnderWaterMode()
    {
        projectorlight.enabled = true;
        RenderSettings.fog = true;
        RenderSettings.fogStartDistance = 0;
        RenderSettings.fogColor = underWaterFogColor;
        RenderSettings.fogDensity = underWaterFogDencity;
    }
    public void SetDefaultMode()
    {
        projectorlight.enabled = false;
        camera.backgroundColor = defaultBackColor;
        RenderSettings.fog = defaultFog;
        RenderSettings.fogStartDistance = defaultFogStartDistace;
        RenderSettings.fogColor = defaultFogColor;
        RenderSettings.fogDensity = defaultFogDensity;
        RenderSettings.skybox = defaultSkybox;
    }

    void Update()
    {
        if (transform.position.y <= 0)
        {
            SetUnderWaterMode();
        }
        else
        {
            SetDefaultMode();
        }
    }
}
