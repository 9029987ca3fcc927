using UnityEngine;

/// <summary>
/// A transform turned by WaistRotator, with its rest angle.
/// </summary>
[System.Serializable]
public class RotateUnit
{
    public Transform unit;
    public float initRotation;
}
