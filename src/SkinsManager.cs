/*
 * Unlocks the entries of skins in list order, one for every pinatasForSkin (2) broken pinatas, and
 * keeps both the last unlocked index and the pinatas remaining in PlayerPrefs. Each broken pinata
 * decrements PinatasBeforeNextSkin, whose setter updates the slider. At 0 it unlocks the next skin
 * and restarts the count. SetSkins then spreads all unlocked skins over the current balls and
 * paddles, and a preview image shows the skin that comes next.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinsManager : MonoBehaviour
{
    public Slider skinsSlider;
    public Image nextBallImage;
    public Image nextPaddleImage;

    private int pinatasBeforeNextSkin;
    public GameObject nextSkinParticles;

    public GameController game;
    public List<Skin> skins = new List<Skin>();

    private int pinatasForSkin = 2;
    private int lastSkinNum = -1;
    public int LastSkinNum
    {
        get { return lastSkinNum; }
        // The cap tests the value already held, not the incoming one. With three skins, setting 2
        // stores 2, and from then on every assignment leaves it at 2. Each stored value is also
        // written to PlayerPrefs.
        set
        {
            if (lastSkinNum >= skins.Count - 1)
            {
                lastSkinNum = skins.Count - 1;
            }
            else
            {
                lastSkinNum = value;
            }
            PlayerPrefs.SetInt("lastSkinNum", lastSkinNum);
        }
    }

    public int PinatasBeforeNextSkin
    {
        get { return pinatasBeforeNextSkin; }
        // Setting 0 unlocks a skin inside SetSkinsSlider. That call sets the count back to
        // pinatasForSkin, which runs this setter once more.
        set
        {
            pinatasBeforeNextSkin = value;
            PlayerPrefs.SetInt("pinatasBeforeNextSkin", pinatasBeforeNextSkin);
            SetSkinsSlider();
        }
    }

    private int skinsSetted;

    void Awake()
    {
        // Seeds the keys on a first run, so Start reads -1 and 2 rather than PlayerPrefs' default
        // of 0.
        if (!PlayerPrefs.HasKey("lastSkinNum"))
        {

            PlayerPrefs.SetInt("lastSkinNum", -1);
            LastSkinNum = -1;
        }
        if (!PlayerPrefs.HasKey("pinatasBeforeNextSkin"))
        {
            PlayerPrefs.SetInt("pinatasBeforeNextSkin", pinatasForSkin);
            PinatasBeforeNextSkin = pinatasForSkin;
        }
    }

    public void ResetSkins()
    {

    }

    // Start is called before the first frame update
    void Start()
    {
        skinsSlider.maxValue = pinatasForSkin;
        LastSkinNum = PlayerPrefs.GetInt("lastSkinNum");
        PinatasBeforeNextSkin = PlayerPrefs.GetInt("pinatasBeforeNextSkin");
        Debug.Log(LastSkinNum);

        // The preview is shown only if a skin exists after the last unlocked one.
        if (skins.Count > LastSkinNum + 1)
        {
            if (skins[LastSkinNum +1].isBall)
            {
                nextBallImage.gameObject.SetActive(true);
                nextPaddleImage.gameObject.SetActive(false);
                nextBallImage.sprite = skins[LastSkinNum + 1].sprite;
            }
            else
            {
                nextBallImage.gameObject.SetActive(false);
                nextPaddleImage.gameObject.SetActive(true);
                nextPaddleImage.sprite = skins[LastSkinNum + 1].sprite;
            }
            Debug.Log(LastSkinNum + 1);
        }
        Debug.Log("last skin " + LastSkinNum);
        SetSkins();
    }

    void SetSkinsSlider()
    {

        // The slider counts pinatas already broken, so 1 remaining of 2 shows 1.
        skinsSlider.value = pinatasForSkin - pinatasBeforeNextSkin;
        if (pinatasBeforeNextSkin == 0)
        {
            GetNewSkin();
            PinatasBeforeNextSkin = pinatasForSkin;
        }
    }

    void GetNewSkin()
    {
        // When no further skin exists, the preview keeps its previous image.
        LastSkinNum++;
        if (skins.Count > LastSkinNum + 1)
        {
            if (skins[LastSkinNum + 1].isBall)
            {
                nextBallImage.gameObject.SetActive(true);
                nextPaddleImage.gameObject.SetActive(false);
                nextBallImage.sprite = skins[LastSkinNum + 1].sprite;
            }
            else
            {
                nextBallImage.gameObject.SetActive(false);
                nextPaddleImage.gameObject.SetActive(true);
                nextPaddleImage.sprite = skins[LastSkinNum + 1].sprite;
            }
        }
        nextSkinParticles.SetActive(false);
        nextSkinParticles.SetActive(true);

        SetSkins();
    }

    public void SetSkins()
    {
        // -1 means nothing is unlocked, so balls and paddles keep their current sprites.
        if (lastSkinNum < 0)
        {
            return;
        }
        if (lastSkinNum >= skins.Count)
        {
            return;
        }

        Debug.Log("Last skin " + lastSkinNum + " skins count " + skins.Count);

        List<BallController> balls = game.balls.balls;
        List<PaddleController> paddles = game.paddles.paddles;
        Debug.Log("paddles count " + paddles.Count);

        // Every ball and paddle is cleared first, so each unlocked skin is assigned again from
        // scratch.
        foreach (var ball in balls)
        {
            ball.hasSkin = false;
            ball.rend.sprite = null;
        }
        foreach (var paddle in paddles)
        {
            paddle.hasSkin = false;
            paddle.rend.sprite = null;
        }

        // Unlocked skins go out in index order, each to the first ball or paddle without one, and
        // a skin with no free target is not shown. With skins [ball, paddle, ball] all unlocked,
        // one ball and two paddles: skin 0 goes to the ball, skin 1 to the first paddle, and skin
        // 2 finds no free ball.
        for (int j = -1; j <= LastSkinNum; ++j)
        {
            if (j < 0)
            {
                continue;
            }
            Debug.Log("skin " + j + " is ball " + skins[j].isBall);
            if (skins[j].isBall)
            {
                Debug.Log("setting skin " + j);
                foreach (var ball in balls)
                {
                    if (!ball.hasSkin)
                    {
                        ball.rend.sprite = skins[j].sprite;
                        ball.hasSkin = true;
                        skinsSetted++;
                        break;
                    }
                }
            }
            else
            {
                foreach (var paddle in paddles)
                {
                    Debug.Log("setting paddles " + paddle.hasSkin);
                    if (!paddle.hasSkin)
                    {
                        paddle.rend.sprite = skins[j].sprite;
                        paddle.hasSkin = true;
                        skinsSetted++;
                        break;
                    }
                }
            }
        }
    }
}
