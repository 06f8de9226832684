using UnityEngine;

/// <summary>
/// One step of a newbie guide task (TutorialConfig). Positions are offsets of the arrow and the
/// guide's text box, one per screen shape.
/// </summary>
public class TutorialStep
{
    public int isShowText;

    /// <summary>
    /// Language key of the guide's text.
    /// </summary>
    public int TextID;

    /// <summary>
    /// 1 shows "tap to continue" under the text, 0 clears it.
    /// </summary>
    public int ShowContinueLable;

    public int isShowArrow;

    public ArrowType arrowType;

    /// <summary>
    /// For eArrowType_FollowBuild, the id of the building the arrow follows.
    /// </summary>
    public int[] ATParams;

    public Vector3 ArrowRato;

    /// <summary>
    /// The building the player may select: 0 none, -1 any, else its id.
    /// </summary>
    public int CanSelectBuild;

    /// <summary>
    /// Operations blocked during the step.
    /// </summary>
    public OperationEnum[] ShielUserOperation;

    /// <summary>
    /// Main screen parts hidden during the step (NewbieGuideLogic.MainUIEnum values).
    /// </summary>
    public int[] MainUIHideBtn;

    public Vector3 ArrowPosi_4_3;
    public Vector3 ArrowPosi_3_2;
    public Vector3 ArrowPosi_16_9;
    public Vector3 ArrowPosi_16_10;
    public Vector3 ArrowPosi_5_3;
    public Vector3 ArrowPosi_Other;

    public Vector3 TextPosi_4_3;
    public Vector3 TextPosi_3_2;
    public Vector3 TextPosi_16_9;
    public Vector3 TextPosi_16_10;
    public Vector3 TextPosi_5_3;
    public Vector3 TextPosi_Other;
}
