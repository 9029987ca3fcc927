/*
 * Pairs a transform with an initial rotation and an Axis; the constructor copies its three
 * arguments into the public fields.
 */
using UnityEngine;


[System.Serializable]
public class RotationFollowUnit
{
    public Transform unit;
    public float initRotation;
    public Axis axis;

    public RotationFollowUnit(Transform unit, float initRotation, Axis axis)
    {
        this.unit = unit;
        this.initRotation = initRotation;
        this.axis = axis;
    }
}
