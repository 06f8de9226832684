/*
 * Parses the object's name as an id in Start, then passes it to ShopBuyDiamondBtnFunc on click.
 */
using UnityEngine;

public class BuyDiamondBtnScript : MonoBehaviour {
	int id;
	
	void Start () {
		id = int.Parse(name);
	}
	
	void OnClick()
	{
		UIMain.instance.ShopBuyDiamondBtnFunc(id);
	}
}
