/*
 * Holds one grid tile's fill state and sprite and spreads infection. While the game is in its
 * before or during state, an infected tile repeatedly asks TileManager to infect each crossed
 * neighbour above, below, left and right, so infection floods along connected crossed tiles.
 * Filling a tile raises the Game's numberOfFilledTiles and emptying a filled tile lowers it.
 * SetIndex must run before the first Update, because that is where the tile finds its Game.
 */
using UnityEngine;

public class TileBehaviour : MonoBehaviour {

	private TileManager tileManager;

    private Game gameController;

    public enum FilledState
    {
        empty,
        crossed,
        filled,
        infected
    }

    public FilledState currentState;

    public bool containsPlayer;
    public bool containsEnemy;
    /// <summary>
    /// Stored for other code's searches; nothing in this class reads these two flags.
    /// </summary>
    private bool searched;
    private bool inList;

    private Vector2 index;

    /// <summary>
    /// infectSpeed is the interval in seconds between spread attempts, set to 0.035 in Start.
    /// </summary>
    private float infectSpeed;
    private float infectTimer;

    public Vector2 Index
    {
        get
        {
            return index;
        }
    }

    public bool Searched
    {
        get
        {
            return searched;
        }
        set
        {
            searched = value;
        }
    }

    public bool InList
    {
        get
        {
            return inList;
        }
        set
        {
            inList = value;
        }
    }

	private Game.GameState gameState;
	private SpriteRenderer _spriteRenderer;


    void Awake()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
        index = new Vector2();
    }

    void Start()
    {
        infectTimer = 0;
        infectSpeed = 0.035f;

        tileManager = transform.GetComponentInParent<TileManager>();
    }

	void Update ()
	{
		gameState = gameController.currentState;

		switch (gameState) 
		{
			case Game.GameState.before:
			case Game.GameState.during:
                switch (currentState)
                {
                    case FilledState.empty:
                        break;
                    case FilledState.crossed:
                        break;
                    case FilledState.filled:
                        break;
                    case FilledState.infected:
                        InfectTimer();
                        break;
                } 
				break;
			case Game.GameState.after:
				break;
		}
	}

    public void SetIndex(int newX, int newY)
    {
        index.x = newX;
        index.y = newY;

        // GetComponentInParent<Transform>() starts its search at this object, so both calls return
        // this tile's own transform and the chain just finds the nearest Game on this object or
        // above it.
        gameController = transform.GetComponentInParent<Transform>().GetComponentInParent<Transform>().GetComponentInParent<Game>();
    }

	public void DestroyFill(Sprite newSprite)
	{
		// Only a filled tile lowers the count, so calling this twice removes one fill.
		if (currentState == FilledState.filled) 
		{
            MarkAsEmpty(newSprite);
            gameController.numberOfFilledTiles--;
		} 
	}

	public void MarkAsEmpty(Sprite newSprite)
	{
		currentState = FilledState.empty;
		_spriteRenderer.sprite = newSprite;
	}

    public void MarkAsCrossed(Sprite newSprite)
	{
        currentState = FilledState.crossed;
        _spriteRenderer.sprite = newSprite;
    }

    public void MarkAsFilled(Sprite newSprite, bool borderTile = false)
    {
        // Refilling a filled tile does nothing, and border tiles are left out of
        // numberOfFilledTiles, so the count never rises twice for one tile.
        if(currentState != FilledState.filled)
        {
            currentState = FilledState.filled;
            _spriteRenderer.sprite = newSprite;

            if (!borderTile)
	        {
                gameController.numberOfFilledTiles++;    
	        }
        }
    }

    public void MarkAsInfected(Sprite newSprite)
    {
        if (currentState != FilledState.infected)
        {
            currentState = FilledState.infected;
            _spriteRenderer.sprite = newSprite;
        }
    }

    void InfectTimer()
    {
        // The test runs before deltaTime is added. At 60 fps (about 0.0167 s per frame) the timer
        // passes 0.035 after three frames, so the tile spreads every third frame, about every 0.05
        // s.
        if (infectTimer > infectSpeed)
        {
            Infect();
            infectTimer = 0;
        }
        infectTimer += Time.deltaTime;
    }

    void Infect()
    {
        // The neighbour index comes from the world position, not the stored index. A null
        // neighbour is skipped, and only crossed tiles are infected, so empty, filled and already
        // infected tiles stop the spread.
        Vector2 tileIndex = tileManager.GetTileIndexAtPosition(transform.position);

        if (tileManager.GetTileAt((int)tileIndex.x, (int)tileIndex.y + 1) != null && tileManager.GetTileAt((int)tileIndex.x, (int)tileIndex.y + 1).currentState == FilledState.crossed)
        {
            tileManager.MarkAsInfectedAt((int)tileIndex.x, (int)tileIndex.y + 1);
        }

        if (tileManager.GetTileAt((int)tileIndex.x, (int)tileIndex.y - 1) != null && tileManager.GetTileAt((int)tileIndex.x, (int)tileIndex.y - 1).currentState == FilledState.crossed)
        {
            tileManager.MarkAsInfectedAt((int)tileIndex.x, (int)tileIndex.y - 1);
        }

        if (tileManager.GetTileAt((int)tileIndex.x - 1, (int)tileIndex.y) != null && tileManager.GetTileAt((int)tileIndex.x - 1, (int)tileIndex.y).currentState == FilledState.crossed)
        {
            tileManager.MarkAsInfectedAt((int)tileIndex.x - 1, (int)tileIndex.y);
        }

        if (tileManager.GetTileAt((int)tileIndex.x + 1, (int)tileIndex.y) != null && tileManager.GetTileAt((int)tileIndex.x + 1, (int)tileIndex.y).currentState == FilledState.crossed)
        {
            tileManager.MarkAsInfectedAt((int)tileIndex.x + 1, (int)tileIndex.y);
        }
    }
}
