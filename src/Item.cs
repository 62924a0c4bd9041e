/*
 * When an object tagged Tail touches this pickup, it shows this item type in the panel of that
 * tail's player, through the assigned controller and also through the ItemController singleton.
 */
using UnityEngine;

public class Item : MonoBehaviour {
	public ItemController.ItemType itemType;
	public ItemController controller;

	private void OnCollisionEnter2D(Collision2D col) {
		if(col.gameObject.tag.Equals("Tail")) {
			ShishimaiTailController tail = col.gameObject.GetComponent<ShishimaiTailController>();
			controller.ShowItem(tail.player.playerID, itemType);
			ItemController.Instance.ShowItem(tail.player.playerID, itemType);
		}
	}
}
