/*
 * A ScriptableObject that holds the sprites for the driving HUD buttons and one WheelCollider
 * reference, all assigned in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class SmartAssets : ScriptableObject
{
    [Header("HUD ELEMENTS")]
    public Sprite gasButtonSprite;
    public Sprite brakeButtonSprite;
    public Sprite steerRightSprite;
    public Sprite steerLeftButtonSprite;

    [Header("SOMETHING ELSE")]
    public WheelCollider leftWheelCollider;
}
