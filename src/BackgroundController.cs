using UnityEngine;

public class BackgroundController : MonoBehaviour
{
    // Diamonds needed for the next background; having them shows the red ring.
    public int bgPrice = 10;
    public GameObject bgRedRing;

    public void ShowBGRedRing()
    {
        bgRedRing.SetActive(true);
    }
}
