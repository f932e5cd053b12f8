/*
 * Plain data component passed as the payload of the collectable events.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public Sprite itemSprite;
    public int itemQuanity = 1;
    public int maxItemStack = 5;
}
