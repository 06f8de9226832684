using UnityEngine;

/// <summary>
/// Sits on a shop item (a building, a shield or a resource) named by its id. A click on the item
/// buys it.
/// </summary>
public class ShopItemLogic : MonoBehaviour
{
	private int mID;
	private bool mIsProtect;

	/// <summary>
	/// Runs each time a shop page opens, before any click on its items.
	/// </summary>
	public void ShopItemLogicInit()
	{
		mID = int.Parse(name);
		mIsProtect = UIReference.instance.ProtectShopItemList.Contains(gameObject);
	}

	void OnClick()
	{
		if (UIReference.instance.ResourceItemList.Contains(gameObject))
		{
			UIMain.instance.ShopResourceItemBtnFunc(int.Parse(name));
		}
		else if (mIsProtect)
		{
			UIMain.instance.ShopProtectItemBtnFunc(mID);
		}
		else
		{
			UIMain.instance.ShopBuildingItemBtnFunc(mID);
		}
	}
}
