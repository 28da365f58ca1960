/*
 * At start, logs each keyframe of the inspector-edited curve with its index, in and out tangents,
 * tangent mode, time and value.
 */
using UnityEngine;

public class TestScript : MonoBehaviour
{
	public AnimationCurve testCurve = new AnimationCurve();

    // Use this for initialization
    private void Start ()
    {
        int i = 0;
	    foreach(Keyframe f in testCurve.keys){
            Debug.Log("Key " + i);
            Debug.Log("InTangent " + f.inTangent + " OutTangent " + f.outTangent + " TangentMode " + f.tangentMode + " time " + f.time + " value " + f.value);
             i++;
        }
        	
	}
	
	// Update is called once per frame
	private void Update ()
    {
	
	}
}
