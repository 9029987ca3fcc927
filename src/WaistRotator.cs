/*
 * Rotates a list of transforms about Z toward an aim target. Init sizes the per-unit arrays to
 * RotateUnitList and starts at each unit's initRotation. FaceTarget or ReturnInitRotation set the
 * targets, and Update eases each unit halfway toward its target every frame while the character is
 * alive.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using System.Collections.Generic;

public class WaistRotator : MonoBehaviour
{
    public List<RotateUnit> RotateUnitList;

    Vector3 vector;
    float angle;

    float deltaTheta;
    float theta;

    Character character;

    public float BlendFactor;


    public float[] targetRotation;
    public float[] lerpRotation;


    public void Init(Character character)
    {
        this.character = character;

        targetRotation = new float[RotateUnitList.Count];
        lerpRotation = new float[RotateUnitList.Count];

	    for (int i = 0; i < RotateUnitList.Count; i++)
	    {
		    lerpRotation[i] = RotateUnitList[ i ].initRotation;
	    }

        ReturnInitRotation();
    }

    public float FaceTarget(Vector3 targetPosition)
    {
        vector = (targetPosition - character.AimPoint).AbsX().ResetZ();

        for (int i = 0; i < RotateUnitList.Count; i++)

        {
            // This is the angle in degrees between the vector and its X/Z projection. For example,
            // (1,1,0) gives 45. BlendFactor then pushes it toward 90: with factor 0.5, theta is 45
            // + 22.5 = 67.5.
            angle = Vector3.Angle(new Vector3(vector.x, 0f, vector.z), vector);

            deltaTheta = (90 - angle) * BlendFactor;
            theta = angle + deltaTheta;

            theta *= 1f;

            // Every unit gets the same theta, offset by its own initRotation.
            targetRotation[i] = theta + RotateUnitList[i].initRotation;
        }

        return BlendFactor;
    }

    public void ReturnInitRotation()
    {
        for (int i = 0; i < RotateUnitList.Count; i++)
        {
            targetRotation[i] = RotateUnitList[i].initRotation;
        }
    }

    void Update()
    {
        if (character != null && !character.IsDead)
        {
            for (int i = 0; i < RotateUnitList.Count; i++)
            {
                // A factor of 0.5 halves the remaining gap each frame. For example, going from 0
                // toward 60 gives 30, then 45, then 52.5.
                lerpRotation[i] = Mathf.Lerp(lerpRotation[i], targetRotation[i], 0.5f);
                RotateUnitList[i].unit.localRotation = Quaternion.Euler(new Vector3(0f, 0f, lerpRotation[i]));
            }
        }
    }
}
