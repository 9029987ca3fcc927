using System;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// CameraMode.FollowTarget_Point: the camera follows the target, y clamped to yMin..yMax.
    /// </summary>
    [Serializable]
    public class CameraMoveToPlayerConfig
    {
        public float orthogMin;
        public float orthogMax;
        public float yMin;
        public float yMax;
        public float speedLerp;
    }

    /// <summary>
    /// CameraMode.FollowTarget_Area: the camera moves when the target leaves the band given in
    /// fractions of the screen, its centre kept inside worldArea.
    /// </summary>
    [Serializable]
    public class FollowTarget_AreaConfig
    {
        public float limitArea_XminPercent;
        public float limitArea_XmaxPercent;
        public float limitArea_YminPercent;
        public float limitArea_YmaxPercent;
        public Rect worldArea;
        public float speedLerp;
    }

    [Serializable]
    public class CameraShakeConfig
    {
        public float shakeAmount;
        public float decreaseFactor;
        public float shakeTime;
    }

    [Serializable]
    public class ZoomConfig
    {
        public float sideLength;
        public float orthogMin;
        public float orthogMax;
        public float positionMin;
        public float positionMax;
        public float zoomSpeed;
        public float timeScale;
        public float zoomTime;
    }
}
