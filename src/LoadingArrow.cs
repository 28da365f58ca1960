/*
 * Spins this object about its z axis at 250 degrees per second of game time. Its child meshes are
 * shown or hidden by a counter, so several callers can each Enable and Disable.
 */
using UnityEngine;

public class LoadingArrow : MonoBehaviour {

    public Vector3 rotation;
    public int enableCount = 0;

    // Use this for initialization
    void Start () {
        rotation = new Vector3(0, 0, -250);
    }
	
	// Update is called once per frame
	void Update () {
        // The angle comes from total game time rather than accumulating per frame; after 2 s the z
        // angle is -500 degrees.
        transform.rotation = Quaternion.Euler(rotation * Time.time);
    }

    public void Enable() {
        enableCount++;
        SetVisible();
    }

    public void Disable() {
        enableCount--;
        SetVisible();
    }

    void SetVisible() {
        bool visible = enableCount > 0;
        enabled = visible;
        foreach (Transform childTransform in transform) {
            MeshRenderer renderer = childTransform.gameObject.GetComponent<MeshRenderer>();
            if (renderer) {
                renderer.enabled = visible;
            }
        }
    }

    public bool IsVisible() {
        return enableCount > 0;
    }
}
