/*
 * Shared enumerations; Direction values are index offsets within the row-major, eight-column tile
 * array.
 */
using UnityEngine;

public enum GameColor
{
	None,
	Red,
	Blue,
}

public enum Difficulty
{
	Easy,
	Medium,
	Hard,
	MrTroy,
	VsHuman,
}

public enum Direction
{
	UP = -8,
	DOWN = 8,
	LEFT = -1,
	RIGHT = 1,
}

public enum ChangeSpeed
{
	Slow,
	Medium,
	Frantic,
}

public enum AiType
{
	AiBasic,
	Lizer,
	MrTroy,
}
