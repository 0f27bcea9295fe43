/*
 * A breakable target whose Amount counts down as a ball or a tap hits it. Each hit scores once and
 * removes ScorePerHit times the booster. When Amount first reaches 0, Disappear gives the reward,
 * shows any carried collectable and counts toward the next skin. A frame later it plays death
 * particles and parks the pinata far off-screen until PinataManager brings it back.
 */
using UnityEngine;
using UnityEngine.UI;

public class PinataController : MonoBehaviour
{
    public PinataManager manager;

    public GameObject deathParticles;

    public Text amountText;

    public GameObject tapParticles;

    public GameObject hitPatricles;

    public Animator anim;

    public Image collectableImage;
    

    private int amount = 20;
    public int Amount
    {
        get
        {
            return amount;
        }
        set
        {
            // A pinata already at 0 has broken; hits before it is moved away break it no more.
            bool isBroken = amount <= 0;
            amount = value;
            if (amount <= 0)
            {
                amount = 0;
                if (!isBroken)
                {
                    Disappear();
                }
            }
            amountText.text = manager.game.upgrades.FormatToK(amount);
        }
    }

    public int baseAmount;

    /// <summary>
    /// -1 means no collectable; PinataManager sets this on each appearance.
    /// </summary>
    public int collectable = -1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Wall"))
        {
            // Bouncing off a wall pushes it back toward the start point at 30% of the offset. From
            // (2, 1) with the start at (0, 0), the new velocity is (-0.6, -0.3).
            GetComponent<Rigidbody2D>().velocity = (manager.startPosition - (Vector2)transform.position) * 0.3f;
        }
    }

    public void Hit()
    {
        // Score is counted before the amount drops, so the breaking hit scores too.
        manager.game.IncScore();

        Amount -= manager.game.ScorePerHit * manager.game.scorePerHitBooster;

    }

    public void HitByBall(Vector2 coord)
    {
        anim.SetTrigger("Hit");
        hitPatricles.transform.position = coord;
        hitPatricles.SetActive(false);
        hitPatricles.SetActive(true);
        Hit();
    }

    private void Disappear()
    {

        if (collectable >= 0)
        {
            FindObjectOfType<Collection>().ShowNewCollectablePanel(collectable);
        }


        // The bonus is a third of the starting amount with integer division, so 20 gives 6.
        manager.game.Score += baseAmount / 3;
        // The move waits about one frame, so the particles appear where the pinata broke before it
        // is sent to y = 1000.
        LeanTween.delayedCall(Time.deltaTime, () =>
        {
            deathParticles.transform.position = transform.position;
            deathParticles.SetActive(false);
            deathParticles.SetActive(true);
            transform.position = Vector2.up * 1000;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        });
        manager.game.skins.PinatasBeforeNextSkin--;
        Debug.Log("disappiaring");
        manager.game.audioc.PlaySound("pinjata_disappear");
    }

    private void OnMouseDown()
    {
        Hit();
        tapParticles.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        tapParticles.SetActive(false);
        tapParticles.SetActive(true);
    }


}
