using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One board: its map of cells, row by row from the top (0 no cell, 1 plain, 2 trap, 3 chest,
/// 4 one more throw), and its ladders (foot, top) and snakes (head, tail) as path indexes.
/// </summary>
public class LevelData
{
	public string levelName;
	public int[,] map;
	public int numberOfCells;
	public int[,] ladders;
	public int[,] snakes;
}

/// <summary>
/// Builds the board of the chosen level. The path starts at the bottom-left cell and runs each
/// row in turn, alternating direction.
/// </summary>
public class MapManager : MonoBehaviour
{
	public static List<LevelData> levelDataList = new List<LevelData>
	{
		new LevelData
		{
			levelName = "Garden",
			map = new int[,]
			{
				{ 1, 4, 1, 1, 1, 1 },
				{ 3, 1, 1, 1, 2, 1 },
				{ 1, 1, 1, 1, 1, 1 },
				{ 3, 1, 1, 1, 2, 1 },
				{ 1, 1, 1, 1, 1, 4 },
			},
			numberOfCells = 30,
			ladders = new int[,] { { 4, 14 }, { 9, 21 } },
			snakes = new int[,] { { 17, 6 }, { 27, 15 } },
		},
		new LevelData
		{
			levelName = "Jungle",
			map = new int[,]
			{
				{ 1, 1, 1, 1, 1, 1, 2, 1 },
				{ 3, 1, 1, 1, 1, 1, 1, 1 },
				{ 1, 1, 1, 1, 1, 4, 1, 1 },
				{ 1, 1, 1, 1, 1, 1, 2, 1 },
				{ 3, 1, 1, 1, 1, 1, 1, 1 },
				{ 3, 1, 1, 1, 4, 1, 1, 1 },
				{ 1, 1, 2, 1, 1, 1, 1, 1 },
				{ 1, 1, 1, 1, 1, 4, 1, 1 },
			},
			numberOfCells = 64,
			ladders = new int[,] { { 3, 18 }, { 10, 29 }, { 27, 44 }, { 36, 53 } },
			snakes = new int[,] { { 24, 7 }, { 41, 22 }, { 50, 33 }, { 61, 45 } },
		},
	};

	static readonly JumpType[] cellTypes = { JumpType.None, JumpType.None, JumpType.Trap, JumpType.Lottery, JumpType.OneMoreThrow };

	public GameObject cellPrefab;
	public float cellSpacing = 1f;

	public static void LoadLevel(int level)
	{
		GameManager.selectedLevel = level;
		SceneManager.LoadScene(1);
	}

	/// <summary>
	/// Makes PositionHolder under boardCenter with one cell for each map entry that is not 0, and
	/// returns the cells in path order.
	/// </summary>
	public List<Transform> CreateBoardFromMap(Transform boardCenter)
	{
		LevelData level = levelDataList[GameManager.selectedLevel];
		int rows = level.map.GetLength(0);
		int columns = level.map.GetLength(1);

		Transform positionHolder = new GameObject("PositionHolder").transform;
		positionHolder.parent = boardCenter;
		positionHolder.localPosition = Vector3.zero;

		List<Transform> cells = new List<Transform>();
		for (int step = 0; step < rows; step++)
		{
			int row = rows - 1 - step;
			for (int k = 0; k < columns; k++)
			{
				int column = (step % 2 == 0) ? k : columns - 1 - k;
				if (level.map[row, column] == 0)
				{
					continue;
				}

				GameObject cell = Instantiate(cellPrefab, positionHolder);
				cell.name = cells.Count.ToString();
				cell.tag = "Position";
				cell.transform.localPosition = new Vector3((column - (columns - 1) / 2f) * cellSpacing, 0f, ((rows - 1) / 2f - row) * cellSpacing);
				cell.GetComponent<GridCell>().setIndex(row, column);
				cell.GetComponent<GridCell>().masterValid = level.map[row, column] != 0;
				cell.GetComponent<Jump>().jumpType = cellTypes[level.map[row, column]];
				cells.Add(cell.transform);
			}
		}

		// Each cell faces the next one; the last keeps the way it was entered.
		for (int i = 0; i < cells.Count; i++)
		{
			int from = (i == cells.Count - 1) ? i - 1 : i;
			Vector3 way = cells[from + 1].position - cells[from].position;
			PlayerDirection direction;
			if (Mathf.Abs(way.x) > Mathf.Abs(way.z))
			{
				direction = (way.x > 0) ? PlayerDirection.Right : PlayerDirection.Left;
			}
			else
			{
				direction = (way.z > 0) ? PlayerDirection.Up : PlayerDirection.Down;
			}
			cells[i].GetComponent<Jump>().playerDirection = direction;
		}

		Link(cells, level.ladders, JumpType.Promotion);
		Link(cells, level.snakes, JumpType.Demotion);

		return cells;
	}

	void Link(List<Transform> cells, int[,] pairs, JumpType jumpType)
	{
		for (int i = 0; i < pairs.GetLength(0); i++)
		{
			Jump jump = cells[pairs[i, 0]].GetComponent<Jump>();
			jump.jumpType = jumpType;
			jump.endTransform = cells[pairs[i, 1]];
		}
	}
}
