/*
 * Singleton that swaps a player's item panel sprite to the image for an item type.
 */
using UnityEngine;
using UnityEngine.UI;
using ELDETEC.Unity;

public class ItemController : SingletonMonoBehaviour<ItemController> {
	public GameObject[] itemPanel;
	[SerializeField] protected Sprite[] panelImage;

	public enum ItemType {
		Zouri,
		Shooter,
		JabaraShort,
		JabaraLong,
		None
	}

	public void ShowItem(int playerNum, ItemType item)
	{
		// playerNum is 1-based, so player 1 uses itemPanel[0]. panelImage is indexed by enum value
		// from Zouri 0 to None 4, so it needs five entries for None to resolve.
		Image image = itemPanel[ playerNum-1 ].GetComponent<Image>();
		image.sprite = panelImage[(int)item];
	}

	public void UseItem(int playerNum, ItemType item)
	{
	}
}
