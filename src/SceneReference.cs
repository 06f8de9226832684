/*
 * Holds scene-wide references (cameras, a UI panel, assets kept as UnityEngine.Object, and lists
 * of transforms and labels) behind a static accessor. Start caches this component's own GameObject
 * and Transform and registers it as the shared instance; before that, the accessor finds it by
 * object name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneReference : MonoBehaviour
{
    private static SceneReference sInstance;
    [HideInInspector]
    [SerializeField]
    public GameObject Self_GO;
    [SerializeField]
    [HideInInspector]
    public Transform Self_TF;

    public UIPanel BuildingContainerPanel;
    public Camera Main_Camera;
    public Transform MainCa_TF;
    public Camera First_Camera;
    public Camera FirstCa_TF;
    public UnityEngine.Object BuildingInfoLabel;
    public UnityEngine.Object BuildingSlider;
    public UnityEngine.Object TrainSoilder;
    public UnityEngine.Object TitleCrystal;
    public UnityEngine.Object TitleGold;
    public UnityEngine.Object SourceNum;
    public UnityEngine.Object TitleInfo;
    public List<Transform> TitleInfoList = new List<Transform>();
    public List<UILabel> TitleInfoLableList = new List<UILabel>();
    public List<Transform> BuildingLotList = new List<Transform>();

    public static SceneReference instance
    {
        get
        {
            // On first access before Start, the component is looked up on the object named
            // BuildingContainer; if no such object exists, Find returns null and GetComponent
            // throws.
            if (sInstance == null)
            {
                sInstance = GameObject.Find("BuildingContainer").GetComponent<SceneReference>();
                return sInstance;
            }
            return sInstance;
        }
    }

    // Use this for initialization
    void Start()
    {
        this.Self_GO = base.gameObject;
        this.Self_TF = base.transform;
        sInstance = this;
    }

}
