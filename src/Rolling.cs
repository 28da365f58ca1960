/*
 * Swings the parent transform between rolFrom and rolTo degrees around Y, or around X when
 * rollingX is false, with each roller shifted in phase by its rollingInt.
 */
using UnityEngine;

public class Rolling : MonoBehaviour {
		public int rollingInt = 0;
		
		public bool rollingX = true;
		
		public float rolFrom = 5f;
		public float rolTo = -5f;
		public float rolTime = 2f;
		public float maxRollers = 9f;
		public float offset = 2f;
		
		public void SetupHoleInit () {
				// Clears the static flag on this object and its parent, since the parent is
				// rotated every frame.
				transform.parent.gameObject.isStatic = false;
				gameObject.isStatic = false;
		}
 
		/// <summary>
		/// Phase shift is offset * rollingInt * rolTime / maxRollers seconds, and PingPong over
		/// rolTime completes a back-and-forth every 2 * rolTime seconds. With the defaults and
		/// rollingInt 3 the shift is 2 * 3 * 2 / 9 ≈ 1.33 s.
		/// </summary>
		void Update ()
		{  			float angle = Mathf.Lerp (rolFrom, rolTo, Mathf.PingPong ((Time.time + (offset * rollingInt * (rolTime / maxRollers))) / rolTime, 1.0f));
		
				 
				if (rollingX == true) { 
						transform.parent.localEulerAngles = new Vector3 (0.0f, angle, 0.0f);
				} else {
						transform.parent.localEulerAngles = new Vector3 (angle, 0.0f, 0.0f);
				}
		}
}
