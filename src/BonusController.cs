/*
 * Hides the random bonus button, which the scene also creates hidden.
 */
using UnityEngine;

public class BonusController : MonoBehaviour
{
    public GameObject randomBonusButton;

    public void HideRandomBonusButton()
    {
        randomBonusButton.SetActive(false);
    }
}
