/*
 * Item whose held amount is kept in actualCount, with a default cap of nine.
 */
using UnityEngine;

public class CountableItemObject: ItemObject {
	public int actualCount;
    public int maxItemCount = 9;
}
