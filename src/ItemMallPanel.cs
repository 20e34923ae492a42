/*
 * Sets up the shop entries by index at start and refreshes their price labels whenever the panel
 * is enabled or RefreshPrice is called. Closing clears the animator's IsOpen flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemMallPanel : MonoBehaviour {

	public Button closeBtn;

	public ItemMallData[] itemMallDataList = new ItemMallData[6];

	void Start(){
		Debug.Log ("itemMallDataList" + itemMallDataList.Length);
		for (int i = 0; i < itemMallDataList.Length; i++) {
			itemMallDataList [i].SetItemMallByIndex (i);
			itemMallDataList[i].RefreshItemMallPrice(i);
		}
	}

	public void OnEnable(){
		for (int i = 0; i < itemMallDataList.Length; i++) {
			itemMallDataList[i].RefreshItemMallPrice(i);
		}
	}

	public void RefreshPrice(){
		for (int i = 0; i < itemMallDataList.Length; i++) {
			itemMallDataList[i].RefreshItemMallPrice(i);
		}
	}

	public void CloseItemMallPanel(){
		this.GetComponent<Animator> ().SetBool ("IsOpen", false);
	}
}
