/*
 * Plain data holder for a player's 1-based ID and current item. The item starts as None and can
 * only be set from inside the class.
 */
using UnityEngine;

public class Player {
    public Player(int playerID) {
        this.playerID = playerID;
        this.itemType = ItemController.ItemType.None;
    }

    public int playerID { get; private set; }
    public ItemController.ItemType itemType { get; private set; }
}
