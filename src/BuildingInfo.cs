/*
 * Plain holders: BuildingInfo ties a spawned building's unique id, config id, transform and
 * controller together; BuildingLot keeps one placement lot's markers and arrows.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildingInfo
{
    public string BuildingName;

    public int Building_Unique;     // 唯一ID
    public int Building_ID;         // 建筑ID Building_ID = ModelBase.ID

    public Transform BuildingTF;

	public BuildingBase BuildingControl;

    public BuildingConfig.BuildingInfo Info;
};

public class BuildingLot
{
    public byte Size;
    public Transform Lot;
    public GameObject Wrong;
    public GameObject OK;
    public List<Transform> children;
    public List<Transform> arrowlist;
}
