/*
 * Moves the player one grid tile at a time toward targetTileIndex, turning on swipes or arrow
 * keys, and tracks whether it stands on filled ground (safe) or off it (danger). Update reads the
 * Game state each frame, collects input into the directions queue, then calls Move. Move lets
 * CheckIfAtTarget snap to a reached tile, apply a queued turn, mark the tile crossed in danger and
 * pick the next target. Tile trigger callbacks switch zones, fill the line when the player returns
 * to filled tiles, kill the player during play, and advance the tutorial together with
 * CatchTouchInputInstructions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayerBehaviour : MonoBehaviour {

    /// <summary>
    /// Capacity of the directions queue: index 0 is the direction being followed and index 1 holds
    /// at most one queued turn. Touch input is ignored while the queue is full.
    /// </summary>
    private const int MAX_DIRECTIONS = 2;
    /// <summary>
    /// Minimum swipe length, in the screen pixels of Touch.position, before a drag counts as a
    /// swipe.
    /// </summary>
    private const int TOUCH_DEAD_ZONE = 125;

    /// <summary>
    /// safeZone while on a filled tile, dangerZone while on an empty, crossed or infected one. Set
    /// by OnTriggerEnter2D and read to choose the turn rules and whether reached tiles are marked
    /// crossed.
    /// </summary>
    public enum AreaType
    {
        safeZone,
        dangerZone
    };

    /// <summary>
    /// Tutorial progress that decides which single swipe CatchTouchInputInstructions accepts;
    /// OnTriggerEnter2D advances it when named tutorial tiles are reached.
    /// </summary>
    public enum TutorialStage
    {
        None,
        SwipeRight,
        SwipeUp,
        SwipeLeft,
        PopUps,
        CompleteGame,
        EndGame
    };

    private TileManager tileManager;
    private ParticleSystem spawnEffect;
    private PlayerManager playerManager;
    private Transform thisTransform;
    private Game gameController;

    public AreaType currentlyIn = AreaType.safeZone;

    /// <summary>
    /// Queue of grid steps. CheckIfAtTarget drops the front entry and follows the next only when a
    /// tile is reached, so a swipe takes effect at the next tile rather than mid-move.
    /// </summary>
    private List<Vector3> directions;
    /// <summary>
    /// Grid index (x, y) of the tile being moved toward; tileManager converts it to a world
    /// position.
    /// </summary>
    private Vector3 targetTileIndex;
    /// <summary>
    /// Unit grid step such as (1,0,0) or (0,-1,0), or zero when stopped. Keyboard input writes it
    /// directly, while touch input changes it only through the queue.
    /// </summary>
    public Vector3 currentDirection = new Vector3(0, 0, 0);
    public int lives;
    /// <summary>
    /// Speed from the latest Move call, also used as the arrival threshold in CheckIfAtTarget. It
    /// stays zero until the first frame on which the player actually moves.
    /// </summary>
    private float currentSpeed;
    /// <summary>
    /// Movement speed of the player
    /// </summary>
    public float originalSpeed;
    /// <summary>
    /// Boosted movement speed of the player
    /// </summary>
    public float powerUpSpeed;

    /// <summary>
    /// Re-checked on every Move, so switching it changes speed from the next moving frame.
    /// </summary>
    public bool speedBoostActive = false;

    /// <summary>
    /// Start of the current swipe leg. During a drag it is moved up to the previous end point each
    /// time the finger passes the dead zone.
    /// </summary>
    private Vector2 touchStartpoint;
    private Vector2 touchEndPoint;
    /// <summary>
    /// Copy of the game state taken in Update; the trigger callbacks switch on this cached value
    /// rather than querying the controller.
    /// </summary>
    private Game.GameState gameState;
    private SpriteRenderer _spriteRenderer;
    private Collider2D _playerCollider;

    /// <summary>
    /// While true, touches go through the tutorial filter instead of CatchTouchInput.
    /// </summary>
    public bool _isInstructionLevel;
    public TutorialStage tutorialStage;
    public CanvasGroup enemyAndPowerUpsPopup;
    private Animator _instructionSwipesAnim;
    public Text instructText;
    private Animator _heartAnim;
    private Transform _instructionsSwipeTrans;

    /// <summary>
    /// Read-only view of the speed chosen on the last moving frame.
    /// </summary>
    public float CurrentSpeed
    {
        get { return currentSpeed; }
    }

    /// <summary>
    /// Settable from outside to redirect the player; CheckIfAtTarget also advances it one tile at a
    /// time.
    /// </summary>
    public Vector3 TargetTileIndex
    {
        set { targetTileIndex = value; }
        get { return targetTileIndex; }
    }

    void Start()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
        // Collider found by object name; InvinciblePhase toggles it between trigger and solid.
        _playerCollider = GameObject.Find("Collider").GetComponent<Collider2D>();

        thisTransform = transform;
        // The queue starts with a single zero step, so the player stands still until a turn is
        // queued or a key is pressed.
        directions = new List<Vector3>(MAX_DIRECTIONS) { new Vector3(0, 0, 0) };
        currentDirection = new Vector3(0, 0, 0);

        spawnEffect = GameObject.Find("PlayerSpawnEffect").GetComponent<ParticleSystem>();
        tileManager = GameObject.Find("TileManager").GetComponent<TileManager>();
        playerManager = transform.GetComponentInParent<PlayerManager>();
        gameController = playerManager.gameController;

        // currentLevel counts from 1, hence the -1 index. The particles use the inverse of the
        // level colour, e.g. (0.2, 0.6, 1.0) becomes (0.8, 0.4, 0.0).
        Color color = gameController.colors[gameController.currentLevel - 1];
        spawnEffect.startColor = new Color(1f - color.r, 1f - color.g, 1f - color.b, 1f);
        spawnEffect.Play();

        // One-shot bonus: a stored flag of 1 grants two extra lives and is cleared, so it applies
        // to this spawn only.
        if (PlayerPrefs.GetInt("AddMoreLives") == 1)
        {
            lives += 2;
            PlayerPrefs.SetInt("AddMoreLives", 0);
        }

        // Unity object-to-bool conversion: true exactly when the GameController object carries an
        // Instructions component.
        _isInstructionLevel = GameObject.Find("GameController").GetComponent<Instructions>();

        tutorialStage = TutorialStage.None;

        if (_isInstructionLevel)
        {
            // Freezes time so the tutorial waits for the first accepted swipe, which sets
            // timeScale back to 1. Update still runs, but deltaTime is zero, so Move makes no
            // progress.
            Time.timeScale = 0;
        }

        // Tutorial UI is looked up only in the Instructions scene; the tile-name branches of
        // OnTriggerEnter2D rely on these references.
        if (Application.loadedLevelName == "Instructions")
        {
            _instructionSwipesAnim = GameObject.Find("SwipeRight").GetComponent<Animator>();
            enemyAndPowerUpsPopup = GameObject.Find("InstructionsPopup").GetComponent<CanvasGroup>();
            instructText = GameObject.Find("Instructions1").GetComponent<Text>();
            instructText.text = PlayerPrefs.GetString("FirstInstruction");
            _instructionsSwipeTrans = _instructionSwipesAnim.gameObject.transform;
        }
    }
    
    void Update () 
    {
        // Cached so the trigger callbacks, which run between Updates, see the state of the latest
        // frame.
        gameState = gameController.currentState;

        // Input and movement run in both the before and during states; the after state skips both,
        // freezing the player in place.
        switch (gameState)
        {
            case Game.GameState.before:
                if (_isInstructionLevel)
                {
                    CatchTouchInputInstructions();
                    CatchKeyboardInput();
                }
                else
                {
                    CatchTouchInput();
                    CatchKeyboardInput();
                }
                // Input is read before moving, so a key pressed this frame is already in
                // currentDirection if the tile is reached in this same frame.
                Move();
                break;

            case Game.GameState.during:
                if (_isInstructionLevel)
                {
                    CatchKeyboardInput();
                    CatchTouchInputInstructions();
                }
                else
                {
                    CatchTouchInput();
                    CatchKeyboardInput();
                }
                Move();
                break;

            case Game.GameState.after:
                return;
        }
    }

    /// <summary>
    /// Advances toward the target tile by one frame's step, e.g. speed 4 with deltaTime 0.02 moves
    /// 0.08 units. On a frame where CheckIfAtTarget reports arrival, it only snaps and retargets,
    /// and movement resumes next frame.
    /// </summary>
    void Move()
    {
        // The arrival check uses currentSpeed from the previous call, so on the very first frame
        // the threshold is zero.
        if (CheckIfAtTarget())
        {
            return;
        }

        if (speedBoostActive)
        {
            currentSpeed = powerUpSpeed;
        }
        else
        {
            currentSpeed = originalSpeed;
        }

        Vector3 targetPosition = tileManager.GetTilePositionAt(targetTileIndex);
        // Direction is recomputed from the current position and normalized each frame, so the step
        // length is speed times deltaTime whatever the remaining distance.
        Vector3 direction = GetDirectionBetween(targetPosition, thisTransform.position);
        
        thisTransform.position += direction * currentSpeed * Time.deltaTime;
    }

    /// <summary>
    /// Arrival means the target is within one frame's step, so snapping absorbs what would
    /// otherwise overshoot. Each arrival does its work in a fixed order: snap, apply a queued turn,
    /// mark the tile in danger, then choose the next target along currentDirection.
    /// </summary>
    bool CheckIfAtTarget()            // Checks if player is at target destination. If so updates the current direction
    {
        Vector2 targetPosition = tileManager.GetTilePositionAt(targetTileIndex);

        float distance = Vector2.Distance(thisTransform.position, targetPosition);

        if (distance <= currentSpeed * Time.deltaTime)      // Player is at target tile.
        {
            thisTransform.position = targetPosition;
            // The crossing sound plays on every arrival while moving, and once more when a queued
            // turn is applied.
            if (currentDirection != new Vector3(0,0,0))
            {
                gameController.AudioManager.PlayMarkAsCrossedSound();
            }
            if (directions.Count > 1)       // We have a new direction to travel to.
            {
                gameController.AudioManager.PlayMarkAsCrossedSound();
                directions.RemoveAt(0);                 // Remove old direction.
                // The spent front entry is removed and the queued turn becomes current. With a
                // single entry, currentDirection is left as it was, including a keyboard change.
                currentDirection = directions[0];       // Get next one.

                if (currentDirection != new Vector3(0, 0, 0))
                {
                    // Sprite angle is atan2 plus 90 degrees: right gives 90, up 180, left 270 and
                    // down 0.
                    float rotation = Mathf.Atan2(currentDirection.y, currentDirection.x) * Mathf.Rad2Deg + 90f;
                    transform.rotation = Quaternion.AngleAxis(rotation, Vector3.forward);
                }
            }
            // This runs after any turn above, so the side lists receive the direction in which the
            // player leaves this tile.
            if (currentlyIn == AreaType.dangerZone)     // Still in danger zone -> add tile to dangerZone
            {
                // Casting to int truncates the float index; indices are whole numbers because they
                // only change by unit steps.
                tileManager.MarkAsCrossedAt((int)targetTileIndex.x, (int)targetTileIndex.y);
                tileManager.AddToLineSideListsAt(currentDirection, new Vector2(targetTileIndex.x, targetTileIndex.y));
            }

            // Check if we can target the next tile in this direction.
            if (tileManager.GetTileAt((int)(targetTileIndex.x + currentDirection.x), (int)(targetTileIndex.y + currentDirection.y)))
            {
                // The next tile along the current direction exists, so it becomes the target, e.g.
                // index (3,5) moving (1,0,0) targets (4,5).
                targetTileIndex += currentDirection;
            }
            else                                                                // If not: This is the end of the line.
            {
                // Edge of the grid: the player stops here. The front queue entry stays, so the
                // player waits on this tile until a new turn or key press arrives.
                currentDirection = new Vector3(0, 0, 0);
            }

            return true;

        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Arrow keys bypass the queue and the touch turn rules, including reversals, and are read in
    /// the order up, down, left, right with at most one per frame. The new direction is used at the
    /// next tile arrival unless a queued touch turn replaces it there.
    /// </summary>
    void CatchKeyboardInput()       // Check for keyboard input. If so updates the current direction
    {
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            currentDirection = new Vector3(0, 1, 0);
            float rotation = Mathf.Atan2(currentDirection.y, currentDirection.x) * Mathf.Rad2Deg +90f;
            transform.rotation = Quaternion.AngleAxis(rotation, Vector3.forward);
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            currentDirection = new Vector3(0, -1, 0);
            float rotation = Mathf.Atan2(currentDirection.y, currentDirection.x) * Mathf.Rad2Deg + 90f;
            transform.rotation = Quaternion.AngleAxis(rotation, Vector3.forward);
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            currentDirection = new Vector3(-1, 0, 0);
            float rotation = Mathf.Atan2(currentDirection.y, currentDirection.x) * Mathf.Rad2Deg + 90f;
            transform.rotation = Quaternion.AngleAxis(rotation, Vector3.forward);
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            currentDirection = new Vector3(1, 0, 0);
            float rotation = Mathf.Atan2(currentDirection.y, currentDirection.x) * Mathf.Rad2Deg + 90f;
            transform.rotation = Quaternion.AngleAxis(rotation, Vector3.forward);
        }
    }

    /// <summary>
    /// Reads only the first touch and only while the queue has room. A drag is split into legs: in
    /// Moved, once the finger is more than TOUCH_DEAD_ZONE from the leg start, the segment from the
    /// previous end point to the current position is classified by angle.
    /// </summary>
    void CatchTouchInput()       // Check for touches input. If so updates the current direction
    {
        if (directions.Count < MAX_DIRECTIONS && Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];

            if (touch.phase == TouchPhase.Began)
            {
                touchStartpoint = touch.position;
                touchEndPoint = touchStartpoint;
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                if (Vector2.Distance(touchStartpoint, touch.position) > TOUCH_DEAD_ZONE)
                {
                    // On the first qualifying Moved event the previous end point still equals the
                    // Began position, so that first leg runs from where the finger went down.
                    touchStartpoint = touchEndPoint;
                    touchEndPoint = touch.position;

                    Vector2 direction = GetDirectionBetween(touchEndPoint, touchStartpoint);

                    // Degrees from -180 to 180, with 0 pointing right: 55 to 125 is up, -125 to
                    // -55 is down, beyond ±145 is left and within ±35 is right. Swipes in the gaps
                    // are ignored. E.g. a leg of (200, 50) pixels gives about 14 degrees, a right
                    // swipe.
                    float angle = Mathf.Atan2(direction.y, direction.x);
                    angle *= Mathf.Rad2Deg;

                    // In danger a turn must be perpendicular to the current movement, refusing
                    // same-axis moves and reversals. In safe zones only repeating the current
                    // direction is refused. The checks compare with currentDirection, not with a
                    // turn already queued.
                    if (currentlyIn == AreaType.dangerZone)
                    {
                        if (angle > 55 && angle < 125 && currentDirection.y == 0)
                        {
                            directions.Add(new Vector3(0, 1, 0));
                        }
                        else if (angle < -55 && angle > -125 && currentDirection.y == 0)
                        {
                            directions.Add(new Vector3(0, -1, 0));
                        }
                        else if ((angle > 145 && angle <= 180) || (angle < -145 && angle >= -180))
                        {
                            if (currentDirection.x == 0)
                            {
                                directions.Add(new Vector3(-1, 0, 0));
                            }
                        }
                        else if ((angle < 35 && angle >= 0) || (angle < 0 && angle >= -35))
                        {
                            if (currentDirection.x == 0)
                            {
                                directions.Add(new Vector3(1, 0, 0));
                            }
                        }
                    }
                    else
                    {
                        if (angle > 55 && angle < 125 && currentDirection.y != 1)
                        {
                            directions.Add(new Vector3(0, 1, 0));
                        }
                        else if (angle < -55 && angle > -125 && currentDirection.y != -1)
                        {
                            directions.Add(new Vector3(0, -1, 0));
                        }
                        else if ((angle > 145 && angle <= 180) || (angle < -145 && angle >= -180))
                        {
                            if (currentDirection.x != -1)
                            {
                                directions.Add(new Vector3(-1, 0, 0));
                            }
                        }
                        else if ((angle < 35 && angle >= 0) || (angle < 0 && angle >= -35))
                        {
                            if (currentDirection.x != 1)
                            {
                                directions.Add(new Vector3(1, 0, 0));
                            }
                        }
                    }
                }
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                // On release the leg from the last leg start to the release point is classified
                // with the same rules, without shifting the start. If Moved already queued a turn,
                // the full queue stops the method at its first check, so the same swipe is not
                // added twice.
                if (Vector2.Distance(touchStartpoint, touch.position) > TOUCH_DEAD_ZONE)
                {
                    touchEndPoint = touch.position;

                    Vector2 direction = GetDirectionBetween(touchEndPoint, touchStartpoint);

                    float angle = Mathf.Atan2(direction.y, direction.x);
                    angle *= Mathf.Rad2Deg;

                    if (currentlyIn == AreaType.dangerZone)
                    {
                        if (angle > 55 && angle < 125 && currentDirection.y == 0)
                        {
                            directions.Add(new Vector3(0, 1, 0));
                        }
                        else if (angle < -55 && angle > -125 && currentDirection.y == 0)
                        {
                            directions.Add(new Vector3(0, -1, 0));
                        }
                        else if ((angle > 145 && angle <= 180) || (angle < -145 && angle >= -180))
                        {
                            if (currentDirection.x == 0)
                            {
                                directions.Add(new Vector3(-1, 0, 0));
                            }
                        }
                        else if ((angle < 35 && angle >= 0) || (angle < 0 && angle >= -35))
                        {
                            if (currentDirection.x == 0)
                            {
                                directions.Add(new Vector3(1, 0, 0));
                            }
                        }
                    }
                    else
                    {
                        if (angle > 55 && angle < 125 && currentDirection.y != 1)                               // Check if swipe was in up down or left right direction. Different area depending on safezone or dangerzone
                        {
                            directions.Add(new Vector3(0, 1, 0));
                        }
                        else if (angle < -55 && angle > -125 && currentDirection.y != -1)
                        {
                            directions.Add(new Vector3(0, -1, 0));
                        }
                        else if ((angle > 145 && angle <= 180) || (angle < -145 && angle >= -180))
                        {
                            if (currentDirection.x != -1)
                            {
                                directions.Add(new Vector3(-1, 0, 0));
                            }
                        }
                        else if ((angle < 35 && angle >= 0) || (angle < 0 && angle >= -35))
                        {
                            if (currentDirection.x != 1)
                            {
                                directions.Add(new Vector3(1, 0, 0));
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tutorial variant of CatchTouchInput that handles only the Moved phase. Each stage accepts a
    /// single direction: right for None, up for SwipeUp, left for SwipeLeft. An accepted swipe also
    /// sets timeScale to 1, resuming the game that Start or OnTriggerEnter2D paused.
    /// </summary>
    void CatchTouchInputInstructions()       // Check for touches input. If so updates the current direction
    {
        if (directions.Count < MAX_DIRECTIONS && Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];

            if (touch.phase == TouchPhase.Began)
            {
                touchStartpoint = touch.position;
                touchEndPoint = touchStartpoint;
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                // The leg shift happens before the stage switch, so it runs even in stages that
                // accept no swipe.
                if (Vector2.Distance(touchStartpoint, touch.position) > TOUCH_DEAD_ZONE)
                {
                    touchStartpoint = touchEndPoint;
                    touchEndPoint = touch.position;

                switch (tutorialStage)
                {
                    case TutorialStage.None:
                        Vector2 direction = GetDirectionBetween(touchEndPoint, touchStartpoint);

                        float angle = Mathf.Atan2(direction.y, direction.x);
                        angle *= Mathf.Rad2Deg;

                        if (currentlyIn == AreaType.dangerZone)
                        {
                            // In this stage both zones use the same rule: the player must not
                            // already be moving horizontally.
                            if ((angle < 35 && angle >= 0) || (angle < 0 && angle >= -35))
                            {
                                if (currentDirection.x == 0)
                                {
                                    directions.Add(new Vector3(1, 0, 0));
                                    Time.timeScale = 1;
                                }
                            }
                        }
                        else if (currentlyIn == AreaType.safeZone)
                        {
                            if ((angle < 35 && angle >= 0) || (angle < 0 && angle >= -35))
                            {
                                if (currentDirection.x == 0)
                                {
                                    directions.Add(new Vector3(1, 0, 0));
                                    Time.timeScale = 1;
                                }
                            }
                        }
                        break;
                    case TutorialStage.SwipeUp:
                        Vector2 direction1 = GetDirectionBetween(touchEndPoint, touchStartpoint);

                        float angle1 = Mathf.Atan2(direction1.y, direction1.x);
                        angle1 *= Mathf.Rad2Deg;

                        if (currentlyIn == AreaType.dangerZone)
                        {
                            if (angle1 > 55 && angle1 < 125 && currentDirection.y == 0)
                            {
                                directions.Add(new Vector3(0, 1, 0));
                                Time.timeScale = 1;
                            }
                        }
                        else if (currentlyIn == AreaType.safeZone)
                        {
                            if (angle1 > 55 && angle1 < 125 && currentDirection.y != 1)
                            {
                                directions.Add(new Vector3(0, 1, 0));
                                Time.timeScale = 1;
                            }
                        }
                        break;
                    case TutorialStage.SwipeLeft:
                        Vector2 direction2 = GetDirectionBetween(touchEndPoint, touchStartpoint);

                        float angle2 = Mathf.Atan2(direction2.y, direction2.x);
                        angle2 *= Mathf.Rad2Deg;

                        if (currentlyIn == AreaType.dangerZone)
                        {
                            if ((angle2 > 145 && angle2 <= 180) || (angle2 < -145 && angle2 >= -180))
                            {
                                if (currentDirection.x == 0)
                                {
                                    directions.Add(new Vector3(-1, 0, 0));
                                    Time.timeScale = 1;
                                }
                            }
                        }
                        else if (currentlyIn == AreaType.safeZone)
                        {
                            if (((angle2 > 145 && angle2 <= 180) || (angle2 < -145 && angle2 >= -180)) && currentDirection.x != -1)
                            {
                                directions.Add(new Vector3(-1, 0, 0));
                                Time.timeScale = 1;
                            }
                        }
                        break;
                    case TutorialStage.PopUps:
                   
                        break;
                    case TutorialStage.CompleteGame:
                        // Leaves tutorial mode, so from the next Update touches go through
                        // CatchTouchInput.
                        _isInstructionLevel = false;
                        Time.timeScale = 1;
                        break;
                    default:
                        break;
                }
                }
            }
        }
    }

    /// <summary>
    /// A solid collision with an enemy turns the sprite black.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.transform.tag == "Enemy")
        {
            _spriteRenderer.color = Color.black;
        }
    }

    /// <summary>
    /// Flags every tile entered as holding the player; the tile's state then decides the zone.
    /// Coming back onto a filled tile from danger stops the player and asks the tile manager to
    /// fill the enclosed line.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        switch (gameState)
        {
            case Game.GameState.before:
                {
                    if (other.tag == "Tile")
                    {
                        TileBehaviour tile = other.transform.GetComponent<TileBehaviour>();

                        tile.containsPlayer = true;

                        switch (tile.currentState)
                        {
                            // Before play starts, crossed and infected tiles only switch to danger
                            // without harming the player.
                            case TileBehaviour.FilledState.empty:
                            case TileBehaviour.FilledState.crossed:
                                currentlyIn = AreaType.dangerZone;
                                break;
                            case TileBehaviour.FilledState.filled:
                                if (currentlyIn == AreaType.dangerZone)
                                {
                                    // The fill happens only on the danger-to-safe transition, not
                                    // when moving between filled tiles.
                                    currentDirection = new Vector3(0, 0, 0);
                                    tileManager.FillLine();
                                }
                                currentlyIn = AreaType.safeZone;
                                break;
                            case TileBehaviour.FilledState.infected:
                                currentlyIn = AreaType.dangerZone;
                                break;
                            default:
                                break;
                        }
                    }
                }

                break;

            case Game.GameState.during:
                {
                    if (other.tag == "Tile")
                    {
                        TileBehaviour tile = other.transform.GetComponent<TileBehaviour>();

                        tile.containsPlayer = true;

                        switch (tile.currentState)
                        {
                            case TileBehaviour.FilledState.empty:
                                currentlyIn = AreaType.dangerZone;
                                break;
                            case TileBehaviour.FilledState.crossed:
                                // During play, entering a crossed tile kills the player, as does
                                // an infected tile below.
                                gameController.KillPlayer();
                                break;
                            case TileBehaviour.FilledState.filled:
                                // Named tutorial tiles update the hint, advance tutorialStage and
                                // pause time until the matching swipe. Each is renamed to w so its
                                // branch cannot fire again.
                                if (other.gameObject.name == "FirstTile")
                                {
                                    // Turns the swipe hint 90 degrees for the up instruction; the
                                    // next tile resets it and switches the animator to the left
                                    // swipe.
                                    _instructionsSwipeTrans.localEulerAngles = new Vector3(0f, 0f, 90f);
                                    instructText.text = PlayerPrefs.GetString("SecondInstruction");
                                    tutorialStage = TutorialStage.SwipeUp;
                                    other.name = "w";
                                    Time.timeScale = 0;
                                }
                                else if (other.gameObject.name == "SecondTile")
                                {
                                    _instructionsSwipeTrans.localEulerAngles = new Vector3(0f, 0f, 0f);
                                    _instructionSwipesAnim.SetBool("SwipeLeft", true);
                                    instructText.text = PlayerPrefs.GetString("ThirdInstruction");
                                    tutorialStage = TutorialStage.SwipeLeft;
                                    other.name = "w";
                                    Time.timeScale = 0;
                                }
                                else if (other.gameObject.name == "ThirdTile")
                                {
                                    instructText.text = PlayerPrefs.GetString("FourthInstruction");
                                    tutorialStage = TutorialStage.PopUps;
                                    other.name = "w";
                                    Time.timeScale = 0;
                                    TurnEnemyAndPowerPopUp();
                                }

                                // Same closing rule as before play, but done through FillTiles.
                                if (currentlyIn == AreaType.dangerZone)
                                {
                                    currentDirection = new Vector3(0, 0, 0);
                                    tileManager.FillTiles();
                                }
                                currentlyIn = AreaType.safeZone;
                                    
                                break;
                            case TileBehaviour.FilledState.infected:
                                gameController.KillPlayer();                
                                break;
                        }
                    }
                }
                break;

            case Game.GameState.after:
                {

                }
                break;
        }
    }

    /// <summary>
    /// During play, staying on an infected tile kills the player on each physics step. This catches
    /// tiles that become infected after their enter event has already fired.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        switch (gameState)
        {
            case Game.GameState.before:
                {

                }
                break;

            case Game.GameState.during:
                {
                    if (other.tag == "Tile")
                    {
                        TileBehaviour tile = other.transform.GetComponent<TileBehaviour>();

                        switch (tile.currentState)
                        {
                            case TileBehaviour.FilledState.empty:
                                break;
                            case TileBehaviour.FilledState.crossed:
                                break;
                            case TileBehaviour.FilledState.filled:
                                break;
                            case TileBehaviour.FilledState.infected:
                                gameController.KillPlayer();
                                break;
                        }
                    }
                }
                break;

            case Game.GameState.after:
                {

                }
                break;
        }
    }

    /// <summary>
    /// Clears the tile's player flag on leaving, except after the game ends, when the flag keeps
    /// its last value.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        switch (gameState)
        {
            case Game.GameState.before:
            case Game.GameState.during:
                {
                    if (other.tag == "Tile")
                    {
                        TileBehaviour tile = other.transform.GetComponent<TileBehaviour>();
                        tile.containsPlayer = false;
                    }
                }
                break;
            case Game.GameState.after:
                {

                }
                break;
        }
    }

    /// <summary>
    /// Unit vector from startPoint to endPoint with z = 0. Vector3 arguments are narrowed to
    /// Vector2, dropping z, and equal points give the zero vector because Unity's Normalize returns
    /// zero for very short vectors.
    /// </summary>
    Vector3 GetDirectionBetween(Vector2 endPoint, Vector2 startPoint)
    {
        Vector3 direction = (endPoint - startPoint);
        direction.Normalize();

        return direction;
    }

    public void Die()
    {
    }

    /// <summary>
    /// Puts the player back at the origin and grid index (0,0) with a fresh queue, then replays the
    /// spawn effect in the inverted level colour. A win adds a life; a loss removes one and starts
    /// the blinking invincibility.
    /// </summary>
    public void ReSpawn(bool won)
    {
        thisTransform.position = new Vector3(0,0,0);
        directions = new List<Vector3>(MAX_DIRECTIONS) { new Vector3(0, 0, 0) };
        targetTileIndex = new Vector3(0, 0, 0);
        currentDirection = new Vector3(0, 0, 0);
        Color color = gameController.colors[gameController.currentLevel -1];
        spawnEffect.startColor = new Color(1f - color.r, 1f - color.g, 1f - color.b, 1f);
        spawnEffect.Play();
        if (won)
            lives++;
        else
        {
            lives--;
            StartCoroutine(InvinciblePhase());
        }
    }

    /// <summary>
    /// For two seconds of scaled time the named collider is solid and the sprite blinks every 0.1
    /// seconds, about 20 toggles. Afterwards the sprite is forced visible, so an odd toggle count
    /// cannot leave it hidden, and the collider becomes a trigger again.
    /// </summary>
    IEnumerator InvinciblePhase()
    {
        _playerCollider.isTrigger = false;
        InvokeRepeating("Invincibility", 0.1f, 0.1f);
        yield return new WaitForSeconds(2.0f);
        CancelInvoke("Invincibility");
        _spriteRenderer.enabled = true;
        _playerCollider.isTrigger = true;
    }

    void Invincibility()
    {
        if (_spriteRenderer.enabled == true)
        {
            _spriteRenderer.enabled = false;
        }
        else
        {
            _spriteRenderer.enabled = true;
        }
    }

    void TurnEnemyAndPowerPopUp()
    {
        // Shows the popup and lets it receive clicks and raycasts.
        enemyAndPowerUpsPopup.alpha = 1;
        enemyAndPowerUpsPopup.blocksRaycasts = true;
        enemyAndPowerUpsPopup.interactable = true;
    }
}
