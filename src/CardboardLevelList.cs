/*
 * Exposes a static readonly reference to an array of thirteen level identifiers in a fixed order;
 * its elements can still be reassigned.
 */
using UnityEngine;

public class CardboardLevelList : MonoBehaviour {

	public static readonly string[] levelList = new string[]
    {
        "i392", 
        "i239", 
        "i212", 
        "i205", "i362", 
        "i379", 
        "i358", "i238", 
        "i242", "i377", "i387", "i234", "i372"
    };
}
