/*
 * Sends one of three change-name actions to UIMain according to btnType; only ChangeName passes
 * data, the current text of the Name label.
 */
using UnityEngine;

public class ChangeNameUseCashBtnScript : MonoBehaviour {

	public	enum	BtnType   
	{
		ChangeName,
		Close,
		Open
	}
	
	public	BtnType	 btnType;
	public UILabel Name;
	
	public void OnClick()
	{
		switch(btnType)
		{
			case BtnType.ChangeName : UIMain.instance.OnChangeNameUseCashBtn(Name.text); break;
			case BtnType.Close : UIMain.instance.CloseChangeNameUseCashPlayAnim(); break;
			case BtnType.Open : UIMain.instance.OpenChangeNameUseCashBoxPanle(); break;
		}
	}
}
