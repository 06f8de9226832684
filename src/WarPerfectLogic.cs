using UnityEngine;

/// <summary>
/// Sits on the "WarPerfect" mark of the war-over panels and holds the result it stands for: 1 to 3
/// for the cups won, 4 for a lost battle.
/// </summary>
public class WarPerfectLogic : MonoBehaviour
{
	public int FightResultNum;
}
