/*
 * A serializable pairing of a sprite with an isBall flag.
 */
using System;
using UnityEngine;

[Serializable]
public class Skin
{
    public bool isBall;
    public Sprite sprite;
}
