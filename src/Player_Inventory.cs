/*
 * Declares an empty player component with no fields or methods.
 */
using UnityEngine;

public class Player_Inventory : MonoBehaviour
{
}
