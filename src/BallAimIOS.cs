/*
 * Drag aiming measured from the ball's projected screen centre. A press on the ball records that
 * centre, and each later frame smooths a pointer toward the mouse. The vector from the centre to
 * the pointer then gives the aim angle, eased toward zero close to the ball, and a power ratio
 * from its length. Ball.Update calls UpdateAim while in the Aiming state, and Ball.Start assigns
 * the ball property. A release after minAimduration shoots; an earlier release cancels the shot.
 */
using System;
using UnityEngine;

[Serializable]
public class BallAimIOS
{
    public float minVisuelShootLength = 10f;
    public float maxVisuelShootLength = 165f;
    public float minDistanceToBall = 50f;
    public Vector3 initialOffset = new Vector3(0, 5, 0);
    private bool tracingMouse;
    public float minAimduration = 0.3f;
    private float aimDuration;
    public AnimationCurve animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
    public AudioSource golfSwingSound;
    private Vector3 shootStart;
    public Ball ball { private get; set; }
    private Vector3 currentMousePosition = new Vector3();
    private Vector3 mouseVelocity = new Vector3();

    public void Init()
    {
        // Both branches set the maximum length to 165 scaled by GUIScreen.Scale, and only the
        // non-iPhone branch also logs.
        if (iOSGUI.isIPhone() == false)
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log("Ball aim " + GUIScreen.Scale);
            }

            maxVisuelShootLength = 165 * GUIScreen.Scale;
        }
        else
        {
            maxVisuelShootLength = 165 * GUIScreen.Scale;
        }
    }

    public void UpdateAim()
    {
        if (Input.GetMouseButtonDown(0) && Time.timeScale > 0.0)
        {
            CheckForMouseClickOnBall();
        }

        // Unlike BallAim, this is not an else-if, so the aim also updates on the frame of the
        // press.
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
            // Resets the smoothing state to the press point, so that SmoothDamp does not glide
            // from a stale position.
            currentMousePosition = Input.mousePosition;
            mouseVelocity = Vector3.zero;
			
            tracingMouse = true;
            ball.powerMeter.SetVisible(true);
            aimDuration = 0;
            ball.ballGlow.Hide();
            float radius;
            shootStart = ball.GetBallPositionScreenSpace(out radius);
        }
    }

    private void UpdateCurrentAim()
    {
        aimDuration += Time.deltaTime;

        bool endAiming = Input.GetMouseButtonUp(0);
        if(endAiming == false)
        {
            // The smoothing time is 2.5 frame durations. On the release frame the pointer is not
            // advanced, so the shot uses the last smoothed position.
            currentMousePosition = Vector3.SmoothDamp(currentMousePosition, Input.mousePosition, ref mouseVelocity, Time.deltaTime * 2.5f);
        }
        
        Vector3 aimVector = currentMousePosition - shootStart;

        float dist = aimVector.magnitude;

        float shootLength = dist - minDistanceToBall;

        aimVector.Normalize();
        // Adding 90 degrees makes a pull straight down from the ball 0 degrees; a pull to the
        // right becomes 90, and a pull to the left becomes 270, which the wrap below turns into
        // -90.
        float angle = (Mathf.Atan2(aimVector.y,aimVector.x) + Mathf.PI * 0.5f) * Mathf.Rad2Deg;
        
        if(angle > 180)
        {
            angle -= 360;
        }

        // Inside minDistanceToBall the angle is eased from 0 toward the raw angle by dist / 50,
        // which damps jitter near the ball.
        if(dist < minDistanceToBall)
        {
            
            float angleFrom = 0;
            AnimationCurve easeOut = MathUtil.EasyOut;
            angle = Mathf.LerpAngle(angleFrom,angle,easeOut.Evaluate(dist/minDistanceToBall));
        }
        
        // Make sure that length is within min-max bounds

        shootLength = Mathf.Max(0, Mathf.Min(shootLength, maxVisuelShootLength)-minVisuelShootLength);

        float ratio = (shootLength/(maxVisuelShootLength-minVisuelShootLength)) * 0.95f + 0.05f;
        ball.shootPointer.SetSize(ratio);

        ball.powerMeter.SetPower(ratio);

        angle = ball.GetAimRotationPolarAngleDegree() - angle;

        ball.shootPointer.SetRotation(angle);

        ball.powerMeter.SetRotation(angle);

        if (endAiming)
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
