/*
 * Serializable spawn data: a Player, its starting grid cell and its AI type.
 */
using System;
using UnityEngine;

[Serializable]
public struct Enemy
{
	public Player enemy;
	[Range(0, 4)]
	public int startingRow;
	[Range(4, 7)]
	public int startingCol;
	public AiType ai;
}
