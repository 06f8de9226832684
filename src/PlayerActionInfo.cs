/*
 * Pairs a PlayerAction with an optional amount and resource type code, where -1 in either field
 * means no value was given.
 */
using dataprotocol;

/// <summary>
/// 玩家操作信息类
/// </summary>
public class PlayerActionInfo
{
	/// 玩家操作
	public PlayerAction action;

	/// 参数item个数
	public int source_num = -1;

	/// 参数类型，1-为黄金，2-为水晶，3-为元宝,6-为精铁,7-荣誉
	public int source_type = -1;

	public PlayerActionInfo(PlayerAction pa)
	{
		action = pa;
		source_num = source_type = -1;
	}
	public PlayerActionInfo(PlayerAction pa, int num)
	{
		action = pa;
		source_num = num;
	}
	public PlayerActionInfo(PlayerAction pa,int num, int type) {
		action = pa;
		source_num = num;
		source_type = type;
	}
	/// <summary>
	/// Takes the first positive amount in the order gold, crystal, cash and records type 1, 2 or 3;
	/// for example (pa, 0, 50, 200) gives source_num 50 and source_type 2, and if none is positive
	/// both fields keep their -1 initializers.
	/// </summary>
	public PlayerActionInfo(PlayerAction pa, int gold, int crystal, int cash)
	{
		action = pa;
		if (gold > 0) {
			source_num = gold;
			source_type = 1;
		} else if (crystal > 0) {
			source_num = crystal;
			source_type = 2;
		} else if (cash > 0) {
			source_num = cash;
			source_type = 3;
		}
	}
}
