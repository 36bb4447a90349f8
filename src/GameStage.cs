/*
 * Builds and manages a 5 by 8 grid of tiles stored row-major, so index = row * COL + col; the left
 * four columns start Blue and the right four Red. Other code looks tiles up by index or by column
 * and row, and flags them for removal, which each tile then carries out itself.
 */
using UnityEngine;

public class GameStage : MonoBehaviour {

	public static int ROW = 5;
	public static int COL = 8;

	[SerializeField]
	private GameTile _tilePrefab;
	private GameTile[] _tiles;
	private static Vector3 STAGE_OFFSET = new Vector3(-15f, 0, 15f);

	// Use this for initialization
	void Start ()
	{
		_tiles = new GameTile[ROW * COL];
		for (int i = 0; i < ROW * COL; i++)
		{
			var row = i / COL;
			var col = i % COL;
			GameTile tile = Instantiate(_tilePrefab, transform);
			tile.row = row;
			tile.col = col;
			tile.transform.localPosition = new Vector3(col * 10, 0, row * -10) + STAGE_OFFSET;

			_tiles[row * COL + col] = tile;
			tile.SetGameColor(col < 4 ? GameColor.Blue : GameColor.Red, true);
			tile.name = "TILE " + col + "," + row;
		}
	}

	public void ResetTiles()
	{
		foreach(var tile in _tiles)
		{
			tile.StopChanging();
			tile.SetGameColor(tile.col < 4 ? GameColor.Blue : GameColor.Red, true);
		}
	}

	public void StopChangingTiles()
	{
		foreach(var tile in _tiles)
		{
			tile.StopChanging();
		}
	}

	public GameTile GetIndex(int col, int row)
	{
		// Example: col 3, row 2 gives 3 + 2 * 8 = 19.
		var index = col + row * COL;
		return GetIndex(index);
	}

	public GameTile GetIndex(int index)
	{
		// Out-of-range indexes return null rather than throwing.
		if (index < 0 || index >= _tiles.Length)
		{
			return null;
		}
		return _tiles[index];
	}

	public void RemoveTile(int index)
	{
		if (index < 0 || index >= _tiles.Length)
		{
			return;
		}
		_tiles[index].SetToRemove();
	}

	public int indexOf(GameTile tile)
	{
		return System.Array.IndexOf(_tiles, tile);
	}
}
