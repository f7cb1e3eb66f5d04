/*
 * Holds one shared table of five gold amounts, read by position.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ItemData
{
    public static int[] GoldType = new int[] { 100, 200, 500, 700, 0 };
}
