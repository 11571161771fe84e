/*
 * Drives an enemy that travels in a straight line at a random unit heading. It bounces off tiles
 * that are not empty, flags empty tiles it crosses and turns crossed tiles it touches into
 * infected ones. Update moves it while the game is before or during play. Contact with the player
 * counts only while the player is in the danger zone. Its speed is set in Start by whether the
 * game controller has an Instructions component, not taken from the inspector value.
 */
using UnityEngine;

public class CraigBehaviour : MonoBehaviour {
    private TileManager tileManager;
    private EnemyManager enemyManager;
    private Game gameController;
    private Transform thisTransform;
    public float speed;
    private Vector3 direction;

    private bool hitSides;
    private bool hitTopBottom;
    private Game.GameState gameState;
    /// <summary>
    /// Set from GetComponent through UnityEngine.Object's bool conversion, so it is true only when
    /// an Instructions component is found.
    /// </summary>
    private bool _instructionsActive;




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

        // Start overwrites the public speed: 0 freezes the enemy while instructions are present;
        // otherwise it moves at 10 units per second.
        _instructionsActive = gameController.GetComponent<Instructions>();
        if (_instructionsActive) {
            speed = 0;
        }
        else {
            speed = 10;
        }
    }

    // Update is called once per frame
    void Update() {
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

    void Move() {
        // Clearing both flags here allows one reflection per axis in each frame.
        hitSides = false;
        hitTopBottom = false;

        thisTransform.position += direction * speed * Time.deltaTime;
    }

    /// <summary>
    /// Any non-trigger collision tints the sprite black; this class never changes it back.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll) {
        thisTransform.GetComponent<SpriteRenderer>().color = Color.black;
    }

    /// <summary>
    /// Uses the state cached by the last Update. Before play, every crossed tile touched becomes
    /// infected; during play, only when Hunger is off and the tile does not hold the player.
    /// Crossed, filled and infected tiles make it bounce, and the sprite is then turned to the
    /// heading plus 90 degrees.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) {
        switch (gameState) {
            case Game.GameState.before:

                if (other.tag == "Tile") {
                    TileBehaviour tileBehaviour = other.transform.GetComponent<TileBehaviour>();

                    switch (tileBehaviour.currentState) {
                        case TileBehaviour.FilledState.empty:
                            tileBehaviour.containsEnemy = true;
                            break;

                        case TileBehaviour.FilledState.crossed:
                            // The grid index for MarkAsInfectedAt is worked back from the tile's
                            // world position.
                            Vector2 index = tileManager.GetTileIndexAtPosition(tileBehaviour.transform.position);
                            tileManager.MarkAsInfectedAt((int)index.x, (int)index.y);

                            BounceOff(tileBehaviour);
                            break;

                        case TileBehaviour.FilledState.filled:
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

            case Game.GameState.during:

                if (other.tag == "Tile") {
                    TileBehaviour tileBehaviour = other.transform.GetComponent<TileBehaviour>();

                    switch (tileBehaviour.currentState) {
                        case TileBehaviour.FilledState.empty:
                            tileBehaviour.containsEnemy = true;
                            break;

                        case TileBehaviour.FilledState.crossed:

                            if (!gameController.Hunger && !tileBehaviour.containsPlayer) {
                                Vector2 index = tileManager.GetTileIndexAtPosition(tileBehaviour.transform.position);
                                tileManager.MarkAsInfectedAt((int)index.x, (int)index.y);
                            }
                            BounceOff(tileBehaviour);
                            break;

                        case TileBehaviour.FilledState.filled:
                        case TileBehaviour.FilledState.infected:
                            BounceOff(tileBehaviour);
                            break;

                        default:
                            break;
                    }
                    //rotate
                    float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 90;
                    thisTransform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
                }

                // Checked separately from the tile test, and only a player in the danger zone is
                // affected. When eaten, the enemy moves to a spot from SpawnInsideEnemy and keeps
                // its heading.
                if (other.tag == "PlayerCollider") {
                    if (other.GetComponentInParent<PlayerBehaviour>().currentlyIn == PlayerBehaviour.AreaType.dangerZone) {
                        if (gameController.Hunger) {
                            //eaten by the player - respawn elsewhere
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

            default:
                break;
        }
    }

    /// <summary>
    /// Casts a ray toward the touched tile's centre, up to 10 units and 5 hits; the first hit whose
    /// name contains "Tile" and whose state is not empty triggers the bounce. The dominant axis
    /// flips that heading component and places the enemy 0.61 from the tile centre on its own side.
    /// Equal components reverse the whole heading without moving it.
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
                && hit.transform.GetComponent<TileBehaviour>().currentState != TileBehaviour.FilledState.empty) {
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
                    hitTopBottom = true;
                    newVelocity = -direction;
                    gameController.AudioManager.PlayBounceOffWallSoundAndEffect(transform.position);
                }
                direction = newVelocity;
                thisTransform.position = newPos;
                return;
            }
        }
    }

    /// <summary>
    /// Clears the enemy flag of any tile left, in every game state.
    /// </summary>
    void OnTriggerExit2D(Collider2D other) {
        if (other.tag == "Tile") {
            TileBehaviour tileBehaviour = other.transform.GetComponent<TileBehaviour>();
            tileBehaviour.containsEnemy = false;
        }
    }
}
