/*
 * Item is the serializable record that GetItem copies and fills; stats holds comma-separated
 * key,value pairs and xStats holds the rolled extras.
 */
using UnityEngine;

[System.Serializable]
public class cItem : MonoBehaviour {
	public Item item = new Item();
	void Main () {
	}
}
[System.Serializable]
public class Item{
	public string name = string.Empty;
	public string description = string.Empty;
	public string stats = string.Empty;
	public string xStats = string.Empty;
	public int atk;
	public Texture texture;
	public Texture inv_texture;
}
