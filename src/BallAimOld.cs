/*
 * Drag aiming with constant lengths, anchored 15 px above the press point and not at the ball's
 * projected centre. It has the same press, update and release flow as BallAimIOS, but without
 * pointer smoothing or easing of the angle near the anchor. A release after minAimduration shoots
 * through the shoot pointer; an earlier release cancels the shot and shows the glow again.
 */
using System;
using UnityEngine;

[Serializable]
public class BallAimOld
{
    public const float minVisuelShootLength = 10f;
    public const float maxVisuelShootLength = 165f;
    public const float minDistanceToBall = 50f;
    public Vector3 initialOffset = new Vector3(0, 5, 0);
    private bool tracingMouse;
    public float minAimduration = 0.3f;
    private float aimDuration;
    public AnimationCurve animationCurve= AnimationCurve.EaseInOut(0,0,1,1);
	public AudioSource golfSwingSound;
	private Vector3 shootStart;
	public Ball ball { private get; set; }

	public void UpdateAim()
	{
		if (Input.GetMouseButtonDown(0) && Time.timeScale > 0.0)
		{
		    CheckForMouseClickOnBall();            
        }

		if (tracingMouse)
		{
		    UpdateCurrentAim();
	    }        
	}

    public bool isBallAiming()
    {
        return tracingMouse;
    }
	
	private void CheckForMouseClickOnBall()
	{
		if (ball.IsScreenPointHittingBall(Input.mousePosition))
		{
			tracingMouse = true;
			ball.powerMeter.SetVisible(true);
			aimDuration = 0;
			ball.ballGlow.Hide();
			// Right after the press the pointer is only 15 px from this anchor, below
			// minDistanceToBall, so power starts at the clamped minimum.
			shootStart = Input.mousePosition + new Vector3(0,15);
		}
	}

	private void UpdateCurrentAim()
	{
		aimDuration += Time.deltaTime;

		Vector3 aimVector = Input.mousePosition - shootStart;

		float dist = aimVector.magnitude;

		float shootLength = dist - minDistanceToBall;

		aimVector.Normalize();
		float angle = (Mathf.Atan2(aimVector.y,aimVector.x) + Mathf.PI * 0.5f) * Mathf.Rad2Deg;
		if(angle > 180)
		{
			angle -= 360;
		}

		// Make sure that length is within min-max bounds
		shootLength = Mathf.Max(minVisuelShootLength, Mathf.Min(shootLength, maxVisuelShootLength));

		float ratio = shootLength / maxVisuelShootLength;
		ball.shootPointer.SetSize(ratio);

		ball.powerMeter.SetPower(ratio);

		angle = ball.GetAimRotationPolarAngleDegree() - angle;

		ball.shootPointer.SetRotation(angle);

		ball.powerMeter.SetRotation(angle);

		// A release within minAimduration cancels the shot, and any later release shoots.
		if (Input.GetMouseButtonUp(0))
		{
			bool canceling = aimDuration < minAimduration;
			if (canceling)
			{
				CancelShoot();
			}
			else
			{
				StartShoot();
			}
		}
	}

    private void StartShoot()
    {
		ball.shootPointer.Shoot(ball);
		tracingMouse = false;
		ball.powerMeter.SetVisible(false);
        golfSwingSound.volume = ball.powerMeter.GetPowerVolume();
        golfSwingSound.Play();
    }

    private void CancelShoot()
    {
		ball.shootPointer.SetSize(0);
		tracingMouse = false;
		ball.powerMeter.SetVisible(false);
		ball.ballGlow.Show();
    }
}
