using UnityEngine;

public class BallController : MonoBehaviour
{
    public BallManager manager;
    public GameController game;

    public SpriteRenderer rend;
    public bool hasSkin = false;

    private Rigidbody2D rb;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // A diagonal start, so the ball visits every wall.
        float angle = (Random.Range(0, 4) * 90 + Random.Range(20f, 70f)) * Mathf.Deg2Rad;
        rb.velocity = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * manager.Speed;
        RaisePaddleAlarm();
    }

    void Update()
    {
        // Keeps the ball at the current speed, which speed upgrades raise.
        rb.velocity = rb.velocity.normalized * manager.Speed;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        Vector2 point = collision.GetContact(0).point;
        if (collision.gameObject.GetComponent<PaddleController>() != null)
        {
            collision.gameObject.GetComponent<PaddleController>().HitByBall(point);
        }
        if (collision.gameObject.GetComponent<PinataController>() != null)
        {
            collision.gameObject.GetComponent<PinataController>().HitByBall(point);
        }
        // The bounce has already turned the ball, so the alarm is for its new path.
        RaisePaddleAlarm();
    }

    /// <summary>
    /// Tells the paddles which wall the ball's path crosses next, where, and from where.
    /// </summary>
    private void RaisePaddleAlarm()
    {
        PaddleManager paddles = game.paddles;
        Vector2 position = transform.position;
        Vector2 direction = rb.velocity.normalized;

        Transform wallX = direction.x < 0 ? paddles.leftWall : paddles.rightWall;
        Transform wallY = direction.y < 0 ? paddles.bottomWall : paddles.topWall;
        float timeX = direction.x != 0 ? (wallX.position.x - position.x) / direction.x : float.MaxValue;
        float timeY = direction.y != 0 ? (wallY.position.y - position.y) / direction.y : float.MaxValue;

        Transform wall = timeX < timeY ? wallX : wallY;
        Vector2 crossPoint = position + direction * Mathf.Min(timeX, timeY);
        paddles.AddPaddleAlarm(wall.name, crossPoint, position);
    }
}
