/*
 * Turns each listed arm bone toward a target point, then pushes its elevation part of the way
 * toward 90 degrees before adding the arm's own rotation offset.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArmRotator : MonoBehaviour
{

    public List<ArmUnit> armUnitList;
    public float BlendFactor = 0.2f;
    private Vector3 vector;
    private float angle;
    private float deltaTheta;
    private float theta;

    public float FaceTarget(Vector3 targetPosition)
    {
        for(int i=0;i<armUnitList.Count;i++)
        {
            vector = (targetPosition - armUnitList[i].arm.position).ResetZ().AbsX();
            angle = Vector3.Angle(new Vector3(vector.x, 0, vector.z), vector);

            // Moves the angle BlendFactor of the way toward 90: at 30 degrees with a factor of
            // 0.2, deltaTheta is 12 and theta is 42.
            deltaTheta = (90 - angle) * BlendFactor;
            theta = angle + deltaTheta;

            armUnitList[i].arm.localRotation = Quaternion.Euler(new Vector3(0, 0, theta + armUnitList[i].initRotation));
        }
        // Returns the blend factor, not the computed angle.
        return BlendFactor;
    }
}
