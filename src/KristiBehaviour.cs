/*
 * Moves an enemy in a straight line from a random start direction and lets it react to the tile
 * grid and the player through 2D triggers. It moves only in the before and during states. Entering
 * a tile marks an empty one occupied, can infect a crossed one, bounces off any non-empty one and
 * tries to break a filled one. During play, touching a player in the danger zone either gets the
 * enemy eaten or kills the player. Two flags shared by BounceOff, BreakTile and OnTriggerExit2D
 * stop an axis flipping twice before the enemy leaves a solid tile.
 */
using UnityEngine;

public class KristiBehaviour : MonoBehaviour {

    /// <summary>
    /// Taken from the parent EnemyManager in Start, so this object must sit under one.
    /// </summary>
    TileManager tileManager;
    EnemyManager enemyManager;
    Game gameController;

    Transform thisTransform;

    public float speed;
    Vector3 direction;
    /// <summary>
    /// Each flag lets its axis of direction flip once; BreakTile and leaving a non-empty tile clear
    /// both, so overlapping triggers from neighbouring tiles cannot flip an axis back.
    /// </summary>
    bool hitSides = false;
    bool hitTopBottom = false;
    Game.GameState gameState;

    void Start() {
        thisTransform = transform;
        direction = Random.insideUnitCircle.normalized;
        enemyManager = GetComponentInParent<EnemyManager>();
        tileManager = enemyManager.tileManager;
        gameController = enemyManager.gameController;
        // Turns the sprite to match direction: moving right, (1,0), gives an atan2 of 0 degrees
        // plus 90, so a 90 degree turn about z.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 90;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }

    // Update is called once per frame
    void Update() {
        gameState = gameController.currentState;
        switch (gameState) {
            case Game.GameState.before:
                Move();
                break;
            case Game.GameState.during:
                Move();
                break;
            case Game.GameState.after:
                break;
        }
    }

    void Move() {

        thisTransform.position += direction * speed * Time.deltaTime;
    }

    void OnTriggerEnter2D(Collider2D other) {
        switch (gameState) {
            case Game.GameState.before:
                if (other.tag == "Tile") {
                    TileBehaviour currentTile = other.transform.GetComponent<TileBehaviour>();
                    switch (currentTile.currentState) {
                        case TileBehaviour.FilledState.empty:
                            // Marks the tile occupied so BreakTile will not destroy it;
                            // OnTriggerExit2D clears the mark.
                            currentTile.containsEnemy = true;
                            break;
                        case TileBehaviour.FilledState.crossed:
                            // Before the round a crossed tile is infected only when Hunger is off
                            // and the player is not on it; the enemy bounces either way.
                            if (!gameController.Hunger && !currentTile.containsPlayer) {
                                // The tile's column and row come back as floats and are cast to
                                // grid indices.
                                Vector2 indexes = tileManager.GetTileIndexAtPosition(currentTile.transform.position);
                                tileManager.MarkAsInfectedAt((int)indexes.x, (int)indexes.y);
                            }
                            BounceOff(currentTile);
                            break;
                        case TileBehaviour.FilledState.filled:
                            BounceOff(currentTile);
                            BreakTile(currentTile);
                            break;
                        case TileBehaviour.FilledState.infected:
                            BounceOff(currentTile);
                            break;
                    }
                    float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 90;
                    transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
                }
                break;
            case Game.GameState.during:
                if (other.tag == "Tile") {
                    TileBehaviour currentTile = other.transform.GetComponent<TileBehaviour>();
                    switch (currentTile.currentState) {
                        case TileBehaviour.FilledState.empty:
                            currentTile.containsEnemy = true;
                            break;
                        case TileBehaviour.FilledState.crossed:
                            // During the round Hunger alone decides whether the crossed tile
                            // becomes infected.
                            if (!gameController.Hunger) {
                                Vector2 indexes = tileManager.GetTileIndexAtPosition(currentTile.transform.position);
                                tileManager.MarkAsInfectedAt((int)indexes.x, (int)indexes.y);
                            }
                            BounceOff(currentTile);
                            break;
                        case TileBehaviour.FilledState.filled:
                            BounceOff(currentTile);
                            BreakTile(currentTile);
                            break;
                        case TileBehaviour.FilledState.infected:
                            BounceOff(currentTile);
                            break;
                    }
                    float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 90;
                    transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
                } else if (other.tag == "PlayerCollider") {
                    // Contact matters only while the player is in the danger zone: with Hunger on,
                    // the enemy is eaten and moved to a new spawn point; otherwise the player
                    // dies.
                    if (other.GetComponentInParent<PlayerBehaviour>().currentlyIn == PlayerBehaviour.AreaType.dangerZone) {
                        if (gameController.Hunger) {
                            gameController.AudioManager.PlayEnemyEatenSound();
                            thisTransform.position = tileManager.SpawnInsideEnemy();
                        } else {
                            gameController.KillPlayer();
                        }
                    }
                }
                break;
            case Game.GameState.after:
                break;
        }
    }



    void BreakTile(TileBehaviour tile) {
        Vector2 indexes = tileManager.GetTileIndexAtPosition(tile.transform.position);
        // Only interior, unoccupied tiles break: with levelWidth 10, x must be 1 to 8, so border
        // tiles survive.
        if (indexes.x > 0 && indexes.x < tileManager.levelWidth - 1 &&
           indexes.y > 0 && indexes.y < tileManager.levelHeight - 1 &&
           !tile.containsPlayer && !tile.containsEnemy) {
            // A broken tile leaves a gap, so both axes may bounce again.
            hitSides = false;
            hitTopBottom = false;
            tileManager.DestroyFillAt((int)indexes.x, (int)indexes.y);
        }
    }

    /// <summary>
    /// Casts a ray toward the tile centre and acts on the first non-empty tile it hits. The larger
    /// component of the direction to the tile picks the axis to flip, and the enemy is set 0.61
    /// (0.32 + 0.29) from the tile centre on that axis. Example: enemy at (1.5, 0), tile at (2, 0):
    /// x flips and x becomes 1.39.
    /// </summary>
    void BounceOff(TileBehaviour tile) {
        Vector3 pos = thisTransform.position;
        Vector2 destPos = tile.transform.position;
        Vector2 position = thisTransform.position;
        Vector2 directionToTile = destPos - position;
        directionToTile.Normalize();
        RaycastHit2D[] hit = new RaycastHit2D[5];
        // Takes up to five hits within 10 units; unused slots keep a null transform and are
        // skipped below.
        Physics2D.RaycastNonAlloc(thisTransform.position, directionToTile, hit, 10f);
        for (int i = 0; i < hit.Length; i++) {
            if (hit[i].transform != null && hit[i].transform.name.Contains("Tile") &&
                hit[i].transform.GetComponent<TileBehaviour>().currentState != TileBehaviour.FilledState.empty) {
                Vector2 dir = direction;
                if ((Mathf.Abs(directionToTile.x) > Mathf.Abs(directionToTile.y)) && !hitSides) {
                    hitSides = true;
                    dir.x = -direction.x;
                    if (directionToTile.x > 0) {
                        pos.x = destPos.x - 0.32f - 0.29f;
                    } else {
                        pos.x = destPos.x + 0.32f + 0.29f;
                    }
                    gameController.AudioManager.PlayBounceOffWallSoundAndEffect(transform.position);
                } else if ((Mathf.Abs(directionToTile.y) > Mathf.Abs(directionToTile.x)) && !hitTopBottom) {
                    hitTopBottom = true;
                    dir.y = -direction.y;
                    if (directionToTile.y > 0) {
                        pos.y = destPos.y - 0.32f - 0.29f;
                    } else {
                        pos.y = destPos.y + 0.32f + 0.29f;
                    }
                    gameController.AudioManager.PlayBounceOffWallSoundAndEffect(transform.position);
                } else if (!hitTopBottom && !hitSides) {
                    hitSides = true;
                    hitTopBottom = true;
                    dir.x = -direction.x;
                    dir.y = -direction.y;
                    gameController.AudioManager.PlayBounceOffWallSoundAndEffect(transform.position);
                }
                // When every branch is blocked by its flag, direction and position stay as they
                // were.
                direction = dir;
                thisTransform.position = pos;
                return;
            }
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        if (other.tag == "Tile") {
            TileBehaviour currentTile = other.transform.GetComponent<TileBehaviour>();
            // Leaving any tile clears its occupancy; leaving a non-empty one also re-arms both
            // bounce axes.
            currentTile.containsEnemy = false;
            if (currentTile.currentState != TileBehaviour.FilledState.empty) {
                hitSides = false;
                hitTopBottom = false;
            }
        }
    }
}
