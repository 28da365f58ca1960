using UnityEngine;

public class CoinBlobShadow : MonoBehaviour 
{
		private const float maxLength = 0.3f; // length of raycast
		public int numberOfCoins = 10; // Number of coins spawned
		public int coinNumber; // Monotonically increasing number of this coin
		public LayerMask layerMask = new LayerMask();
		private Vector3 shadowLocalPosition; // offset of the shadow
		private Vector3 raycastDirection;
		private float raycastDirectionDotDown;
		private Vector3 collisionPoint; 
		private GameObject child; 

		/// <summary>
		/// Picks the ray direction halfway between the scene light's forward and straight down, so
		/// shadows lean with the light but never lie flat.
		/// </summary>
		private void Start()
		{   
				// determine the ray direction depending on the sun light 
				Light sun = FindObjectOfType (typeof(Light)) as Light;
				Quaternion q = Quaternion.Euler(new Vector3(90,0,0));
				q = Quaternion.Slerp(sun.transform.rotation,q,0.5f);
				raycastDirection = (q * Vector3.forward).normalized;
				// Cosine between the ray and down; scales vertical height into distance along the
				// ray.
				raycastDirectionDotDown = Vector3.Dot(raycastDirection,Vector3.down);
				
				// For the blob shadows the child is used and only the positioning of hte parent
				child = transform.GetChild(0).gameObject;
				// The shadow offset uses the child's local z as a height, 0.02 above it, so the
				// ray starts just above the coin.
				shadowLocalPosition = new Vector3(0,child.transform.localPosition.z + 0.02f,0);
		}

		/// <summary>
		/// Raycast to the floor and compute the collision point 
		/// </summary>
		public void UpdateCollisionPoint() 
		{
			RaycastHit hit = new RaycastHit();
			
			Ray ray = new Ray(transform.position + shadowLocalPosition, Vector3.down);
			if (Physics.Raycast(ray,out hit, maxLength, layerMask.value))
			{
				child.renderer.enabled = true;
				collisionPoint = hit.point;
			}
			else
			{
				child.renderer.enabled = false;                  
			}
		}

	private void Update()
	{      
		//Update shadow only for every numberOfCoins-th frame!	
		if (Time.frameCount % numberOfCoins == coinNumber)
		{
			UpdateCollisionPoint();
		}
		
		if (child.renderer.enabled)  {
				float diffOffsetY = (transform.position.y + shadowLocalPosition.y) - collisionPoint.y;
				float dist = diffOffsetY / raycastDirectionDotDown;
				child.transform.position = transform.position +shadowLocalPosition + raycastDirection * dist;
				// make it blur, when nr ays are far away
				float alpha = 1-diffOffsetY / maxLength;
				alpha *= 0.5f;
				child.renderer.material.color = new Color(1,1,1,alpha);
		}
	}
}
