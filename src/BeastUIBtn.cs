/*
 * Routes a click on a beast-panel button to SummonedBeastManager, picking the action from the
 * BtnType chosen on the component. Start caches the manager singleton, and OnClick then calls one
 * manager method per enum value. The close, back, three summon and summon-again buttons first ask
 * the newbie guide whether the operation is blocked, and report it to the guide before acting. The
 * item, release and decomposition-choice buttons take their argument from the object's name. The
 * decomposition confirm button opens a message box instead of calling the manager directly.
 */
using UnityEngine;

public class BeastUIBtn : MonoBehaviour {
	/// <summary>
	/// Values are numbered explicitly because Unity stores enum fields by their integer value, so
	/// renumbering would change which action existing buttons perform.
	/// </summary>
	public enum BottonType
	{
		CloseBtn = 0,
		BackBtn = 1,
		BeastEvolutionBtn = 2,
		BeastDecompositionBtn = 3,
		BeastUpgradeBtn = 4,
		EvolutionBtn = 5,
		CallinButton = 6,
		InfoButton = 7,
		CashSummoneBtn = 8,
		ReputationSummoneBtn = 9,
		SupperCashSummoneBtn = 10,
		UpgradeBeastBtn = 11,
		ItemsInfoBtn = 12,
		ReleaseBtn = 13,
		RecoverBtn = 14,
		LotteryAgainBtn = 15,
		NextBeastInfoBtn = 16,
		DecompositionModeBtn = 17,
		DecompositionSureBtn = 18,
		ChoseDecompositionBtn = 19,
		NextBeastPageBtn = 20,
		LastBeastPageBtn = 21
	}

	public BottonType BtnType;

	/// <summary>
	/// Set only in Start, so OnClick relies on Start having run first.
	/// </summary>
	private SummonedBeastManager mGm;
	void Start () {
		mGm = SummonedBeastManager.instance;
	}

	void OnClick()
	{
		switch(BtnType)
		{
		case BottonType.CloseBtn :
				// When the guide blocks this operation the click is dropped entirely; otherwise
				// the guide is told of it before the manager acts.
				if (UIMain.instance.NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickBeastUICloseBtn))
				return;
			UIMain.instance.NewbieGuideResponse(OperationEnum.eOpe_ClickBeastUICloseBtn);
			mGm.CloseBeastUI(); break;
		case BottonType.BackBtn :
				if (UIMain.instance.NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickBeastBackManagementUIBtn))
				return;
			UIMain.instance.NewbieGuideResponse(OperationEnum.eOpe_ClickBeastBackManagementUIBtn);
			mGm.BackManagementUIBtn(); break;
		case BottonType.BeastEvolutionBtn :
			mGm.BeastEvolutionBtn(); break;
		case BottonType.BeastDecompositionBtn :
			mGm.BeastDecompositionBtn(); break;
		case BottonType.BeastUpgradeBtn :
			mGm.BeastUpgradeBtn(); break;
		case BottonType.CallinButton :
			mGm.CallinButton();
			break;
		case BottonType.CashSummoneBtn :
				if (UIMain.instance.NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickBeastCashSummoneBtn))
				return;
			UIMain.instance.NewbieGuideResponse(OperationEnum.eOpe_ClickBeastCashSummoneBtn);
			mGm.CashSummoneBtn();
			break;
		case BottonType.ReputationSummoneBtn :
				if (UIMain.instance.NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickBeastReputationSummoneBtn))
				return;
			UIMain.instance.NewbieGuideResponse(OperationEnum.eOpe_ClickBeastReputationSummoneBtn);
			mGm.ReputationSummoneBtn();
			break;
		case BottonType.SupperCashSummoneBtn :
				if (UIMain.instance.NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickBeastSupperCashSummoneBtn))
				return;
			UIMain.instance.NewbieGuideResponse(OperationEnum.eOpe_ClickBeastSupperCashSummoneBtn);
			mGm.SupperCashSummoneBtn();
			break;
		case BottonType.EvolutionBtn :  mGm.EvolutionBtn(); break;
		case BottonType.InfoButton :  mGm.InfoButton(); break;
		// The GameObject name must be an integer string, for example "4" passes 4; any other name
		// makes int.Parse throw.
		case BottonType.ItemsInfoBtn : mGm.ItemsInfoBtn(int.Parse(this.name)); break;
		case BottonType.ReleaseBtn : mGm.ReleaseBtn(int.Parse(this.name)); break;
		case BottonType.UpgradeBeastBtn : mGm.UpgradeBeastBtn(); break;
		case BottonType.RecoverBtn : mGm.RecoverBtn(); break;
		case BottonType.LotteryAgainBtn :
				if (UIMain.instance.NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickBeastSummonAgainUseCashBtn))
				return;
			UIMain.instance.NewbieGuideResponse(OperationEnum.eOpe_ClickBeastSummonAgainUseCashBtn);
			mGm.SummonAgainBtn();
			break;
		case BottonType.NextBeastInfoBtn : mGm.NextBeastInfoBtn();break;
		case BottonType.DecompositionModeBtn :mGm.DecompositionModeBtn(); break;
		// SureDecomposition is handed to the box panel as an OnBoxFunc callback instead of being
		// called here.
		case BottonType.DecompositionSureBtn :UIMain.instance.OpenBoxPanel(string.Empty, LanguageConfig.GetText(200036), null,new UIMain.OnBoxFunc(mGm.SureDecomposition),UIMain.MessageBoxType.eMBT_None); break;
		case BottonType.ChoseDecompositionBtn :mGm.ChoseDecompositionBtn(int.Parse(this.name)); break;
		case BottonType.NextBeastPageBtn : mGm.NextBeastPageBtn(); break;
		case BottonType.LastBeastPageBtn : mGm.LastBeastPageBtn(); break;
		}
	}

}
