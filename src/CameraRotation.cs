/*
 * Turns the camera around the ball. On the scoreboard it spins steadily, easing up to a set speed.
 * At other times a mouse press outside the HUD menus, when the game state allows, starts a drag.
 * The angle of the mouse around the ball's screen position, relative to its angle at press time,
 * is smoothed and added to the camera's polar angle from the moment of the press. Awake needs ball
 * assigned, and Start reads GameState.instance, which Update then uses.
 */
using UnityEngine;
using System;

public class CameraRotation : MonoBehaviour
{
    public Ball ball;
    public Transform ballTransform;

    /// <summary>
    /// Seconds after a press before the camera starts following the mouse.
    /// </summary>
    private const float cameraRotationDelay = .2f;
    private const float cameraRotationSmooth = 1f;
    private const float maxRotationSpeed = 1420f;

    private bool mouseDragging;

    private float timeSinceScoreboard = 0f;
    public float scoreboardRotationSpeed = 5f;
    public float accelerationTimeScoreboardRotation = 3f;

    private MinigolfHUD hud;
    private GameState state;

    private Vector3 ballPositionScreenSpace = Vector3.zero;

    public float cameraRotationStart;
    public float cameraPolarRotationStart;

    CameraController cameraController;
    float initialRotationDegree;
    Camera camera;

    CameraArrow cameraArrow;

    private float currentCameraRotationDegrees;
    private float currentCameraRotationVelocity;

    private AnimationCurve easyIn = MathUtil.EasyIn;

    void Awake()
    {
        camera = Camera.main;
        hud = FindObjectOfType(typeof(MinigolfHUD)) as MinigolfHUD;
        cameraArrow = FindObjectOfType(typeof(CameraArrow)) as CameraArrow;
        ballTransform = ball.transform;
        cameraController = ball.cameraRef;
    }

    void Start()
    {
        state = GameState.instance;
    }
    
    void Update () {
        if (state.currentState == GameState.GameStateType.Scoreboard)
        {
            // Passing 0 makes the easing below start from rest.
            float targetCameraRotation = GetCameraRotationScoreboard(0f);
            if (targetCameraRotation != 0f)
            {
                // The value is a speed, so it is scaled by frame time.
                cameraController.RotatePolarAngles(targetCameraRotation * Time.deltaTime);
            }
        }
        else
        {
            // Resetting here makes each later scoreboard spin accelerate from zero again.
            timeSinceScoreboard = 0f;
            DoCameraRotation();
        }
    }

    float GetCameraRotationFromMouse()
    {
        Vector3 direction = Input.mousePosition - ballPositionScreenSpace;
        direction.Normalize();


        // Adds a quarter turn to the screen angle: a mouse directly below the ball gives
        // atan2(-1,0) = -π/2, plus π/2, so 0.
        float cameraRotationTarget = Mathf.Atan2(direction.y, direction.x) + Mathf.PI / 2f;

        return cameraRotationTarget;
    }

    void DoCameraRotation()
    {
        Vector3 mousePosition = Input.mousePosition;
        if (Input.GetMouseButtonDown(0) && Time.timeScale > 0.0f)
        {            
            if (!hud.IsMenu(mousePosition) && state.AllowCameraRotation())
            {
                cameraArrow.SetEnabled(true);

                mouseDragging = true;
                
                initialRotationDegree = GetCameraRotationFromMouse() * Mathf.Rad2Deg;
                currentCameraRotationDegrees = 0f;
                currentCameraRotationVelocity = 0f;
                
                //store the rotations
                cameraPolarRotationStart = cameraController.GetPolarAnglesRad();
                cameraRotationStart = Time.time + cameraRotationDelay;

                // The ball's screen position is captured once per press and is not refreshed
                // during the drag.
                ballPositionScreenSpace = camera.WorldToScreenPoint(ballTransform.position);

            }
        }
        else if (Input.GetMouseButton(0) && !ball.isBallAimingOrDragging())
        {
            float mouseDownTime = Time.time - cameraRotationStart;

            if (mouseDragging)
            {
                // While the delay runs, the reference angle and starting polar angle keep
                // following the mouse, so the camera does not jump once rotation begins.
                if (mouseDownTime < 0)
                {
                    // delay camera rotation until after delay is past
                    initialRotationDegree = GetCameraRotationFromMouse() * Mathf.Rad2Deg;
                    cameraPolarRotationStart = cameraController.GetPolarAnglesRad();
                }
                else
                {
                    float cameraRotationTarget = GetCameraRotationFromMouse() * Mathf.Rad2Deg;

                    // DeltaAngle gives the shortest signed difference across the wrap, so going
                    // from 170 to -170 degrees gives 20, negated to -20.
                    float targetRotationDif = -Mathf.DeltaAngle(initialRotationDegree, cameraRotationTarget);

                    // The ramp reaches 1 after 0.25 seconds of rotation; at 0.1 seconds it is 0.4.
                    // It scales a smoothing time that is at most one frame long.
                    float rampFactor = Mathf.Min(mouseDownTime * 4, 1f);

                    float smoothTime = rampFactor * Time.deltaTime;
                    currentCameraRotationDegrees = Mathf.SmoothDampAngle(
                        currentCameraRotationDegrees,
                        targetRotationDif,
                        ref currentCameraRotationVelocity,
                        smoothTime,
                        maxRotationSpeed);

                    // The smoothed offset is in degrees and is converted before it is added to the
                    // polar angle stored at the press.
                    cameraController.SetPolarAnglesRad(cameraPolarRotationStart + currentCameraRotationDegrees * Mathf.Deg2Rad);
                }
            }
        } else {
            // This also runs while the button is held but the ball is being aimed or dragged,
            // which ends the camera drag.
            mouseDragging = false;
            cameraArrow.SetEnabled(false);
        }
    }

    /// <summary>
    /// Before the acceleration time, with a start of 0, the result is t squared times the speed; t
    /// = 0.5 gives 1.25 at the default speed of 5. After that the full speed is returned. The timer
    /// advances after the value is computed.
    /// </summary>
    float GetCameraRotationScoreboard(float cameraRotation)
    {
        float cameraRotationTarget; 
        if (this.timeSinceScoreboard > accelerationTimeScoreboardRotation)
        {
            cameraRotationTarget = scoreboardRotationSpeed;
        }
        else
        {
            float t = easyIn.Evaluate(this.timeSinceScoreboard / accelerationTimeScoreboardRotation);
            cameraRotationTarget = Mathf.Lerp(cameraRotation, t * scoreboardRotationSpeed, t);
        }

        this.timeSinceScoreboard += Time.deltaTime;

        return cameraRotationTarget;
    }
}
