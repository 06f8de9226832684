using UnityEngine;

/// <summary>
/// Sits on a task item's award button, which UIMain names after the item's place in its pool.
/// </summary>
public class TaskTakeAwardBtnScript : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.TaskTakeAwardBtnFunc(int.Parse(name));
	}
}
