using System.Collections.Generic;
using UnityEngine;

public class BallManager : MonoBehaviour
{
    public GameObject ballPrefab;
    public Animator cameraShakeAnimator;
    public List<BallController> balls;

    // Every ball flies at this speed; AddSpeed raises it from the base by a fixed step.
    public float Speed = 3f;
    private float speedStep = 0.1f;

    public void AddBall()
    {
        GameObject ball = Instantiate(ballPrefab);
        ball.transform.position = transform.position;
        ball.GetComponent<BallController>().manager = this;
        balls.Add(ball.GetComponent<BallController>());
    }

    public void AddSpeed()
    {
        Speed += speedStep;
    }
}
