/*
 * Static lookup tables. The first three arrays are parallel and indexed by character; enemy_1 and
 * enemy_2 are indexed by level and hold indices into name_enemy.
 */
using UnityEngine;

public class GM_Data {

    public static string[] name_player = { "GOKU_1", "GOKU_2", "GOKU_3", "GOKU_4" };
    public static int[] coin_buy_player = { 0, 1500, 3500, 7500 };
    public static int[] power_player = { 100, 200, 300, 400 };

	public static string[] name_enemy = { "PICOLA", "ANDRIL V1", "PICOLA V2", "ANDRIL V2", "ELEPHANT GOD", "HITZ", "YAMCHO", "CELL V1", "DESPOT", "GOTEN", "PHIDA", "RED D", "WHIS"};
	public static int[] enemy_1 = {0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12};
	/// <summary>
	/// -1 means the level has no second enemy; GM_Map checks for it.
	/// </summary>
	public static int[] enemy_2 = {1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1};
}
