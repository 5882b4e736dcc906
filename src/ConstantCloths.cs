/*
 * Holds the PlayerPrefs keys for purchase flags, five per clothing type, plus three RAM values.
 */
using UnityEngine;

public class ConstantCloths
{
    /// <summary>
    /// The position in each array is the item ID that Clothprice uses, so a sixth item needs a
    /// sixth key.
    /// </summary>
    public static readonly string[] PC_HEADS = { "pc_head_0", "pc_head_1", "pc_head_2", "pc_head_3", "pc_head_4" };
    public static readonly string[] PC_SHIRT = { "pc_shirt_0", "pc_shirt_1", "pc_shirt_2", "pc_shirt_3", "pc_shirt_4" };
    public static readonly string[] PC_TROUSER = { "pc_trouser_0", "pc_trouser_1", "pc_trouser_2", "pc_trouser_3", "pc_trouser_4" };
    public static readonly string[] PC_SHOES = { "pc_shoe_0", "pc_shoe_1", "pc_shoe_2", "pc_shoe_3", "pc_shoe_4" };
    public static readonly int RamForLowEnd = 2048;
    public static readonly int RamForMidEnd = 3072;
    public static readonly int RamForHiEnd = 102400;
}
