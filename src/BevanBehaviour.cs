/*
 * Drives an enemy that moves from tile to tile across the grid. Until it first meets a non-empty
 * tile it goes straight; after that it follows walls with the wall on its left. Start snaps it to
 * a tile centre, picks one of four headings and sets the first target tile. While the game is
 * before or during play, each Update calls Move, which either steps toward the target's edge point
 * or, once close enough, lets CheckIfAtTarget call CheckForChangeOfDirection to turn or reverse
 * and advance the target. Trigger callbacks flag touched tiles and decide whether the enemy is
 * eaten or kills the player.
 */
using UnityEngine;

public class BevanBehaviour : MonoBehaviour {
    private const float TILE_SIZE = 0.64f;
    private TileManager tileManager;
    private EnemyManager enemyManager;
    private Game gameController;
    private Transform thisTransform;
    /// <summary>
    /// Grid index of the tile being headed for, not a world position; it is always one step of
    /// currentDirection ahead of the tile the enemy set out from.
    /// </summary>
    private Vector3 targetTileIndex;
    /// <summary>
    /// Unit step along a single grid axis. It is also used as the index delta when advancing
    /// targetTileIndex.
    /// </summary>
    private Vector3 currentDirection;
    /// <summary>
    /// Half-tile offset (0.32, half of TILE_SIZE) added to the target tile's centre, so the enemy
    /// aims at a tile edge rather than its centre. After corner turns it can hold components on
    /// both axes.
    /// </summary>
    private Vector2 offsetToEdge;
    public float speed;
    /// <summary>
    /// Stays false until a non-empty tile is first found ahead; it switches
    /// CheckForChangeOfDirection from straight travel to wall following. It is cleared again on
    /// respawn.
    /// </summary>
    private bool gottenToWall;
    /// <summary>
    /// Copy of the game state taken in Update, so the trigger callbacks act on the state seen at
    /// the last frame.
    /// </summary>
    private Game.GameState gameState;

    // Use this for initialization
    private void Start() {
        thisTransform = transform;
        // The tile and game references come through the parent EnemyManager, so this object must
        // sit under one.
        enemyManager = GetComponentInParent<EnemyManager>();
        tileManager = enemyManager.tileManager;
        gameController = enemyManager.gameController;

        gottenToWall = false;

        // Rounds the spawn position to its tile and snaps onto that tile's centre, so later index
        // arithmetic starts from a whole tile.
        Vector3 tileIndex = tileManager.GetTileIndexAtPosition(thisTransform.position);
        thisTransform.position = tileManager.GetTilePositionAt(tileIndex);

        // Integer Random.Range excludes the upper bound, so selection is 0 to 3 and the default
        // branch is never taken. The order (0 up, 1 down, 2 left, 3 right) matches the direction
        // codes used throughout this class.
        int selection = Random.Range(0, 4);
        switch (selection) {
            case 0:
                offsetToEdge = new Vector2(0f, 0.32f);
                currentDirection = new Vector3(0f, 1f, 0f);
                break;

            case 1:
                offsetToEdge = new Vector2(0f, -0.32f);
                currentDirection = new Vector3(0f, -1f, 0f);
                break;

            case 2:
                offsetToEdge = new Vector2(-0.32f, 0f);
                currentDirection = new Vector3(-1f, 0f, 0f);
                break;

            case 3:
                offsetToEdge = new Vector2(0.32f, 0f);
                currentDirection = new Vector3(1f, 0f, 0f);
                break;

            default:
                break;
        }

        // Example: at index (5, 3) with selection 3 the target becomes (6, 3), and the aim point
        // is that tile's centre plus 0.32 on x.
        targetTileIndex = tileIndex + currentDirection;
    }

    // Update is called once per frame
    private void Update() {
        // Refreshed every frame; in the after state nothing moves.
        gameState = gameController.currentState;
        switch (gameState) {
            case Game.GameState.before:
            case Game.GameState.during:

                Move();
                break;

            case Game.GameState.after:

                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Returns true once the enemy is within one frame's travel (speed * deltaTime) of the target
    /// tile centre plus offsetToEdge, after CheckForChangeOfDirection has picked the next target.
    /// The four branches differ only in the code they pass: 0 up, 1 down, 2 left, 3 right. With
    /// speed 2 at 60 frames per second the tolerance is about 0.033 units. A zero heading matches
    /// no branch, so the method returns false.
    /// </summary>
    private bool CheckIfAtTarget() {
        if (currentDirection.y > 0) {
            Vector2 position = tileManager.GetTilePositionAt(targetTileIndex);
            if (Vector2.Distance(thisTransform.position, position + offsetToEdge) <= speed * Time.deltaTime) {
                CheckForChangeOfDirection(0);
                return true;
            }
        } else if (currentDirection.y < 0) {
            Vector2 position = tileManager.GetTilePositionAt(targetTileIndex);
            if (Vector2.Distance(thisTransform.position, position + offsetToEdge) <= speed * Time.deltaTime) {
                CheckForChangeOfDirection(1);
                return true;
            }
        } else if (currentDirection.x < 0) {
            Vector2 position = tileManager.GetTilePositionAt(targetTileIndex);
            if (Vector2.Distance(thisTransform.position, position + offsetToEdge) <= speed * Time.deltaTime) {
                CheckForChangeOfDirection(2);
                return true;
            }
        } else if (currentDirection.x > 0) {
            Vector2 position = tileManager.GetTilePositionAt(targetTileIndex);
            if (Vector2.Distance(thisTransform.position, position + offsetToEdge) <= speed * Time.deltaTime) {
                CheckForChangeOfDirection(3);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Called on arrival with the code of the heading just finished. Before any wall is met it
    /// keeps going straight. If the tile past the target is not empty, it turns clockwise (up to
    /// right, down to left, left to up, right to down), which puts the wall on its left. From then
    /// on it follows the wall using the tiles around the target. In every case it rotates the
    /// sprite and moves the target one tile along the heading, which may have changed.
    /// </summary>
    private void CheckForChangeOfDirection(int direction) {
        if (!gottenToWall) {
            // Looks one tile beyond the target along the heading. The float indices are truncated
            // to int.
            if (tileManager.GetTileAt((int)(targetTileIndex.x + currentDirection.x), (int)(targetTileIndex.y + currentDirection.y)).currentState
                    != TileBehaviour.FilledState.empty) {
                gottenToWall = true;
                // offsetToEdge is left as it was for this first turn.
                if (currentDirection.y > 0 || currentDirection.y < 0) {
                    if (direction == 0) {
                        currentDirection = new Vector3(1f, 0f, 0f);
                    } else {
                        currentDirection = new Vector3(-1f, 0f, 0f);
                    }
                } else { //x
                    if (direction == 2) {
                        currentDirection = new Vector3(0f, 1f, 0f);
                    } else {
                        currentDirection = new Vector3(0f, -1f, 0f);
                    }
                }
            }
        } else {
            //tile that will be on
            TileBehaviour tileBehaviour = tileManager.GetTileAt((int)targetTileIndex.x, (int)targetTileIndex.y);

            //tile at opposite since direction wasnt reversed
            TileBehaviour oppositeBehaviour = tileManager.GetTileAt((int)(targetTileIndex.x - currentDirection.x), (int)(targetTileIndex.y - currentDirection.y));

            //tile directly infront of tile that will be on
            TileBehaviour inFrontBehaviour = tileManager.GetTileAt((int)(targetTileIndex.x + currentDirection.x), (int)(targetTileIndex.y + currentDirection.y));

            //left and right of the tile that will be on
            TileBehaviour leftBehaviour = GetTileToLeft(tileBehaviour, direction);
            // Left and right are relative to the heading being finished. For heading right (code
            // 3), left is y + 1 and right is y - 1.
            TileBehaviour rightBehaviour = GetTileToRight(tileBehaviour, direction);

            //left and right of the opposite
            TileBehaviour leftOppositeBehaviour = GetTileToLeft(oppositeBehaviour, direction);
            // The opposite tile is the one being left, one step back from the target, so its sides
            // are the rear corners.
            TileBehaviour rightOppositeBehaviour = GetTileToRight(oppositeBehaviour, direction);

            // A null from GetTileAt counts the same as a blocked tile, so the grid border acts as
            // a wall. The cases are tried in order: dead end, then wall ahead with wall on the
            // left (inside corner), then open tile on the left (outside corner). Otherwise the
            // heading is kept.
            if ((inFrontBehaviour == null || inFrontBehaviour.currentState != TileBehaviour.FilledState.empty) &&
                (leftBehaviour == null || leftBehaviour.currentState != TileBehaviour.FilledState.empty) &&
                (rightBehaviour == null || rightBehaviour.currentState != TileBehaviour.FilledState.empty)) {
                //turn around when the tile that will be on and the corners behind are blocked as well
                if (tileBehaviour.currentState != TileBehaviour.FilledState.empty &&
                    (leftOppositeBehaviour == null || leftOppositeBehaviour.currentState != TileBehaviour.FilledState.empty) &&
                    (rightOppositeBehaviour == null ||
                    rightOppositeBehaviour.currentState != TileBehaviour.FilledState.empty)) {
                    //flip the movement and offset
                    currentDirection = -currentDirection;
                    // Dead end: the front, both sides, the target itself and both rear corners are
                    // blocked, so the heading and the edge offset are both reversed. If this inner
                    // test fails the heading is kept, and the corner cases below are not tried.
                    offsetToEdge = -offsetToEdge;
                }
            } else if ((inFrontBehaviour == null || inFrontBehaviour.currentState != TileBehaviour.FilledState.empty) &&
            (leftBehaviour == null || leftBehaviour.currentState != TileBehaviour.FilledState.empty)) { //if the tile infront and the left are around the corner of shape
                                                                                                        //change direction by 90 degress to the left
                CheckForCornersWhenOnInside(direction);
            } else if (GetTileToLeft(tileBehaviour, direction) != null && GetTileToLeft(tileBehaviour, direction).currentState == TileBehaviour.FilledState.empty) {
                // Outside corner: the tile left of the target is open, so
                // CheckForCornersWhenOnOutside may turn toward it. This is reached only when the
                // front or the left side is open.
                CheckForCornersWhenOnOutside(direction);
            }
        }

        //rotate
        float angle = Mathf.Atan2(currentDirection.y, currentDirection.x) * Mathf.Rad2Deg;
        // The sprite faces the chosen heading at once; Move then re-aims it along the actual
        // travel vector.
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

        // Advancing here keeps the target one tile along the heading chosen above. Example:
        // heading up from target (4, 7) gives (4, 8).
        targetTileIndex = targetTileIndex + currentDirection;
    }

    /// <summary>
    /// Inside corner: the wall is ahead and on the left, so the heading turns clockwise according
    /// to the old code (0 to right, 1 to left, 2 to up, 3 to down). First, the offset component
    /// along the old heading is set half a tile forward and the other component is kept, so the aim
    /// point stays on the side facing the wall that was ahead. Example: heading up with offset (0,
    /// 0.32) keeps that offset and turns right.
    /// </summary>
    private void CheckForCornersWhenOnInside(int direction) {
        if (currentDirection.y > 0) {
            offsetToEdge.y = 0.32f;
        } else if (currentDirection.y < 0) {
            offsetToEdge.y = -0.32f;
        } else if (currentDirection.x < 0) {
            offsetToEdge.x = -0.32f;
        } else if (currentDirection.x > 0) {
            offsetToEdge.x = 0.32f;
        }

        switch (direction) {
            case 0:
                currentDirection = new Vector3(1f, 0f, 0f);
                break;

            case 1:
                currentDirection = new Vector3(-1f, 0f, 0f);
                break;

            case 2:
                currentDirection = new Vector3(0f, 1f, 0f);
                break;

            case 3:
                currentDirection = new Vector3(0f, -1f, 0f);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Outside corner: looks at the tile on the heading's left beside the target and turns
    /// counterclockwise toward it only if it is empty (0 to left, 1 to right, 2 to down, 3 to up).
    /// On a turn, the offset component along the new heading is set to point backward. The aim
    /// point then lies on the edge between the current target and the next tile. Example: turning
    /// left sets offset x to 0.32.
    /// </summary>
    private void CheckForCornersWhenOnOutside(int direction) {
        bool hasChanged = false;
        switch (direction) {
            case 0:
                if (tileManager.GetTileAt((int)targetTileIndex.x - 1, (int)targetTileIndex.y).currentState
                        == TileBehaviour.FilledState.empty) {
                    currentDirection = new Vector3(-1f, 0f, 0f);
                    hasChanged = true;
                }
                break;

            case 1:
                if (tileManager.GetTileAt((int)targetTileIndex.x + 1, (int)targetTileIndex.y).currentState
                        == TileBehaviour.FilledState.empty) {
                    currentDirection = new Vector3(1f, 0f, 0f);
                    hasChanged = true;
                }
                break;

            case 2:
                if (tileManager.GetTileAt((int)targetTileIndex.x, (int)targetTileIndex.y - 1).currentState
                        == TileBehaviour.FilledState.empty) {
                    currentDirection = new Vector3(0f, -1f, 0f);
                    hasChanged = true;
                }
                break;

            case 3:
                if (tileManager.GetTileAt((int)targetTileIndex.x, (int)targetTileIndex.y + 1).currentState
                        == TileBehaviour.FilledState.empty) {
                    currentDirection = new Vector3(0f, 1f, 0f);
                    hasChanged = true;
                }

                break;

            default:
                break;
        }

        // If no turn happened, both the heading and offsetToEdge stay unchanged.
        if (hasChanged) {
            if (currentDirection.y > 0) {
                offsetToEdge.y = -0.32f;
            } else if (currentDirection.y < 0) {
                offsetToEdge.y = 0.32f;
            } else if (currentDirection.x < 0) {
                offsetToEdge.x = 0.32f;
            } else if (currentDirection.x > 0) {
                offsetToEdge.x = -0.32f;
            }
        }
    }

    /// <summary>
    /// On the frame the target is reached it does not move, because CheckIfAtTarget has just chosen
    /// a new target. Otherwise it steps speed * deltaTime toward the target's edge point.
    /// </summary>
    private void Move() {
        if (CheckIfAtTarget()) {
            return;
        }

        // The direction is recomputed from the current position every frame, so after a turn the
        // enemy cuts straight toward the new aim point. The sprite rotation below follows that
        // vector, not the grid heading.
        Vector3 directionOfMovement = GetDirectionBetween(tileManager.GetTilePositionAt(targetTileIndex) + offsetToEdge, thisTransform.position);

        thisTransform.position += directionOfMovement * speed * Time.deltaTime;
        //rotate
        float angle = Mathf.Atan2(directionOfMovement.y, directionOfMovement.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }

    /// <summary>
    /// Unit vector from startPoint to endPoint, with z 0 since it is built from 2D points. If the
    /// points coincide, Normalize leaves a zero vector and the enemy does not move that frame.
    /// </summary>
    private Vector3 GetDirectionBetween(Vector2 endPoint, Vector2 startPoint) {
        Vector3 direction = endPoint - startPoint;
        direction.Normalize();

        return direction;
    }

    /// <summary>
    /// Uses the state cached by the last Update. Before and during play it marks any touched tile
    /// in one of the four listed states as holding an enemy. During play, touching the player
    /// either respawns this enemy (when Hunger is set) or kills the player.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other) {
        switch (gameState) {
            case Game.GameState.before:
                if (other.tag == "Tile") {
                    TileBehaviour tileBehaviour = other.transform.GetComponent<TileBehaviour>();

                    switch (tileBehaviour.currentState) {
                        case TileBehaviour.FilledState.empty:
                        case TileBehaviour.FilledState.crossed:
                        case TileBehaviour.FilledState.filled:
                        case TileBehaviour.FilledState.infected:
                            tileBehaviour.containsEnemy = true;
                            break;

                        default:
                            break;
                    }
                }
                break;

            case Game.GameState.during:

                if (other.tag == "Tile") {
                    TileBehaviour tileBehaviour = other.transform.GetComponent<TileBehaviour>();

                    switch (tileBehaviour.currentState) {
                        case TileBehaviour.FilledState.empty:
                        case TileBehaviour.FilledState.crossed:
                        case TileBehaviour.FilledState.filled:
                        case TileBehaviour.FilledState.infected:
                            tileBehaviour.containsEnemy = true;
                            break;

                        default:
                            break;
                    }
                } else if (other.tag == "PlayerCollider") {
                    // The respawn repeats Start's random heading choice but keeps the spawned
                    // position as returned, without snapping to a tile centre. Resetting
                    // gottenToWall makes it go straight again until it meets a wall.
                    if (gameController.Hunger) {
                        //eaten by the player - respawn elsewhere
                        gameController.AudioManager.PlayEnemyEatenSound();

                        gottenToWall = false;

                        thisTransform.position = tileManager.SpawnInsideEnemy();
                        Vector3 tileIndex = tileManager.GetTileIndexAtPosition(thisTransform.position);

                        int selection = Random.Range(0, 4);
                        switch (selection) {
                            case 0:
                                offsetToEdge = new Vector2(0f, 0.32f);
                                currentDirection = new Vector3(0f, 1f, 0f);
                                break;

                            case 1:
                                offsetToEdge = new Vector2(0f, -0.32f);
                                currentDirection = new Vector3(0f, -1f, 0f);
                                break;

                            case 2:
                                offsetToEdge = new Vector2(-0.32f, 0f);
                                currentDirection = new Vector3(-1f, 0f, 0f);
                                break;

                            case 3:
                                offsetToEdge = new Vector2(0.32f, 0f);
                                currentDirection = new Vector3(1f, 0f, 0f);
                                break;

                            default:
                                break;
                        }

                        targetTileIndex = tileIndex + currentDirection;
                    } else {
                        gameController.KillPlayer();
                    }
                }

                break;

            case Game.GameState.after:

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Clears the flag set on entry for any tile left, in every game state.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other) {
        if (other.tag == "Tile") {
            TileBehaviour tileBehaviour = other.transform.GetComponent<TileBehaviour>();
            tileBehaviour.containsEnemy = false;
        }
    }

    /// <summary>
    /// Returns the neighbour on the heading's right: code 0 (up) gives x + 1, 1 (down) x - 1, 2
    /// (left) y + 1, 3 (right) y - 1. Any other code gives null. The tile's index is worked back
    /// from its world position.
    /// </summary>
    private TileBehaviour GetTileToRight(TileBehaviour tileToCheckBeside, int direction) {
        Vector2 cord = tileManager.GetTileIndexAtPosition(tileToCheckBeside.transform.position);
        switch (direction) {
            case 0:
                return tileManager.GetTileAt((int)cord.x + 1, (int)cord.y);

            case 1:
                return tileManager.GetTileAt((int)cord.x - 1, (int)cord.y);

            case 2:
                return tileManager.GetTileAt((int)cord.x, (int)cord.y + 1);

            case 3:
                return tileManager.GetTileAt((int)cord.x, (int)cord.y - 1);

            default:
                return null;
        }
    }

    /// <summary>
    /// Mirror of GetTileToRight: code 0 gives x - 1, 1 gives x + 1, 2 gives y - 1, 3 gives y + 1,
    /// and any other code gives null.
    /// </summary>
    private TileBehaviour GetTileToLeft(TileBehaviour tileToCheckBeside, int direction) {
        Vector2 cord = tileManager.GetTileIndexAtPosition(tileToCheckBeside.transform.position);
        switch (direction) {
            case 0:
                return tileManager.GetTileAt((int)cord.x - 1, (int)cord.y);

            case 1:
                return tileManager.GetTileAt((int)cord.x + 1, (int)cord.y);

            case 2:
                return tileManager.GetTileAt((int)cord.x, (int)cord.y - 1);

            case 3:
                return tileManager.GetTileAt((int)cord.x, (int)cord.y + 1);

            default:
                return null;
        }
    }
}
