/*
 * Treats the ball touching this object as out of bounds. On contact it sets that game state,
 * removes the ball's vertical speed and plays a sound at most once every three seconds. While
 * contact lasts it cuts the ball's velocity by 2% per physics step. Start also gives this object
 * and an optional ground object the same distant colour.
 */
using UnityEngine;

public class TerrainListener : MonoBehaviour {
	public GameObject terrainGround;
	public AudioSource soundFx;
	
	private GameObject ballGameObject;
	private Rigidbody ballRigidBody;
	
	private float timeOnLastCollision;

	// Use this for initialization
	void Start () {
		timeOnLastCollision = 0;
		
		Ball ball = FindObjectOfType(typeof(Ball)) as Ball;
		ballGameObject = ball.gameObject;
		ballRigidBody = ballGameObject.GetComponent<Rigidbody>();
		
		Color distantColor = new Color32(188, 228, 66, 255);
		renderer.material.SetColor("_DistantColor", distantColor);
		if (terrainGround != null) {
			terrainGround.renderer.material.SetColor("_DistantColor", distantColor);
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject == ballGameObject) {
			GameState.instance.currentState = GameState.GameStateType.OutOfBounds;
			Vector3 v = ballRigidBody.velocity;
			v.y = 0;
			ballRigidBody.velocity = v;
			
			const float soundCooldown = 3.0f;
			// With a 3 s cooldown, a hit at 1.5 s plays only if the last sound was before -1.5 s,
			// so the very first hit in a scene can be silent.
			if (soundFx != null && timeOnLastCollision + soundCooldown < Time.time) {
				soundFx.Play();
				timeOnLastCollision = Time.time;
			}
		}
	}
	
	void OnCollisionStay(Collision collision) {
		if (collision.gameObject == ballGameObject) {
			ballRigidBody.velocity *= 0.98f;
		}
	}
}
