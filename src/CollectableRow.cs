/*
 * Only holds references for one collection row and has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectableRow : MonoBehaviour
{
    public int index;
    public Image image;
    public Text countText;
    public Button sellButton;
}
