/*
 * Keeps the arena's four Wall objects and every spawned paddle, and turns ball alarms into paddle
 * moves. Other code queues a crossing point per wall through AddPaddleAlarm. LateUpdate then hands
 * each non-empty queue to its wall, which picks the paddle that owns the crossing's segment.
 * Paddle speed comes from two shared values that PaddleController reads: tween time is reaction
 * divided by Energy. Energy drains every frame and rises with taps, and its setter also drives the
 * energy slider, the percentage text, the moving-lines animation and the tap hint.
 */
using System.Collections.Generic;
using UnityEngine;

public class PaddleManager : MonoBehaviour
{

    public UpgradesPanel upgradesPanel;

    public Animator movingLinesAnimator;
    public CanvasGroup movingLinesCanvasGroup;

    public GameObject energyParticles;

    public GameController game;

    public GameObject tapText;
    public List<PaddleController> paddles;
    public GameObject paddlePrefab;

    public Transform leftWall;
    public Transform rightWall;
    public Transform topWall;
    public Transform bottomWall;

    public Wall left;
    public Wall right;
    public Wall top;
    public Wall bottom;

    private float horizontalDistance;
    private float verticalDistance;

    private int nextWall;
    private string[] wallRotator = { "left", "right", "top", "bottom" };
    private float paddleHalfSize = 0.4f;

    public float reaction = 1;

    private float reactionStep = 0.01f;
    private float energy = 1;
    /// <summary>
    /// The setter clamps to 0.8..2 before updating the UI. At full energy the lerp factor (energy -
    /// 0.8) / 2 only reaches 0.6, so the lines' speed spans 0.5..1.1 and their alpha 0..0.3. For
    /// energy 1.25 the text reads "125%" and the slider value is 0.55.
    /// </summary>
    public float Energy
    {
        get
        {
            return energy;
        }
        set
        {
            energy = Mathf.Clamp(value, 0.8f, 2);
            upgradesPanel.energySlider.value = energy - 0.7f;
            upgradesPanel.energyText.text = string.Format("{0:0}%", energy * 100);
            movingLinesAnimator.speed = Mathf.Lerp(0.5f, 1.5f, (energy - 0.8f) / 2);
            movingLinesCanvasGroup.alpha = Mathf.Lerp(0, 0.5f, (energy - 0.8f) / 2);
            // The tap hint shows only while energy is below 0.9, close to the 0.8 floor.
            if (energy < 0.9f)
            {
                tapText.SetActive(true);
            }
            else
            {
                tapText.SetActive(false);
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Distances must be measured first, since each wall's span goes into its constructor.
        // Walls sit slightly inside their transforms: 0.16 on the sides, 0.12 at the top and 0.11
        // at the bottom. Side walls span bottom to top in y, and the others span left to right in
        // x. AddPaddle and LateUpdate use the Wall objects built here.
        SetWallDistances();
        left = new Wall(true, leftWall.position + Vector3.right * 0.16f, verticalDistance, bottomWall.position.y, topWall.position.y);
        right = new Wall(true, rightWall.position - Vector3.right * 0.16f, verticalDistance, bottomWall.position.y, topWall.position.y);
        top = new Wall(false, topWall.position - Vector3.up * 0.12f, horizontalDistance, leftWall.position.x, rightWall.position.x);
        bottom = new Wall(false, bottomWall.position + Vector3.up * 0.11f, horizontalDistance, leftWall.position.x, rightWall.position.x);

    }

    // Update is called once per frame
    private void Update()
    {
        // Drains 0.02 energy per second, so without taps a drop from the cap of 2 to the floor of
        // 0.8 takes 60 seconds.
        DownEnergy(Time.deltaTime * 0.02f);
    }

    /// <summary>
    /// Running after every Update of the frame lets all alarms queued during that frame be handled
    /// in one batch per wall.
    /// </summary>
    private void LateUpdate()
    {
        if (left.alarms.Count > 0)
        {
            ProcessPaddleAlarms(left);
        }
        if (right.alarms.Count > 0)
        {
            ProcessPaddleAlarms(right);
        }
        if (top.alarms.Count > 0)
        {
            ProcessPaddleAlarms(top);
        }
        if (bottom.alarms.Count > 0)
        {
            ProcessPaddleAlarms(bottom);
        }
    }

    /// <summary>
    /// Wall names here carry the "Wall" suffix, and any other name is dropped silently. Each alarm
    /// is stored as the pair [crossPoint, ballPosition].
    /// </summary>
    public void AddPaddleAlarm(string wall, Vector2 crossPoint, Vector2 ballPosition)
    {
        switch (wall)
        {
            case "LeftWall":
                left.alarms.Add(new Vector2[] { crossPoint, ballPosition });
                break;
            case "RightWall":
                right.alarms.Add(new Vector2[] { crossPoint, ballPosition });
                break;
            case "TopWall":
                top.alarms.Add(new Vector2[] { crossPoint, ballPosition });
                break;
            case "BottomWall":
                bottom.alarms.Add(new Vector2[] { crossPoint, ballPosition });
                break;
        }
    }

    private void ProcessPaddleAlarms(Wall wall)
    {
        // Returning here skips the Clear below, so alarms on a wall with no paddles stay queued
        // and are replayed once a paddle is added.
        if (wall.paddles.Count == 0)
        {
            return;
        }
        foreach (var alarm in wall.alarms)
        {
            // Side walls place paddles along y and top/bottom walls along x, so only that
            // component of the crossing point is used.
            if (wall.isVertical)
            {
                wall.MovePaddle(alarm[0].y, alarm[1]);
            }
            else
            {
                wall.MovePaddle(alarm[0].x, alarm[1]);
            }
        }
        wall.alarms.Clear();
    }

    private void SetWallDistances()
    {
        horizontalDistance = Vector2.Distance(leftWall.position, rightWall.position);
        verticalDistance = Vector2.Distance(topWall.position, bottomWall.position);
    }

    /// <summary>
    /// Takes the lowercase names from wallRotator, unlike AddPaddleAlarm. The paddle joins paddles
    /// before placement, so an unknown name leaves it in the list at the prefab's position, on no
    /// wall.
    /// </summary>
    public void AddPaddle(string wall)
    {
        GameObject paddle = Instantiate(paddlePrefab);
        paddle.GetComponent<PaddleController>().manager = this;
        paddles.Add(paddle.GetComponent<PaddleController>());
        paddle.SetActive(true);
        switch (wall)
        {
            case "left":

                left.AddPaddle(paddle);
                break;
            case "right":

                right.AddPaddle(paddle);
                break;
            case "top":
                // Top and bottom paddles are turned 90 degrees to lie along their wall.
                paddle.transform.rotation = Quaternion.Euler(0, 0, 90);
                top.AddPaddle(paddle);
                break;
            case "bottom":
                paddle.transform.rotation = Quaternion.Euler(0, 0, 90);
                bottom.AddPaddle(paddle);
                break;
            default:
                break;
        }
    }
    
    /// <summary>
    /// Walls fill in turn left, right, top, bottom, so the fifth paddle goes back to the left wall.
    /// Skins are reapplied so the new paddle can receive an unlocked paddle skin.
    /// </summary>
    public void AddPaddle()
    {
        string wall = wallRotator[nextWall];
        AddPaddle(wall);
        nextWall = (nextWall + 1) % wallRotator.Length;
        game.skins.SetSkins();
    }

    public void AddReaction()
    {
        // Lower reaction means shorter paddle tweens, down to a floor of 0.1. For example,
        // reaction 0.5 at energy 1.25 gives a 0.4 s move.
        reaction -= reactionStep;
        if (reaction < 0.1f)
        {
            reaction = 0.1f;
        }
    }

    public void UpEnergy()
    {
        // Goes through the Energy setter, so a tap at the cap of 2 adds nothing.
        Energy += 0.1f;
        // The particles move to the tap's world point, pushed 20 along z, and are then switched
        // off and on to replay.
        energyParticles.transform.position = game.cam.ScreenToWorldPoint(Input.mousePosition) + Vector3.forward * 20;
        energyParticles.SetActive(false);
        energyParticles.SetActive(true);
        game.audioc.PlaySound("tap");
    }

    private void DownEnergy(float amount)
    {
        Energy -= amount;
    }
}
