/*
 * An empty component that gives GameController a vibro reference.
 */
using UnityEngine;

public class VibroController : MonoBehaviour
{
}
