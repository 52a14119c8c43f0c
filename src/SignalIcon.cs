/*
 * Serializable set of signal strength sprites, from one bar up to full bars.
 */
using UnityEngine;

[System.Serializable]
public class SignalIcon
{
    public Sprite OneBarImg;
    public Sprite TwoBarsImg;
    public Sprite ThreeBarsImg;
    public Sprite FullBarsImg;
}
