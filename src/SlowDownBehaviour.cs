/*
 * Timed pickup: once its timer passes lifeTime it plays FlashOut. When the player collider enters,
 * it plays the pickup effect and starts slow-down via the parent PowerUpManager's game controller.
 * An enemy entering plays the destroyed sound, and either contact removes the pickup.
 */
using UnityEngine;

public class SlowDownBehaviour : MonoBehaviour {

    public float lifeTime;

    private float timer;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        
        timer += Time.deltaTime;

        // timer never resets, so FlashOut is requested on every frame past lifeTime.
        if (timer > lifeTime)
        {
            transform.GetComponent<Animator>().Play("FlashOut");
        }
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag == "PlayerCollider")
        {
            transform.GetComponentInParent<PowerUpManager>().gameController.AudioManager.PlayPowerUpPickUpSoundAndEffect(transform.position);
            transform.GetComponentInParent<PowerUpManager>().gameController.StartSlowDown();
            Destroy(transform.gameObject);
        }
        else if (other.transform.tag == "Enemy")
        {
            transform.GetComponentInParent<PowerUpManager>().gameController.AudioManager.PlayPowerUpDestroyedSound();
            Destroy(transform.gameObject);
        }
    }

    public void Destroy()
    {
        Destroy(transform.gameObject);
    }
}
