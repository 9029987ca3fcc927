/*
 * Each frame, drives one world Euler axis of every listed unit from this object's world rotation
 * on a chosen axis. The parent's offset from its stored rest angle is added to each unit's own
 * rest angle, so units keep their relative poses while turning together. The unit's other two axes
 * are read from its current rotation and passed back through as they read. RotationFollowUnit
 * supplies the per-unit transform, axis and rest angle; nothing is cached between frames, so edits
 * to the list take effect on the next Update.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using ZendaRa.StrategyGameKit;
using Random = UnityEngine.Random;


/// <summary>
/// Each frame, sets a chosen axis of every listed unit to its own initRotation plus the parent's
/// offset from initRotation on one axis.
/// </summary>
public class RotationFollower : MonoBehaviour {


    /// <summary>
    /// Rest angle of this object on the chosen axis, in degrees; when the parent's angle equals it,
    /// every unit sits at its own initRotation.
    /// </summary>
    [Header("爸爸初始旋转")]
    public float initRotation;
    /// <summary>
    /// Which of this transform's world Euler angles is read each frame.
    /// </summary>
    [Header("爸爸轴")]
	public Axis axis;
    /// <summary>
    /// Each entry names its own target transform, the axis of that transform to drive, and its rest
    /// angle.
    /// </summary>
    [Header("旋转单位列表")]
    public List<RotationFollowUnit> RotationFollowUnitList;

    private void Update()
    {
        // Entries are processed independently in list order; an empty list makes Update do
        // nothing.
        for (int i = 0; i < RotationFollowUnitList.Count; i++)
        {
            // The outer switch picks the parent axis to read; the inner switch picks the unit axis
            // to write, giving nine combinations.
            switch (axis)
            {
                case Axis.X:
                    switch (RotationFollowUnitList[i].axis)
                    {
                        case Axis.X:
                            // The offset is added to the unit's own initRotation. With parent x
                            // at 30 and initRotation 10, a unit whose initRotation is 5 stands at 25.
                            RotationFollowUnitList[i].unit.rotation = Quaternion.Euler(RotationFollowUnitList[i].initRotation + (this.transform.rotation.eulerAngles.x - initRotation), RotationFollowUnitList[i].unit.rotation.eulerAngles.y, RotationFollowUnitList[i].unit.rotation.eulerAngles.z);
                            break;
                        case Axis.Y:
                            // In this cross-axis case the parent's x offset turns the unit about
                            // its world y axis: parent x 40, initRotation 30 and unit rest 90 give
                            // y 100.
                            RotationFollowUnitList[i].unit.rotation = Quaternion.Euler(RotationFollowUnitList[i].unit.rotation.eulerAngles.x, RotationFollowUnitList[i].initRotation + (this.transform.rotation.eulerAngles.x - initRotation), RotationFollowUnitList[i].unit.rotation.eulerAngles.z);
                            break;
                        case Axis.Z:
                            RotationFollowUnitList[i].unit.rotation = Quaternion.Euler(RotationFollowUnitList[i].unit.rotation.eulerAngles.x, RotationFollowUnitList[i].unit.rotation.eulerAngles.y, RotationFollowUnitList[i].initRotation + (this.transform.rotation.eulerAngles.x - initRotation));
                            break;
                    }
                    break;
                // This is the same three-way pattern, reading the parent's world y angle instead.
                case Axis.Y:
                    switch (RotationFollowUnitList[i].axis)
                    {
                        case Axis.X:
                            RotationFollowUnitList[i].unit.rotation = Quaternion.Euler(RotationFollowUnitList[i].initRotation + (this.transform.rotation.eulerAngles.y - initRotation), RotationFollowUnitList[i].unit.rotation.eulerAngles.y, RotationFollowUnitList[i].unit.rotation.eulerAngles.z);
                            break;
                        case Axis.Y:
                            RotationFollowUnitList[i].unit.rotation = Quaternion.Euler(RotationFollowUnitList[i].unit.rotation.eulerAngles.x, RotationFollowUnitList[i].initRotation + (this.transform.rotation.eulerAngles.y - initRotation), RotationFollowUnitList[i].unit.rotation.eulerAngles.z);
                            break;
                        case Axis.Z:
                            RotationFollowUnitList[i].unit.rotation = Quaternion.Euler(RotationFollowUnitList[i].unit.rotation.eulerAngles.x, RotationFollowUnitList[i].unit.rotation.eulerAngles.y, RotationFollowUnitList[i].initRotation + (this.transform.rotation.eulerAngles.y - initRotation));
                            break;
                    }
                    break;
                // This is the same three-way pattern, reading the parent's world z angle instead.
                case Axis.Z:
                    switch (RotationFollowUnitList[i].axis)
                    {
                        case Axis.X:
                            RotationFollowUnitList[i].unit.rotation = Quaternion.Euler(RotationFollowUnitList[i].initRotation + (this.transform.rotation.eulerAngles.z - initRotation), RotationFollowUnitList[i].unit.rotation.eulerAngles.y, RotationFollowUnitList[i].unit.rotation.eulerAngles.z);
                            break;
                        case Axis.Y:
                            RotationFollowUnitList[i].unit.rotation = Quaternion.Euler(RotationFollowUnitList[i].unit.rotation.eulerAngles.x, RotationFollowUnitList[i].initRotation + (this.transform.rotation.eulerAngles.z - initRotation), RotationFollowUnitList[i].unit.rotation.eulerAngles.z);
                            break;
                        case Axis.Z:
                            RotationFollowUnitList[i].unit.rotation = Quaternion.Euler(RotationFollowUnitList[i].unit.rotation.eulerAngles.x, RotationFollowUnitList[i].unit.rotation.eulerAngles.y, RotationFollowUnitList[i].initRotation + (this.transform.rotation.eulerAngles.z - initRotation));
                            break;
                    }
                    break;
            }
        }
    }
}
