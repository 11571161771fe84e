/*
 * Drives an enemy that stays hidden until the board is at least 30 percent complete. It then
 * appears on a tile found by the tile manager and travels in a straight line at a random unit
 * heading. Each frame, Update either keeps searching for a spawn or moves it and clamps it to the
 * board, reflecting its heading at the edges. Trigger callbacks bounce it off empty, crossed and
 * infected tiles and let it pass over filled ones while flagging them. Contact with the player
 * counts only while the player is in the safe zone.
 */
using UnityEngine;

public class CarenBehaviour : MonoBehaviour {
    private TileManager tileManager;
    private EnemyManager enemyManager;
    private Game gameController;
    private Transform thisTransform;
    public float speed;
    /// <summary>
    /// Unit-length heading picked in Start. Reflections only flip the sign of its components, so it
    /// stays unit length.
    /// </summary>
    private Vector3 direction;
    /// <summary>
    /// These two flags are cleared at the start of each Move, so each axis is reflected at most
    /// once per frame even when several tiles are touched together.
    /// </summary>
    private bool hitSides;
    private bool hitTopBottom;
    private Game.GameState gameState;

    /// <summary>
    /// Public, so the starting state can be set from outside. While waiting, the enemy neither
    /// moves nor reacts to tiles.
    /// </summary>
    public CarenState currentState;

    // Use this for initialization
    private void Start() {
        thisTransform = transform;
        direction = Random.insideUnitCircle.normalized;
        enemyManager = GetComponentInParent<EnemyManager>();
        tileManager = enemyManager.tileManager;
        gameController = enemyManager.gameController;

        //rotate
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 90;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }

    // Update is called once per frame
    private void Update() {
        gameState = gameController.currentState;
        switch (gameState) {
            case Game.GameState.before:
            case Game.GameState.during:
                // While waiting, the enemy only polls for a spawn each frame.
                switch (currentState) {
                    case CarenState.waiting:
                        //hidden
                        SearchForSpawn();
                        break;
                    case CarenState.spawned:
                        //spawned
                        Move();
                        // Bounds are checked after moving, so an enemy that overshoots is pulled
                        // back in the same frame.
                        KeepInBounds();
                        break;
                }
                break;

            case Game.GameState.after:

                break;

            default:
                break;
        }
    }

    private void Move() {
        hitSides = false;
        hitTopBottom = false;

        thisTransform.position += direction * speed * Time.deltaTime;
    }

    /// <summary>
    /// Uses the state cached by the last Update, and only a spawned enemy reacts. Filled tiles are
    /// marked as holding it, and the other listed tile states make it bounce. After each tile
    /// contact the sprite is turned to the heading, which may have changed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other) {
        switch (gameState) {
            case Game.GameState.before:
                switch (currentState) {
                    case CarenState.waiting:
                        //hidden
                        break;
                    case CarenState.spawned:
                        //spawned
                        if (other.tag == "Tile") {
                            TileBehaviour tileBehaviour = other.transform.GetComponent<TileBehaviour>();

                            switch (tileBehaviour.currentState) {
                                case TileBehaviour.FilledState.empty:
                                    BounceOff(tileBehaviour);
                                    break;

                                case TileBehaviour.FilledState.crossed:
                                    BounceOff(tileBehaviour);
                                    break;

                                case TileBehaviour.FilledState.filled:
                                    tileBehaviour.containsEnemy = true;
                                    break;

                                case TileBehaviour.FilledState.infected:
                                    BounceOff(tileBehaviour);
                                    break;

                                default:
                                    break;
                            }
                            //rotate
                            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 90;
                            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
                        }
                        break;
                }
                break;

            case Game.GameState.during:
                switch (currentState) {
                    case CarenState.waiting:
                        //hidden
                        break;
                    case CarenState.spawned:
                        //spawned
                        if (other.tag == "Tile") {
                            TileBehaviour tileBehaviour = other.transform.GetComponent<TileBehaviour>();

                            switch (tileBehaviour.currentState) {
                                case TileBehaviour.FilledState.empty:
                                    BounceOff(tileBehaviour);
                                    break;

                                case TileBehaviour.FilledState.crossed:
                                    BounceOff(tileBehaviour);
                                    break;

                                case TileBehaviour.FilledState.filled:

                                    tileBehaviour.containsEnemy = true;
                                    break;

                                case TileBehaviour.FilledState.infected:
                                    BounceOff(tileBehaviour);
                                    break;

                                default:
                                    break;
                            }
                            //rotate
                            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 90;
                            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
                        } else if (other.tag == "PlayerCollider") {
                            // The player is met only in the safe zone. An eaten enemy is moved to
                            // a spot from SpawnOutsideEnemy and stays spawned with its old
                            // heading.
                            if (other.GetComponentInParent<PlayerBehaviour>().currentlyIn == PlayerBehaviour.AreaType.safeZone) {
                                if (gameController.Hunger) {
                                    //eaten by the player - respawn elsewhere
                                    gameController.AudioManager.PlayEnemyEatenSound();

                                    thisTransform.position = tileManager.SpawnOutsideEnemy();
                                } else {
                                    gameController.KillPlayer();
                                }
                            }
                        }
                        break;
                }
                break;

            case Game.GameState.after:

                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Casts a ray from the enemy toward the touched tile's centre, up to 10 units and 5 hits, and
    /// bounces on the first hit whose name contains "Tile" and which is not filled. The ray's
    /// dominant axis decides which heading component flips. The enemy is then placed 0.61 (half a
    /// tile plus 0.29) from the tile centre on its own side. Example: a tile centred at x 3.2
    /// approached from the left puts it at x 2.59. If no hit qualifies, nothing changes.
    /// </summary>
    private void BounceOff(TileBehaviour tile) {
        Vector3 newPos = thisTransform.position;
        Vector2 tilePosition = tile.transform.position;
        Vector2 currentPosition = thisTransform.position;
        Vector2 directionTo = tilePosition - currentPosition;
        directionTo.Normalize();

        RaycastHit2D[] hits = new RaycastHit2D[5];
        Physics2D.RaycastNonAlloc(thisTransform.position, directionTo, hits, 10f);
        for (int i = 0; i < hits.Length; i++) {
            RaycastHit2D hit = hits[i];
            if (hit.transform != null && hit.transform.name.Contains("Tile")
                && hit.transform.GetComponent<TileBehaviour>().currentState != TileBehaviour.FilledState.filled) {
                Vector2 newVelocity = direction;
                if (Mathf.Abs(directionTo.x) > Mathf.Abs(directionTo.y) && !hitSides) {
                    hitSides = true;
                    newVelocity.x = -direction.x;
                    if (directionTo.x > 0) {
                        newPos.x = tilePosition.x - 0.32f - 0.29f;
                    } else {
                        newPos.x = tilePosition.x + 0.32f + 0.29f;
                    }
                    gameController.AudioManager.PlayBounceOffWallSoundAndEffect(transform.position);
                } else if (Mathf.Abs(directionTo.y) > Mathf.Abs(directionTo.x) && !hitTopBottom) {
                    hitTopBottom = true;
                    newVelocity.y = -direction.y;
                    if (directionTo.y > 0) {
                        newPos.y = tilePosition.y - 0.32f - 0.29f;
                    } else {
                        newPos.y = tilePosition.y + 0.32f + 0.29f;
                    }
                    gameController.AudioManager.PlayBounceOffWallSoundAndEffect(transform.position);
                } else if (!hitTopBottom && !hitSides) {
                    //hit exactly center
                    hitSides = true;
                    // Both flags are set so neither axis can flip again this frame; newPos still
                    // equals the current position here.
                    hitTopBottom = true;
                    newVelocity.x = -direction.x;
                    newVelocity.y = -direction.y;
                    gameController.AudioManager.PlayBounceOffWallSoundAndEffect(transform.position);
                }
                // If the needed axis has already flipped this frame, newVelocity is still the old
                // heading and newPos the current position, so this only ends the search.
                direction = newVelocity;
                thisTransform.position = newPos;
                return;
            }
        }
    }

    /// <summary>
    /// Clears a tile's enemy flag only when the enemy is spawned, whatever the game state.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other) {
        switch (currentState) {
            case CarenState.waiting:
                //hidden
                break;

            case CarenState.spawned:
                //spawned
                if (other.tag == "Tile") {
                    TileBehaviour tileBehaviour = other.transform.GetComponent<TileBehaviour>();
                    tileBehaviour.containsEnemy = false;
                }

                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Runs only once PercentComplete reaches 30. A returned x below int.MaxValue counts as a found
    /// tile: the enemy moves there, plays the spawn sound and switches to spawned. Otherwise it
    /// tries again next frame.
    /// </summary>
    private void SearchForSpawn() {
        if (gameController.PercentComplete >= 30) {
            //start the search
            Vector2 spawningPosition = tileManager.AttemptFindSpawnTileEnemy();
            if (spawningPosition.x < int.MaxValue) {
                gameController.AudioManager.PlayEnemySpawnSound();
                thisTransform.position = spawningPosition;
                currentState = CarenState.spawned;
            }
        }
    }

    /// <summary>
    /// Clamps the enemy to the rectangle between the centres of tile (0, 0) and tile (levelWidth -
    /// 1, levelHeight - 1), flipping the heading component for each axis that was outside. Example:
    /// with tile (0, 0) at x 0 and the enemy at x -0.1 heading (-0.6, 0.8), it moves to x 0 and
    /// heads (0.6, 0.8).
    /// </summary>
    private void KeepInBounds() {
        TileBehaviour bottomLeft = tileManager.GetTileAt(0, 0);
        TileBehaviour topRight = tileManager.GetTileAt(tileManager.levelWidth - 1, tileManager.levelHeight - 1);

        Vector2 newDirection = direction;
        Vector3 newPosition = thisTransform.position;
        if (thisTransform.position.x < bottomLeft.transform.position.x) {
            newPosition.x = bottomLeft.transform.position.x;
            newDirection.x = -direction.x;
        } else if (thisTransform.position.x > topRight.transform.position.x) {
            newPosition.x = topRight.transform.position.x;
            newDirection.x = -direction.x;
        }
        if (thisTransform.position.y < bottomLeft.transform.position.y) {
            newPosition.y = bottomLeft.transform.position.y;
            newDirection.y = -direction.y;
        } else if (thisTransform.position.y > topRight.transform.position.y) {
            newPosition.y = topRight.transform.position.y;
            newDirection.y = -direction.y;
        }
        thisTransform.position = newPosition;
        direction = newDirection;
    }

    /// <summary>
    /// waiting means hidden and searching for a spawn; spawned means moving and colliding.
    /// </summary>
    public enum CarenState {
        waiting, spawned
    }
}
