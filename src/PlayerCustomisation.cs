/*
 * Runs the customization view: it places preview models of the selected jet ski and rider on two
 * anchor points and eases the camera toward one of three view transforms every LateUpdate. The
 * selection is loaded from the scene's UserProfile when the profile-load event fires or when
 * OnModulesLoaded calls Init. Browsing can preview any item; FinishCustomize decides what is
 * written back to the profile before saving.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerCustomisation : MonoBehaviour {

    public Transform riderCustomizationPoint;
    public Transform jetCustomisationPoint;
    public Transform initialCameraPosition;
    public Transform jetCameraPosition;
    public Transform riderCameraPosition;

    [SerializeField]
    private Camera cam;


    [SerializeField]
    private Transform target;

    private RiderInfo currentRider = null;
    private JetSkiInfo currentJet = null;

    [SerializeField]
    private float smoothness = 3;

    public RiderInfo currentRiderInfo
    {
        get
        {
            return currentRider;
        }
    }
    public JetSkiInfo currentJetInfo
    {
        get
        {
            return currentJet;
        }
    }

    public IEnumerable<RiderInfo> Riders
    {
        get
        {
            return DB.GetDBItems<RiderInfo>();
        }
    }
    public IEnumerable<JetSkiInfo> JetSkies
    {
        get
        {
            return DB.GetDBItems<JetSkiInfo>();
        }
    }

    void Init()
    {
        // This replaces the inspector camera. LateUpdate needs both cam and target, and until Init
        // runs they come only from the inspector.
        cam = Camera.main;
        SetCameraToTransform(initialCameraPosition);
        OnUserDataLoaded();
    }

    void OnModulesLoaded()
    {
        Debug.Log("PlayerCustomization.cs -> Init Customization");
        Init();
        Debug.Log("PlayerCustomization.cs -> Inititialized");
       
    }
    
    void OnEnable()
    {
        UserProfile.OnUserProfileLoaded += OnUserDataLoaded;
    }

    void OnDisable()
    {
        UserProfile.OnUserProfileLoaded -= OnUserDataLoaded;
    }

    void OnUserDataLoaded()
    {
        UserProfile prof = FindObjectOfType<UserProfile>();
        if(prof != null)
        {
            SetJetSki(prof.JetData);
            SetRider(prof.RiderData);
        }

        // Each load sets the camera's goal back to the starting view.
        SetCameraToTransform(initialCameraPosition);
  
    }

    void OnHandleOnUserProfileSaved()
    {
    }

    // Use this for initialization
    void Start ()
    {
	

    }

    public void SetCameraToTransform(Transform _target)
    {
        target = _target;
    }

    void MoveCameraToTarget()
    {
        // The camera moves a fixed share of the remaining gap each frame. Smoothness 3 at 60 fps
        // moves about 5% per frame, so motion slows as it nears the target.
        cam.transform.position = Vector3.Lerp(cam.transform.position, target.transform.position, Time.deltaTime * smoothness);
        cam.transform.rotation = Quaternion.Slerp(cam.transform.rotation, target.transform.rotation, Time.deltaTime* smoothness);
    }

    public void SetRider(RiderInfo info)
    {
        currentRider = info;
        var oldPreview = riderCustomizationPoint.GetComponentInChildren<RiderCustomization>();

        if (oldPreview != null)
        {
            // The old preview is destroyed immediately so it is gone before the new one is
            // parented under the same point.
            DestroyImmediate(oldPreview.gameObject);
        }

        // A null info throws here, after the old preview has already been removed.
        var newPreview = currentRider.Create("Customization");

        newPreview.transform.parent = riderCustomizationPoint;
        // Resetting the local transform makes the preview sit exactly on the anchor at its own
        // scale.
        newPreview.transform.localScale = Vector3.one;
        newPreview.transform.localPosition = Vector3.zero;
        newPreview.transform.localRotation = Quaternion.identity;
    }


    public void SetJetSki(JetSkiInfo info)
    {

        currentJet = info;

        var oldPreview = jetCustomisationPoint.GetComponentInChildren<JetSkiCustomization>();

        if (oldPreview != null)
        {
            DestroyImmediate(oldPreview.gameObject);
        }

        var newPreview = currentJet.Create("Customization");

        newPreview.transform.parent = jetCustomisationPoint;
        newPreview.transform.localScale = Vector3.one;
        newPreview.transform.localPosition = Vector3.zero;
        newPreview.transform.localRotation = Quaternion.identity;
    }


    public void CustomizeRider()
    {
        SetCameraToTransform(riderCameraPosition);
    }

    public void CustomizeJetSki()
    {
        SetCameraToTransform(jetCameraPosition);
    }

    /// <summary>
    /// An unbought, non-free selection is rolled back to the saved item, or to the default when
    /// none is saved. With no UserProfile in the scene only the camera resets.
    /// </summary>
    public void FinishCustomize()
    {
        UserProfile prof = FindObjectOfType<UserProfile>();

        SetCameraToTransform(initialCameraPosition);

        if (prof == null)
        {
            return;
        }

        // Items with price 0 count as owned, so they are saved without being bought.
        if (currentJet != null && (currentJet.IsBought || currentJet.price == 0))
        {
            prof.JetData = currentJet;
        }
        else
        {
            if (prof.JetData == null)
            {
                currentJet = prof.defaultJetData;
            }
            else
            {
                currentJet = prof.JetData;
            }
        }

        if (currentRider != null && (currentRider.IsBought || currentRider.price == 0))
        {
            prof.RiderData = currentRider;
        }
        else
        {
            if(prof.RiderData == null)
            {
                currentRider = prof.defaultRiderData;
            }
            else
            {
                currentRider = prof.RiderData;
            }
        }

       

        // Both previews are rebuilt even when nothing changed, so the scene shows exactly the
        // items that are about to be saved.
        SetJetSki(currentJet);
        SetRider(currentRider);

        prof.Save();
    }
    
    void LateUpdate()
    {


        MoveCameraToTarget();
         
    }
}
