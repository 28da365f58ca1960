/*
 * Pushes the ball with a constant force on each physics step while the zone is active and the game
 * is in the shoot state. Any collider entering the trigger activates the zone, and leaving
 * deactivates it. Update also switches it off once the current hole is not this zone's hole, or
 * the state is out of bounds, ball placement or hole overview.
 */
using UnityEngine;

public class WindZone : MonoBehaviour {

    public Ball ball;
    public Rigidbody ballRigidBody;

    public bool windZoneEnabled;
    public int hole;
    public Vector3 windDirection = Vector3.left;
    public float windForce = 1f;

    // Use this for initialization
    void Start () {
        ball = FindObjectOfType<Ball>();
        ballRigidBody = ball.rigidbody;
    }

    void FixedUpdate() {
        if (windZoneEnabled && ball.gameState.currentState == GameState.GameStateType.Shoot) {
            // Applied in FixedUpdate, so the push is per physics step and does not depend on frame
            // rate.
            ballRigidBody.AddForce(windDirection * windForce);
        }
    }
    public void Update() {
        if (windZoneEnabled) {
            if (hole != ball.gameState.currentHole || ball.gameState.currentState == GameState.GameStateType.OutOfBounds || ball.gameState.currentState == GameState.GameStateType.PlaceBall || ball.gameState.currentState == GameState.GameStateType.PlaceBallPost || ball.gameState.currentState == GameState.GameStateType.HoleOverview) {
                windZoneEnabled = false;
            }
        }
    }

    void OnTriggerEnter(Collider col) {

        // Any collider activates the zone, not only the ball.
        windZoneEnabled = true;

    }
    void OnTriggerExit(Collider col) {
        windZoneEnabled = false;
    }

    public void SetupHoleInit() {
        transform.parent.localPosition = Vector3.zero;
        transform.parent.localRotation = Quaternion.identity;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }

}
