/*
 * Mouse-drag aiming that works from relative mouse motion. A press on the ball starts tracing,
 * hides the cursor and the glow, and shows the power meter. Each later frame turns mouse movement,
 * rotated into the current aim frame, into changes of power and angle and sends them to the shoot
 * pointer and the power meter. A release after minAimduration shoots through the pointer, while an
 * earlier release or Escape cancels the shot and shows the glow again.
 */
using System;
using UnityEngine;

[Serializable]
public class BallAim
{
    public float minVisuelShootLength = 10f;
    public float maxVisuelShootLength = 150f;
    private bool tracingMouse;
    public float minAimduration = 0.3f;
    private float aimDuration;
    public AnimationCurve animationCurve= AnimationCurve.EaseInOut(0,0,1,1);
    public AudioSource golfSwingSound;
    public Ball ball { private get; set; }

    private float currentLength;
    private float currentAngle;
    
    public Vector3 lastMousePosition;

    public void UpdateAim()
    {
        // The else-if means the press frame only starts tracing, and updates begin on the next
        // frame.
        if (Input.GetMouseButtonDown(0) && Time.timeScale > 0.0)
        {
            CheckForMouseClickOnBall();            
        }
        else if (tracingMouse)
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
            {
                tracingMouse = true;
                Screen.showCursor = false;
                lastMousePosition = Input.mousePosition;
                ball.powerMeter.SetVisible(true);
                aimDuration = 0;
                // Power starts near zero and the local angle at zero, so the first visuals point
                // straight along the camera-derived angle.
                currentLength = 0.01f;
                currentAngle = 0f;

                setShootAndAim(currentLength, ball.GetAimRotationPolarAngleDegree());
                ball.ballGlow.Hide();
            }
        }
    }

    private void UpdateCurrentAim()
    {
        aimDuration += Time.deltaTime;

        // Horizontal pixels turn the aim at 0.5 degrees each, and vertical pixels change the power
        // fraction by 0.007 each.
        Vector3 scale = new Vector3(0.5f, 0.007f);

        Vector3 mousePos = Input.mousePosition;
        // Previous minus current position, with x negated afterwards, so dragging the mouse down
        // raises power and dragging right gives a positive x.
        Vector3 movement = lastMousePosition - Input.mousePosition;
	    movement.x = -movement.x;
        lastMousePosition = mousePos;
        // Rotates the drag by the current aim angle, so that pulling along the aim line changes
        // power rather than angle.
        if(currentAngle != 0)
        {
            Quaternion quat = Quaternion.Euler(new Vector3(0,0, currentAngle ));  
            movement = Matrix4x4.TRS(Vector3.zero,quat,new Vector3(1,1,1)).MultiplyPoint3x4(movement);
        }
        
        Vector3 scaledMovement = new Vector3(
            (movement).x * scale.x, (movement).y * scale.y,
            0
            );

        float deltaLength = scaledMovement.y;
        // For example, a 50 px downward drag adds 0.35, and the result is clamped to the range 0
        // to 1.
        currentLength = Mathf.Clamp01(currentLength+deltaLength);

        // Turning is twice as fast at zero power and normal speed at full power; 10 px at power
        // 0.5 gives 10 × 0.5 × 1.5 = 7.5 degrees.
        float deltaAngle = scaledMovement.x * (2-currentLength);
        currentAngle += deltaAngle;

        float angle = currentAngle;

        // Maps power 0 to 1 onto 10 to 150; for example, 0.5 gives 80, so ratio is 80 / 150 ≈
        // 0.53, and the minimum ratio is about 0.067.
        float length = Mathf.Max(minVisuelShootLength, Mathf.Min(currentLength * (maxVisuelShootLength - minVisuelShootLength) + minVisuelShootLength, maxVisuelShootLength));
        float ratio = length / maxVisuelShootLength;

        angle = ball.GetAimRotationPolarAngleDegree() - angle;

        setShootAndAim(ratio, angle);

        // Escape is checked after the visuals are updated, so the pointer shows the last aim until
        // CancelShoot shrinks it.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            CancelShoot(); 
            Screen.showCursor = true;
            tracingMouse = false;
            return;
        }

        if (!Input.GetMouseButton(0))
        {
            // A release within minAimduration of the press is treated as a click and cancels the
            // shot instead of shooting.
            bool canceling = aimDuration < minAimduration;
            if (canceling)
            {
                CancelShoot();
            }
            else
            {
                StartShoot();
            }
            
            Screen.showCursor = true;
            tracingMouse = false;            
        }
    }

    private void setShootAndAim(float shootFraction, float angle)
    {
        ball.shootPointer.SetSize(shootFraction);
        ball.powerMeter.SetPower(shootFraction);
        ball.shootPointer.SetRotation(angle);
        ball.powerMeter.SetRotation(angle);
    }
    
    private void StartShoot()
    {
        ball.shootPointer.Shoot(ball);
        ball.powerMeter.SetVisible(false);
        golfSwingSound.volume = ball.powerMeter.GetPowerVolume();
        golfSwingSound.Play();
    }

    private void CancelShoot()
    {
        ball.shootPointer.SetSize(0);
        ball.powerMeter.SetVisible(false);
        ball.ballGlow.Show();
    }
}
