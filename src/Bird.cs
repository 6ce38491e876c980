/*
 * Moves a bird back and forth along its starting right axis at a constant speed, turning around at
 * each end. Touching the player awards stunt points, plays sounds, shows a HUD event, spawns
 * confetti and shakes the camera before the bird is destroyed.
 */
using UnityEngine;

public class Bird : MonoBehaviour {
    private const float speed = 5.585f;
    private const float distance = 100f;
    private Vector3 velocity;
    
    private float flightDuration;
    private float flightStartTime;
	public AudioClip birdDeathClip;
    public AudioClip birdAwardClip;
	public GameObject birdStrikeConfettiPrefab;

    #region Internal
    private Rigidbody rb;
    #endregion

    void Awake() {
        rb = rigidbody;
        velocity = speed * transform.right;

        // Playback speed is randomized between 0.9 and 1.1, so each bird's animation runs at a
        // slightly different rate.
        animation[animation.clip.name].speed = 0.9f + Random.value * 0.2f;

        // Time for one leg of the route: 100 / 5.585 ≈ 17.9 seconds.
        flightDuration = distance / speed;
        flightStartTime = Time.time;
    }
    
    void FixedUpdate()
    {
        rb.MovePosition(rb.position + velocity * Time.fixedDeltaTime);

        // Once a leg's time has passed, the timer resets, velocity flips and the body turns 180°
        // about up, so the bird retraces the same 100 units.
        if (Time.time - flightStartTime > flightDuration) {
            flightStartTime = Time.time;
            velocity *= -1;
            rb.rotation *= Quaternion.AngleAxis(180f, Vector3.up);
        }
    }

	void OnTriggerEnter(Collider col)
    {
		if (col.gameObject.layer == Layers.playerLayer)
		{
			print("You hit a bird");
            GameController.singleton.levelScore.stunts += 5000;
			AudioManager.Singleton.Play(birdDeathClip);
            AudioManager.Singleton.Play(birdAwardClip);
			HUD.singleton.ShowHUDEvent(HUDEventType.StuntBird);
			Instantiate(birdStrikeConfettiPrefab, rb.position, Quaternion.identity);

			PlayerCamera.singleton.StartCoroutine(
				PlayerCamera.singleton.ShakeCam(15f, 0.4f));
            // The confetti is spawned and the shake is started on the camera's own component
            // before this object is destroyed, so neither depends on the bird surviving.
            Destroy(gameObject);
        }
	}
}
