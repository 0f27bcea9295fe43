/*
 * Reuses a fixed set of pinata objects in rotation. Each Appear advances to the next entry in
 * pinatas, resets its amount, position, rotation and velocity, and decides whether it carries a
 * collectable. The start point is also where PinataController steers a pinata back after it hits a
 * wall.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PinataManager : MonoBehaviour
{
    public GameController game;
    public Collection collection;
    public List<GameObject> pinatas;
    private int pinatasTotal = 0;
    public GameObject pinataText;
    public Text amountText;

    public Vector2 startPosition;

    public GameObject currentPinata;

    // Start is called before the first frame update
    void Start()
    {
        // Centred at x = 0, halfway between the top and bottom walls.
        startPosition = new Vector2(0, (game.paddles.topWall.position.y + game.paddles.bottomWall.position.y) / 2);
    }

    public void Appear(int _amount)
    {
        if (currentPinata == null)
        {
            currentPinata = pinatas[0];
        }
        else
        {
            // Wraps around: with three pinatas, the one after index 2 is index 0.
            currentPinata = pinatas[(pinatas.IndexOf(currentPinata) + 1) % pinatas.Count];
        }
        // The Amount setter also refreshes the pinata's label, so the new value shows at once.
        currentPinata.GetComponent<PinataController>().Amount = _amount;
        currentPinata.GetComponent<PinataController>().baseAmount = _amount;
        currentPinata.transform.position = startPosition;
        currentPinata.transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        currentPinata.transform.rotation = Quaternion.identity;
        // A random unit 3D vector cut down to 2D, so the starting speed is at most 1.
        currentPinata.GetComponent<Rigidbody2D>().velocity = UnityEngine.Random.onUnitSphere;

        game.audioc.PlaySound("pinjata_appear");

        pinatasTotal++;

        // A pinata carries a collectable when its amount exceeds 1000 or on every second
        // appearance (the 2nd, 4th and so on). Random.Range excludes its upper bound, so the index
        // stays inside a non-empty collection.
        if (_amount > 1000 || pinatasTotal % 2 == 0)
        {
            currentPinata.GetComponent<PinataController>().collectable = UnityEngine.Random.Range(0, collection.collectables.Count);
            currentPinata.GetComponent<PinataController>().collectableImage.gameObject.SetActive(true);
            currentPinata.GetComponent<PinataController>().collectableImage.sprite = collection.collectables[currentPinata.GetComponent<PinataController>().collectable];
        }
        else
        {
            currentPinata.GetComponent<PinataController>().collectableImage.gameObject.SetActive(false);
            currentPinata.GetComponent<PinataController>().collectable = -1;
        }
    }

}
