/*
 * Builds and owns the level grid of tiles: Awake creates a filled border around an empty interior
 * and centres the camera and related objects on it. As the player draws, MarkAsCrossedAt records
 * crossed tiles and AddToLineSideListsAt collects empty seed tiles on each side of the line.
 * FillTiles then fills the line, flood-fills the larger enemy-free side, adds score and may spawn
 * a power-up, and FillLine fills only the line. The Searched and InList flags on each tile are
 * shared scratch state for the flood fill and are reset after every search and fill. Spawn helpers
 * pick random interior tiles by state.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileManager : MonoBehaviour
{
	private const int EMPTY_SPRITE = 0;
	private const int CROSSED_SPRITE = 1;
	private const int FILLED_SPRITE = 2;
	private const int INFECTED_SPRITE = 3;

	/// <summary>
	/// World size of a tile; tile (w, h) sits at local position (0.64w, 0.64h), so tile (3, 2) is
	/// at (1.92, 1.28).
	/// </summary>
	private const float TILE_SIZE = 0.64f;

	public Game gameController;
	public PowerUpManager powerUpManager;

	public GameObject enemySpawnExplosionPrefab;

	public float TILESIZE
	{
		get{ return TILE_SIZE; }
	}

	public GameObject tilePrefab;

	[SerializeField]
	private Sprite[] tileSprites;

	public int levelWidth;
	public int levelHeight;

	/// <summary>
	/// Indexed [x, y], with 0 and width-1 or height-1 as the border.
	/// </summary>
	public TileBehaviour[,] tiles;

	/// <summary>
	/// Crossed tiles of the line being drawn, filled when the line closes.
	/// </summary>
	private List<TileBehaviour> crossedTiles;
	/// <summary>
	/// Seed tiles found on each side of the line; the flood fill in SearchForEnemy consumes and
	/// empties them.
	/// </summary>
	private List<TileBehaviour> leftOfLineTiles;
	private List<TileBehaviour> rightOfLineTiles;

	private void Awake()
	{
		//First create our 2D array
		tiles = new TileBehaviour[levelWidth, levelHeight];

		crossedTiles 		= new List<TileBehaviour>();
		leftOfLineTiles 	= new List<TileBehaviour>();
		rightOfLineTiles 	= new List<TileBehaviour>();

		//Now cycle through and generate our tiles
		for (int w = 0; w < levelWidth; w++)
		{
			for (int h = 0; h < levelHeight; h++)
			{
				//Create our tile
				tiles[w, h] = Instantiate(tilePrefab.GetComponent<TileBehaviour>());
				tiles[w, h].transform.SetParent(this.transform);
				tiles[w, h].transform.localPosition = new Vector2(TILE_SIZE * w, TILE_SIZE * h);
				tiles[w, h].SetIndex(w, h);

				// Every edge tile starts filled and flagged as border, so lines always have a wall
				// to close against.
				if(w == 0 || h == 0 || w == levelWidth - 1 || h == levelHeight - 1)
				{
					tiles[w, h].MarkAsFilled(tileSprites[FILLED_SPRITE], borderTile: true);
				}
				else
				{
					tiles[w, h].MarkAsEmpty(tileSprites[EMPTY_SPRITE]);
				}
			}
		}

		//Level Set up
		Vector3 levelOffset = new Vector3(TILE_SIZE * levelWidth / 2.0f, TILE_SIZE * levelHeight / 2.0f, 0.0f);

		// For a 10x15 grid, (3.2, 4.8) minus half a tile gives (2.88, 4.48), the midpoint between
		// the first and last tile centres (0 to 5.76 across).
		levelOffset -= new Vector3(TILE_SIZE / 2.0f, TILE_SIZE / 2.0f, 0.0f);

		//Move background Canvas, Camera and EnemyManager
		GameObject.Find("WorldSpaceCanvas").transform.position += levelOffset;
		GameObject.Find("Main Camera").transform.position += levelOffset;
		GameObject.Find("EnemyManager").transform.position += levelOffset;

		//On wide screens move the view so the tiles fit
		if(Camera.main.aspect > 1.5f)
		{
			//Move camera up so tiles aren't behind top UI
			Vector3 uiTopLeftOrigin = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, 0, -Camera.main.transform.position.z));
			// The screen point is the bottom centre of the view, so moving the camera up by this
			// amount puts the bottom edge of tile (0, 0) on the screen's bottom edge.
			float offsetUp = GetTilePositionAt(0, 0).y - TILE_SIZE / 2.0f - uiTopLeftOrigin.y;
			Vector3 offset = new Vector3(0.0f, offsetUp, 0.0f);

			//Offset camera
			GameObject.Find("Main Camera").transform.position += offset;
			GameObject.Find("EnemyManager").transform.position += offset;

			//Hide the logo
			GameObject.Find("Logo").SetActive(false);
		}
	}

	void Update()
	{

	}

	public void StartNewLevel()
	{
		crossedTiles 		= new List<TileBehaviour>();
		leftOfLineTiles 	= new List<TileBehaviour>();
		rightOfLineTiles 	= new List<TileBehaviour>();

		//Reset all the tiles
		for(int w = 0; w < levelWidth; w++)
		{
			for(int h = 0; h < levelHeight; h++)
			{
				// Occupancy flags are cleared on every tile, border included, but only interior
				// tiles are emptied; the border keeps its filled state.
				tiles[w, h].containsEnemy 	= false;
				tiles[w, h].containsPlayer 	= false;

				if(w == 0 || h == 0 || w == levelWidth - 1 || h == levelHeight - 1)
				{
					continue;
				}

				tiles[w, h].MarkAsEmpty(tileSprites[EMPTY_SPRITE]);
			}
		}
	}

	public TileBehaviour GetTileAt(int xIndex, int yIndex)
	{
		// Out-of-range indices give null rather than throwing.
		if(xIndex < levelWidth && xIndex >= 0 && yIndex < levelHeight && yIndex >= 0)
		{
			return tiles[xIndex, yIndex];
		}

		return null;	
	}

	public TileBehaviour GetTileAtPosition(Vector2 worldCoOrdinate)
	{
		//Get the tile index
		int xIndex = Mathf.RoundToInt(worldCoOrdinate.x / TILE_SIZE);
		int yIndex = Mathf.RoundToInt(worldCoOrdinate.y / TILE_SIZE);

		return GetTileAt(xIndex, yIndex);
	}

	public Vector2 GetTilePositionAt(int xIndex, int yIndex)
	{
		if(xIndex < levelWidth && xIndex >= 0 && yIndex < levelHeight && yIndex >= 0)
		{
			return tiles[xIndex, yIndex].transform.position;
		}

		// Out of range gives Vector2.zero, which callers cannot tell apart from a tile at the
		// world origin.
		return Vector2.zero;	
	}

	public Vector2 GetTilePositionAt(Vector2 tileIndex)
	{
		if(tileIndex.x < levelWidth && tileIndex.x >= 0 && tileIndex.y < levelHeight && tileIndex.y >= 0)
		{
			// The bounds test uses the float values and the cast truncates, so (2.7, 1) reads tile
			// (2, 1).
			return tiles[(int)tileIndex.x, (int)tileIndex.y].transform.position;
		}

		return Vector2.zero;	
	}

	public Vector2 GetTileIndexAtPosition(Vector2 worldCoOrdinate)
	{
		int xIndex = Mathf.RoundToInt(worldCoOrdinate.x / TILE_SIZE);
		int yIndex = Mathf.RoundToInt(worldCoOrdinate.y / TILE_SIZE);

		return new Vector2(xIndex, yIndex);
	}

	/// <summary>
	/// The marking helpers below index the array directly, so their indices must be in range.
	/// </summary>
	public void DestroyFillAt(int xIndex, int yIndex)
	{
		tiles[xIndex, yIndex].DestroyFill(tileSprites[EMPTY_SPRITE]);
	}

	public void MarkAsEmptyAt(int xIndex, int yIndex)
	{
		tiles[xIndex, yIndex].MarkAsEmpty(tileSprites[EMPTY_SPRITE]);
	}



	public void MarkAsCrossedAt(int xIndex, int yIndex)
	{
		// Filled and infected tiles are left alone, so drawing over existing fill adds nothing to
		// the crossed list.
		if(tiles[xIndex, yIndex].currentState != TileBehaviour.FilledState.filled && tiles[xIndex, yIndex].currentState != TileBehaviour.FilledState.infected)
		{
			crossedTiles.Add(tiles[xIndex, yIndex]);
			tiles[xIndex, yIndex].MarkAsCrossed(tileSprites[CROSSED_SPRITE]);
		}
	}

	public void MarkAsFilledAt(int xIndex, int yIndex, bool borderTile, string tileName)
	{
		tiles[xIndex, yIndex].MarkAsFilled(tileSprites[FILLED_SPRITE], borderTile);
		tiles[xIndex, yIndex].gameObject.name = tileName;
	}

	public void MarkAsInfectedAt(int xIndex, int yIndex)
	{
		// Only a tile on the line still being drawn can become infected.
		if(tiles[xIndex, yIndex].currentState == TileBehaviour.FilledState.crossed)
		{
			gameController.AudioManager.PlayMarkAsInfectedSound();

			tiles[xIndex, yIndex].MarkAsInfected(tileSprites[INFECTED_SPRITE]);
		}
	}

	/// <summary>
	/// Left and right are taken relative to the direction of travel: moving up, left is x-1; moving
	/// down, left is x+1; moving left, left is y-1; moving right, left is y+1. Any other direction,
	/// or a tile that is not crossed, adds nothing.
	/// </summary>
	public void AddToLineSideListsAt(Vector2 currentDirection, Vector2 tileIndex)
	{
		if(tiles[(int)tileIndex.x, (int)tileIndex.y].currentState == TileBehaviour.FilledState.crossed)
		{
			//If we're moving up
			if(currentDirection.x == 0 && currentDirection.y == 1)
			{
				AddTileToSideList(leftOfLineTiles, tileIndex + new Vector2(-1, 0));
				AddTileToSideList(rightOfLineTiles, tileIndex + new Vector2(1, 0));
			}
			//If we're moving down
			else if(currentDirection.x == 0 && currentDirection.y == -1)
			{
				AddTileToSideList(leftOfLineTiles, tileIndex + new Vector2(1, 0));
				AddTileToSideList(rightOfLineTiles, tileIndex + new Vector2(-1, 0));
			}
			//If we're moving left
			else if(currentDirection.x == -1 && currentDirection.y == 0)
			{
				AddTileToSideList(leftOfLineTiles, tileIndex + new Vector2(0, -1));
				AddTileToSideList(rightOfLineTiles, tileIndex + new Vector2(0, 1));
			}
			//If we're moving right
			else if(currentDirection.x == 1 && currentDirection.y == 0)
			{
				AddTileToSideList(leftOfLineTiles, tileIndex + new Vector2(0, 1));
				AddTileToSideList(rightOfLineTiles, tileIndex + new Vector2(0, -1));
			}
		}
	}

	private void AddTileToSideList(List<TileBehaviour> list, Vector2 tileIndex)
	{
		if(tileIndex.x >= 0 && tileIndex.y >= 0 && tileIndex.x < levelWidth && tileIndex.y < levelHeight)
		{
			TileBehaviour temp = GetTileAt((int)tileIndex.x, (int)tileIndex.y);

			// Only empty, unsearched tiles become seeds, so fill and the border never start a
			// flood.
			if(temp.currentState == TileBehaviour.FilledState.empty && temp.Searched == false)
			{
				list.Add(GetTileAt((int)tileIndex.x, (int)tileIndex.y));
			}
		}
	}

	public void FillLine()
	{
		// Play Sound
		gameController.AudioManager.PlayFillTilesSound();
		
		//Mark all crossed tiles as filled, no other option due to replay system
		foreach(TileBehaviour tileCrossed in crossedTiles)
		{
			tileCrossed.MarkAsFilled(tileSprites[FILLED_SPRITE]);
		}

		//Reset the Tile Match states for next fill
		foreach(TileBehaviour tile in tiles)
		{
			tile.Searched = false;
			tile.InList = false;
		}

		//Clear the lists for next time
		crossedTiles 		= new List<TileBehaviour>();
		leftOfLineTiles 	= new List<TileBehaviour>();
		rightOfLineTiles 	= new List<TileBehaviour>();
	}

	/// <summary>
	/// Crossed tiles are filled first, so they become walls that keep the flood fill from leaking
	/// across the line.
	/// </summary>
	public void FillTiles()
	{
		// Play Sound
		gameController.AudioManager.PlayFillTilesSound();

		//Mark all crossed tiles as filled
		foreach(TileBehaviour tileCrossed in crossedTiles)
		{
			tileCrossed.MarkAsFilled(tileSprites[FILLED_SPRITE]);
		}

		//Choose the side to fill
		List<TileBehaviour> chosenTiles = ChooseFillSide();

		if(chosenTiles != null)
		{
			foreach(TileBehaviour tileChosen in chosenTiles)
			{
				tileChosen.MarkAsFilled(tileSprites[FILLED_SPRITE]);
			}
		}

		//Calc filled Tiles and gain score and role to power up spawn
		float filledTiles = 0;

		if(chosenTiles != null)
		{
			filledTiles = chosenTiles.Count;
		}

		float levelTotalTiles = levelWidth * levelHeight;
		float filledTilesTotal = filledTiles + crossedTiles.Count;

		float scoreBonus = 1.0f;
		// Larger captures earn more per tile: on a 600-tile level, 10 region tiles plus 5 line
		// tiles give 15, a multiplier of 1 + (15 / 600) * 2 = 1.05, and (int)15.75 adds 15 points.
		float timeScoreBonus = (filledTilesTotal / levelTotalTiles) * 2;
		scoreBonus += timeScoreBonus;

		//Round this to an int
		gameController.Score += (int)(filledTilesTotal * scoreBonus);

		//Reset the Tile Match states for next fill
		foreach(TileBehaviour tile in tiles)
		{
			tile.Searched = false;
			tile.InList = false;
		}

		// Captures of at least 12 tiles have a 1 in 20 chance of a power-up; Random.Range with
		// ints excludes the upper bound, so the type is 0 to 3.
		if(filledTilesTotal >= 12)
		{
			int powerUpSpawn = Random.Range(0, 20);
			if(powerUpSpawn == 0)
			{
				int randomPowerUpType = Random.Range (0, 4);

				gameController.AudioManager.PlayPowerUpSpawnSound();

				switch(randomPowerUpType)
				{
					case 0:
						powerUpManager.SpawnHunger();
						break;
					case 1:
						powerUpManager.SpawnSpeedBoost();
						break;
					case 2:
						powerUpManager.SpawnSlowDown();
						break;
					case 3:
						powerUpManager.SpawnFreeze();
						break;
				}
			}
		}

		//Clear the lists for next time
		crossedTiles.Clear();
		leftOfLineTiles.Clear();
		rightOfLineTiles.Clear();
	}

	/// <summary>
	/// Returns the larger enemy-free side, right on a tie, or null when both sides hold an enemy. A
	/// side with no seeds keeps its empty list, which is not null, so it can be chosen and fills
	/// nothing.
	/// </summary>
	private List<TileBehaviour> ChooseFillSide()
	{
		List<TileBehaviour> leftOfLineEnemyFree = new List<TileBehaviour>();
		List<TileBehaviour> rightOfLineEnemyFree = new List<TileBehaviour>();

		if(leftOfLineTiles.Count > 0)
		{
			// Each side's search resets the flags it set, so the right side can walk tiles the
			// left side already visited when both lie in one region.
			leftOfLineEnemyFree = SearchForEnemy(leftOfLineTiles);
		}

		if(rightOfLineTiles.Count > 0)
		{
			rightOfLineEnemyFree = SearchForEnemy(rightOfLineTiles);
		}

		if(leftOfLineEnemyFree != null && rightOfLineEnemyFree != null)
		{
			if(leftOfLineEnemyFree.Count > rightOfLineEnemyFree.Count)
			{
				return leftOfLineEnemyFree;
			}
			else
			{
				return rightOfLineEnemyFree;
			}
		}
		else if(leftOfLineEnemyFree != null)
		{
			return leftOfLineEnemyFree;
		}
		else if(rightOfLineEnemyFree != null)
		{
			return rightOfLineEnemyFree;
		}

		return null;		
	}

	/// <summary>
	/// Breadth-first flood fill that uses the list as a queue, appending neighbours at the end.
	/// Reaching a tile with an enemy aborts the search and returns null so that side is not filled.
	/// Either way the Searched and InList flags it set are cleared before returning, and the list
	/// passed in is emptied.
	/// </summary>
	private List<TileBehaviour> SearchForEnemy(List<TileBehaviour> currentList)
	{
		List<TileBehaviour> tilesToFill = new List<TileBehaviour>();

		while(currentList.Count > 0)
		{
			// A seed can be queued twice, once from a side list and once as a neighbour, so an
			// already searched entry is dropped.
			if(currentList[0].Searched)
			{
				currentList.RemoveAt(0);
			}
			else if(currentList[0].containsEnemy != true)
			{
				currentList[0].Searched = true;

				List<TileBehaviour> neighbours = GetNeighbourTiles(currentList[0]);

				foreach(TileBehaviour temp in neighbours)
				{
					currentList.Add(temp);
				}

				tilesToFill.Add(currentList[0]);
				currentList.RemoveAt(0);
			}
			else
			{
				//We hit an enemy, clear the lists search status
				ClearSearchStatus(tilesToFill);
				ClearSearchStatus(currentList);

				return null;
			}
		}

		//No enemies found
		ClearSearchStatus(tilesToFill);
		ClearSearchStatus(currentList);

		return tilesToFill;
	}

	/// <summary>
	/// The index is recomputed from the tile's world position through GetTileIndexAtPosition.
	/// </summary>
	private List<TileBehaviour> GetNeighbourTiles(TileBehaviour currentTile)
	{
		List<TileBehaviour> neighbourTiles = new List<TileBehaviour>();

		Vector2 tileIndex = GetTileIndexAtPosition(currentTile.transform.position);

		//Check left, right, up and down 

		if(tileIndex.x > 0 + 1)
		{
			TileBehaviour temp = GetTileAt((int)tileIndex.x - 1, (int)tileIndex.y);

			if(temp.InList == false && temp.Searched == false && temp.currentState == TileBehaviour.FilledState.empty)
			{
				neighbourTiles.Add(temp);
				// InList marks a tile as queued so another neighbour does not add it again.
				temp.InList = true;
			}		
		}

		if(tileIndex.x < levelWidth - 2)
		{
			TileBehaviour temp = GetTileAt((int)tileIndex.x + 1, (int)tileIndex.y);

			if(temp.InList == false && temp.Searched == false && temp.currentState == TileBehaviour.FilledState.empty)
			{
				neighbourTiles.Add(temp);
				temp.InList = true;
			}	
		}

		if(tileIndex.y > 0 + 1)
		{
			TileBehaviour temp = GetTileAt((int)tileIndex.x, (int)tileIndex.y - 1);

			if(temp.InList == false && temp.Searched == false && temp.currentState == TileBehaviour.FilledState.empty)
			{
				neighbourTiles.Add(temp);
				temp.InList = true;
			}		
		}

		if(tileIndex.y < levelHeight - 2)
		{
			TileBehaviour temp = GetTileAt((int)tileIndex.x, (int)tileIndex.y + 1);

			if(temp.InList == false && temp.Searched == false && temp.currentState == TileBehaviour.FilledState.empty)
			{
				neighbourTiles.Add(temp);
				temp.InList = true;
			}		
		}

		return neighbourTiles;
	}

	/// <summary>
	/// True only when the tile and each in-range neighbour up, down, left and right are filled and
	/// hold neither player nor enemy.
	/// </summary>
	private bool CheckNeighbourTilesForSpawnEnemy(TileBehaviour currentTile)
	{
		//Check current tile, left, right, up and down 

		Vector2 tileIndex = GetTileIndexAtPosition(currentTile.transform.position);

		if(	currentTile.currentState != TileBehaviour.FilledState.filled
			|| currentTile.containsPlayer == true 
			|| currentTile.containsEnemy == true
		)
		{
			return false;
		}

		if(tileIndex.x > 0)
		{
			TileBehaviour temp = GetTileAt((int)tileIndex.x - 1, (int)tileIndex.y);

			if(	temp.currentState != TileBehaviour.FilledState.filled
				|| temp.containsPlayer == true 
				|| temp.containsEnemy == true
			)
			{
				return false;
			}
		}

		if(tileIndex.x < levelWidth - 1)
		{
			TileBehaviour temp = GetTileAt((int)tileIndex.x + 1, (int)tileIndex.y);

			if(	temp.currentState != TileBehaviour.FilledState.filled
				|| temp.containsPlayer == true 
				|| temp.containsEnemy == true
			)
			{
				return false;
			}	
		}

		if(tileIndex.y > 0)
		{
			TileBehaviour temp = GetTileAt((int)tileIndex.x, (int)tileIndex.y - 1);

			if(	temp.currentState != TileBehaviour.FilledState.filled
				|| temp.containsPlayer == true 
				|| temp.containsEnemy == true
			)
			{
				return false;
			}	
		}

		if(tileIndex.y < levelHeight - 1)
		{
			TileBehaviour temp = GetTileAt((int)tileIndex.x, (int)tileIndex.y + 1);

			if(	temp.currentState != TileBehaviour.FilledState.filled
				|| temp.containsPlayer == true 
				|| temp.containsEnemy == true
			)
			{
				return false;
			}		
		}

		return true;
	}

	public Vector2 SpawnInsideEnemy()
	{
		// Int Random.Range excludes the upper bound, so indices run from 1 to width-2, skipping
		// the border.
		int xIndex = Random.Range (1, levelWidth - 1);
		int yIndex = Random.Range (1, levelHeight - 1);

		TileBehaviour temp = GetTileAt(xIndex, yIndex);

		if(	temp.containsPlayer == true 
			|| temp.containsEnemy == true
			|| temp.currentState != TileBehaviour.FilledState.empty
		)
		{
			// Tries again with a new random tile until it finds an empty, unoccupied one.
			return SpawnInsideEnemy();
		}

		// Play Explosion Particles

		PlaySpawnExplosion(temp.transform.position);

		return temp.transform.position;
	}

	public Vector2 SpawnOutsideEnemy()
	{
		int xIndex = Random.Range (1, levelWidth - 1);
		int yIndex = Random.Range (1, levelHeight - 1);
		
		TileBehaviour temp = GetTileAt(xIndex, yIndex);
		
		if(	temp.containsPlayer == true 
		   	|| temp.containsEnemy == true
			|| temp.currentState != TileBehaviour.FilledState.filled
		)
		{
			// Same retry as SpawnInsideEnemy, but it needs a filled tile.
			return SpawnOutsideEnemy();
		}

		// Play Explosion Particles
		PlaySpawnExplosion(temp.transform.position);

		return temp.transform.position;
	}

	/// <summary>
	/// Makes a single random attempt; on failure it returns (int.MaxValue, int.MaxValue), which
	/// callers must check for.
	/// </summary>
	public Vector2 AttemptFindSpawnTileEnemy()
	{
		int xIndex = Random.Range (1, levelWidth - 1);
		int yIndex = Random.Range (1, levelHeight - 1);

		TileBehaviour temp = GetTileAt(xIndex, yIndex);

		if(CheckNeighbourTilesForSpawnEnemy(temp) == true)
		{
			// Play Explosion Particles
			PlaySpawnExplosion(GetTilePositionAt(xIndex, yIndex));

			return GetTilePositionAt(xIndex, yIndex);
		}

		return new Vector2(int.MaxValue, int.MaxValue);
	}

	//Colour the tiles
	public void ChangeLevelColor(Color color)
	{
		// Tints every tile, border included; each tile needs a SpriteRenderer.
		foreach(TileBehaviour tile in tiles)
		{
			tile.GetComponent<SpriteRenderer>().color = color;
		}
	}

	public Vector2 GetPowerUpSpawnPosition()
	{
		int xIndex = Random.Range (1, levelWidth - 1);
		int yIndex = Random.Range (1, levelHeight - 1);
		
		TileBehaviour temp = GetTileAt(xIndex, yIndex);
		
		// Tile state is not checked, so a power-up can land on filled or empty interior tiles,
		// just not on the player or an enemy.
		if(temp.containsPlayer == true 
		   || temp.containsEnemy == true
		   )
		{
			return GetPowerUpSpawnPosition();
		}
		
		return temp.transform.position;
	}

	private void ClearSearchStatus(List<TileBehaviour> currentList)
	{
		foreach(TileBehaviour tile in currentList)
		{
			tile.Searched = false;
			tile.InList = false;
		}
	}

	private void PlaySpawnExplosion(Vector2 pos)
	{
		GameObject explosion = Instantiate(enemySpawnExplosionPrefab, pos, enemySpawnExplosionPrefab.transform.localRotation) as GameObject;

		// colors is read with currentLevel - 1, so currentLevel must be at least 1.
		Color enemyBorderCol = gameController.colors[gameController.currentLevel - 1];

		foreach(ParticleSystem particles in explosion.GetComponentsInChildren<ParticleSystem>())
		{
			// Particles use the inverse of the level colour: (0.2, 0.6, 1) gives (0.8, 0.4, 0), at
			// full alpha.
			particles.startColor = new Color(1 - enemyBorderCol.r, 1 - enemyBorderCol.g, 1 - enemyBorderCol.b, 1);
		}
	}
}
