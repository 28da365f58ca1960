/*
 * Sizes the ball's shadow projector to 1.5 ball radii and aims it halfway between the directional
 * light and straight down, once at start.
 */
using UnityEngine;

[RequireComponent (typeof (Projector))]
public class BallShadowProjector : MonoBehaviour {
	
    public Rigidbody ball;
    public Light directionalLight;

    Projector projector;

    // Use this for initialization
    void Start()
    {
        projector = GetComponent<Projector>();
        SphereCollider sc = ball.collider as SphereCollider;
        projector.orthographicSize = sc.radius * 1.5f;
        Quaternion q = Quaternion.Euler(new Vector3(90, 0, 0));
        transform.rotation = Quaternion.Slerp(directionalLight.transform.rotation, q, 0.5f);
    }

}
