/*
 * Bursts 20 confetti pieces around this point and lets them fall and tumble for two seconds, then
 * destroys the effect. Awake parents the effect to the level transform and builds the pieces,
 * giving them alternating copies of two materials. Each piece's starting fall speed includes the
 * player's current vertical speed. Update adds gravity to each piece's speed and moves and spins
 * it. OnDestroy frees the material copies.
 */
using UnityEngine;

public class BirdstrikeConfetti : MonoBehaviour {
    #region Constants
    private const string colorPropertyName = "_Color";

    private const float fadeDuration = 6.25f;

	private const int confettiCount = 20;
    private const float gravity = 5f;
    #endregion

    #region Nested Types
    #endregion

    #region Fields
    #region Public
    public GameObject confettiPrefab; 

	private Transform[]	confetti;
	private float[] velocities;
	private Vector3[] angularVelocities;

	public Material orangeMat;
	public Material redMat;
    #endregion

    #region Internal
    private float fadeStartTime;
	float timer;
	Transform t;
    #endregion
    #endregion

    #region API
    #region Mono
    void Awake() {
		t = transform;
		t.parent = GameController.singleton.levelTransform;

		// These are per-instance copies, so the Destroy calls in OnDestroy free only these copies
		// and leave the assigned assets intact.
		orangeMat = new Material (orangeMat);
		redMat = new Material (redMat);

        fadeStartTime = Time.time;

		confetti = new Transform[confettiCount];
		velocities = new float[confettiCount];
		angularVelocities = new Vector3[confettiCount];

		float playerSpeed = Mathf.Abs (Player.singleton.rigidbody.velocity.y);
		for (int i = 0; i < confettiCount; i++) {
			GameObject go = Instantiate(confettiPrefab, t.position, Quaternion.identity) as GameObject;
			go.renderer.sharedMaterial = i % 2 == 0 ? orangeMat : redMat;

			Transform piece = go.transform;
			// The piece has no parent yet, so this adds a world-space offset of up to 10 units in
			// any direction before it is attached to the effect.
			piece.localPosition += Random.insideUnitSphere * 10f;
			piece.localScale = Vector3.one * (10f + Random.value * 10f);
			piece.parent = t;
			confetti[i] = go.transform;
			// Example: with Random.value 0.5, this gives (10 + 25) / 32 ≈ 1.09 plus the player's
			// absolute vertical speed, so the pieces start out falling at least as fast as the
			// player.
			velocities[i] = (10f + Random.value * 50f) / 32f + playerSpeed;
			angularVelocities[i] = new Vector3(Random.value, Random.value, Random.value) * 30f * 16f;
		}
    }

	void Update() {
		timer += Time.deltaTime;
		// The lifetime is a fixed two seconds from the first Update.
		if (timer > 2f) {
			Destroy(gameObject); 
			return;
		}

		float dv = gravity * Time.deltaTime;
		for (int i = 0; i < confettiCount; i++) {
			// The values are downward speeds, so adding dv makes each piece fall faster every
			// frame.
			velocities[i] += dv;
			Transform piece = confetti[i];

			piece.localPosition += Vector3.down * velocities[i] * Time.deltaTime;
			piece.localRotation *= Quaternion.Euler(angularVelocities[i] * Time.deltaTime);
		}
	}

	void OnDestroy() {
		Destroy(orangeMat);
		Destroy(redMat);
	}
    #endregion

    #region Public
    #endregion
    #endregion

    #region Implementation
    #region Types
    #endregion
    #endregion
}
