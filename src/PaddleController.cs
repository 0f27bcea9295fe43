using UnityEngine;

public class PaddleController : MonoBehaviour
{
    public PaddleManager manager;

    public bool isVertical = false;

    private float lastTargetCoord = 0;

    public Animator anim;

    public GameObject hitPatricles;

    public SpriteRenderer rend;

    public bool hasSkin = false;

    public void MoveTo(float coord)
    {
        // A new tween starts when none is running on this paddle, or for the same target again, so
        // a different target that arrives mid-move is dropped.
        if (!LeanTween.isTweening(this.gameObject) || Mathf.Approximately(coord, lastTargetCoord))
        {
            lastTargetCoord = coord;
            if (isVertical)
            {
                // Duration is reaction / Energy; Energy is never below 0.8, so there is no
                // division by zero. With reaction 1 and energy 2, the move takes 0.5 s.
                LeanTween.moveY(this.gameObject, coord, manager.reaction / manager.Energy);
            }
            else
            {
                LeanTween.moveX(this.gameObject, coord, manager.reaction / manager.Energy);
            }
        }
    }

    public void HitByBall(Vector2 coord)
    {
        hitPatricles.transform.position = coord;
        // Turning the object off and on restarts the particle effect at the new hit point.
        hitPatricles.SetActive(false);
        hitPatricles.SetActive(true);
        anim.SetTrigger("Hit");
        manager.game.audioc.PlaySound("ball_hit_paddle");
    }

}
