/*
 * Drives an orthographic camera in one of several modes chosen at run time: point following with
 * eased zoom, screen-edge area following that depends on the game mode, random shake, and
 * two-subject zoom that also eases the time scale. SetCameraMode, SetSceneZoom and the shake
 * helpers set cameraMode along with the target, orthSize, boundary deltas or shake state.
 * LateUpdate reads that state every frame to move the camera and ease its size. The shake and zoom
 * coroutines switch back to FollowTarget_Point after their configured time. Update separately
 * sends the normalised zoom level and the camera x to BackGroundManager, even while PauseMove has
 * frozen LateUpdate.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using ZendaRa.StrategyGameKit;

namespace ZendaRa
{
    /// <summary>
    /// 摄像机移动脚本
    /// </summary>
    public class CameraMove : MonoBehaviour
    {
        /// <summary>
        /// Awake assigns it, so a CameraMove that wakes later replaces an earlier one. Any
        /// instance's OnDestroy sets it back to null.
        /// </summary>
        public static CameraMove Instance; //单例
        /// <summary>
        /// Only LateUpdate checks this flag. Update keeps driving the background, and pending
        /// coroutines still change the mode while the camera is paused.
        /// </summary>
        private bool pause;                //暂停摄像机移动（游戏结束使用）

        /// <summary>
        /// Written by SetCameraMode, SetSceneZoom and StartZoom. LateUpdate switches on it every
        /// frame.
        /// </summary>
        private CameraMode cameraMode;                      //摄像机移动类型
        private Vector2 screenLimitation;                   //摄像机画面边界
        /// <summary>
        /// Entry 0 is read in GameMode.Teddy and entry 1 in GameMode.Endless. SetCameraMode
        /// overwrites each entry's worldArea x and width from the aspect ratio before use.
        /// </summary>
        public FollowTarget_AreaConfig[] followTarget_AreaConfig;  //CameraMode.FollowTarget_Area
        public CameraMoveToPlayerConfig moveToPlayerConfig;        //CameraMode.FollowTarget_Point
        public CameraShakeConfig smallCameraShakeConfig;           //小震动（子弹击碎泰迪熊）
        public CameraShakeConfig bigCameraShakeConfig;             //大震动（第三颗子弹爆炸）
        public ZoomConfig zoomConfig;                              //CameraMode.Zoom

        /// <summary>
        /// Set by SetCameraMode for FollowTarget_Point, FollowTarget_Area and Zoom. When a shake
        /// ends, the coroutine passes it back unchanged.
        /// </summary>
        private Transform targetTransform;                  //摄像机跟随目标
        private Transform opponentTransform;                //对手位置（CameraMode.Zoom）
        private Vector3 cameraPosition;                     //摄像机位置
        private Vector3 targetScreenPosition;               //跟随目标在屏幕空间的位置（CameraMode.FollowTarget_Area）
        /// <summary>
        /// These four offsets are set by SetCameraMode from the orthographic size at that moment.
        /// Each is the distance between the camera and the target when the target sits exactly on
        /// the matching screen-percent boundary.
        /// </summary>
        private float leftDelta;     //摄像机跟随区域左方向增量（CameraMode.FollowTarget_Area）
        private float rightDelta;    //摄像机跟随区域右方向增量（CameraMode.FollowTarget_Area）
        private float upDelta;       //摄像机跟随区域上方向增量（CameraMode.FollowTarget_Area）
        private float downDelta;     //摄像机跟随区域下方向增量（CameraMode.FollowTarget_Area）

        private float positionCache;    //坐标位置缓存

        private Camera mainCamera;                      //摄像机
        private float cameraPositionZ;                  //摄像机坐标Z轴始终保持处于初始状态
        /// <summary>
        /// The size that LateUpdate eases mainCamera.orthographicSize toward in point, zoom and
        /// scene-zoom modes.
        /// </summary>
        private float orthSize;                         //目标正交投影尺寸
        private float orthFractor;                      //正交投影转换系数
        private Vector3 shakeStartPosition;             //摄像机震动开始时的位置
        /// <summary>
        /// LateUpdate counts this down by deltaTime times decreaseFactor, and the camera shakes
        /// only while it is above zero.
        /// </summary>
        private float shakeTime;                        //震动时间
        private Vector3 shakeShift;                     //摄像机震动偏移量
        private CameraShakeConfig cameraShakeConfig;    //摄像机震动配置文件

        private float screenWidthInWorld;   //屏幕在世界中的宽度
        private float screenHeightInWorld;  //屏幕在世界中的高度
        /// <summary>
        /// In point-follow mode the camera sits this many world units to the right of the target,
        /// so the target appears left of centre.
        /// </summary>
        private float goldDividingLine;     //人物对齐点

        private void Awake()
        {
            Instance = this;
            mainCamera = GetComponent<Camera>();
            // The starting depth is kept so that point and zoom modes can rebuild positions
            // without changing z.
            cameraPositionZ = transform.localPosition.z;  //获取摄像机初始情况下的Z
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y,
                cameraPositionZ);
            // An orthographic size is half the view height, and the view width is 2 * size * width
            // / height. So sceneLength * orthFractor gives the size whose view is exactly
            // sceneLength wide. Example: at 1920x1080 the factor is 0.28125, and a length of 20
            // gives size 5.625.
            orthFractor = (float) Screen.height / Screen.width * 0.5f;  //屏幕宽高比转正交大小比例的比例因子

            // Computed once from the starting size and aspect. Later zooming updates neither these
            // values nor screenLimitation.
            screenHeightInWorld = 2f * mainCamera.orthographicSize;
            screenWidthInWorld = screenHeightInWorld * mainCamera.aspect;
            goldDividingLine = 1.5f;
            // The x range of the starting view, inset 0.5 on each side. Example: camera at x 0
            // with size 5 and aspect 16/9 gives a width of 17.78 and limits of (-8.39, 8.39).
            screenLimitation = new Vector2(transform.position.x - screenWidthInWorld / 2f +0.5f, transform.position.x + screenWidthInWorld / 2f -0.5f);
            pause = false;
        }

        private void OnDestroy()
        {
            Instance = null;
        }


        public CameraMode CameraMode
        {
            get { return cameraMode; }
        }

        public Vector2 ScreenLimitation
        {
            get { return screenLimitation; }
        }

        public float ScreenWidthInWorld
        {
            get { return screenWidthInWorld; }
        }

        public float ScreenHeightInWorld
        {
            get { return screenHeightInWorld; }
        }

        public float GoldDividingLine
        {
            get { return goldDividingLine; }
        }
        /// <summary>
        /// 根据摄像机的放大程度滚动背景
        /// </summary>
        void Update()
        {
            float playerX;
            if (targetTransform != null)
            {
                playerX = targetTransform.position.x;
            }

            // Maps the current size onto 0 at orthogMin and 1 at orthogMax. Example: with min 5
            // and max 10, size 7.5 gives 0.5. Values outside the range give values outside 0..1.
            float offset = (mainCamera.orthographicSize - moveToPlayerConfig.orthogMin) /
                           (moveToPlayerConfig.orthogMax - moveToPlayerConfig.orthogMin);
            // Update runs before LateUpdate, so the background receives the camera x and size from
            // the previous frame's movement.
            if (BackGroundManager.Instance != null)
                BackGroundManager.Instance.LayerScaleAndMove(offset, transform.position.x,Direction.Right);
        }
        /// <summary>
        /// 更具不同的摄像机类型进行移动
        /// </summary>
        private void LateUpdate()
        {
            // When paused, every mode branch is skipped, so the position, size and Time.timeScale
            // stay where they are.
            if (!pause)
            {
                float cameraPosX, cameraPosY, offset;


                switch (cameraMode)
                {
                    case CameraMode.FollowTarget_Point:
                        // Only y is clamped to the configured band. x follows the target freely,
                        // plus the goldDividingLine offset.
                        cameraPosX = targetTransform.position.x;
                        cameraPosY =
                            Mathf.Clamp(targetTransform.position.y, moveToPlayerConfig.yMin, moveToPlayerConfig.yMax);
                        // A fixed factor applied each frame moves that fraction of the remaining
                        // gap. Example: with 0.1 the camera closes 10% of the gap per frame, so it
                        // eases in and never quite arrives, and the speed depends on frame rate.
                        transform.position = Vector3.Lerp(transform.localPosition,
                            new Vector3(cameraPosX + goldDividingLine, cameraPosY, cameraPositionZ),
                            moveToPlayerConfig.speedLerp);
                        mainCamera.orthographicSize =
                            Mathf.Lerp(mainCamera.orthographicSize, orthSize, moveToPlayerConfig.speedLerp);
                        offset = (mainCamera.orthographicSize - moveToPlayerConfig.orthogMin) /
                                 (moveToPlayerConfig.orthogMax - moveToPlayerConfig.orthogMin);

                        break;
                    case CameraMode.FollowTarget_Area:
                        #region 泰迪跑
                        // Teddy mode reads config entry 0. The Endless block below repeats the
                        // same four checks with entry 1. Any other game mode leaves the camera
                        // still in this mode.
                        if(StrategyGameData.Instance.currentGameMode==GameMode.Teddy)
                        {
                            if (targetTransform != null)
                            {
                                // Converts to pixels so the target can be compared with pixelWidth
                                // and pixelHeight times the percent limits. Each boundary that is
                                // crossed eases the camera on that axis only.
                                targetScreenPosition = mainCamera.WorldToScreenPoint(targetTransform.position);
                                //人物centerX小于屏幕左边界Percent%
                                if (targetScreenPosition.x <
                                    mainCamera.pixelWidth * followTarget_AreaConfig[0].limitArea_XminPercent)
                                {
                                    // The camera target is target.x + leftDelta, which puts the
                                    // player back on the left boundary. Clamping to [x -
                                    // leftDelta, x + width - leftDelta] keeps that camera x inside
                                    // worldArea. Example: half-width 8 and XminPercent 0.3 give
                                    // leftDelta 3.2, so the camera eases toward 3.2 units right of
                                    // the target.
                                    positionCache = targetTransform.position.x;
                                    positionCache = Mathf.Clamp(positionCache,
                                        followTarget_AreaConfig[0].worldArea.x - leftDelta,
                                        followTarget_AreaConfig[0].worldArea.x + followTarget_AreaConfig[0].worldArea.width -
                                        leftDelta);
                                    transform.position = Vector3.Lerp(transform.position,
                                        new Vector3(positionCache + leftDelta, transform.position.y,
                                            transform.position.z),
                                        followTarget_AreaConfig[0].speedLerp);
                                }

                                //人物centerX大于屏幕右边界Percent%
                                if (targetScreenPosition.x >
                                    mainCamera.pixelWidth * followTarget_AreaConfig[0].limitArea_XmaxPercent)
                                {
                                    // rightDelta is negative when XmaxPercent is above 0.5, so
                                    // this camera target lies left of the player and brings the
                                    // player back to the right boundary.
                                    positionCache = targetTransform.position.x;
                                    positionCache = Mathf.Clamp(positionCache,
                                        followTarget_AreaConfig[0].worldArea.x - rightDelta,
                                        followTarget_AreaConfig[0].worldArea.x + followTarget_AreaConfig[0].worldArea.width -
                                        rightDelta - followTarget_AreaConfig[0].worldArea.x);
                                    transform.position = Vector3.Lerp(transform.position,
                                        new Vector3(positionCache + rightDelta, transform.position.y,
                                            transform.position.z),
                                        followTarget_AreaConfig[0].speedLerp);
                                }

                                //人物centerY小于屏幕下边界Percent%
                                if (targetScreenPosition.y <
                                    mainCamera.pixelHeight * followTarget_AreaConfig[0].limitArea_YminPercent)
                                {
                                    // The vertical checks work like the horizontal ones. downDelta
                                    // and upDelta place the player on the lower or upper percent
                                    // line, and only the camera y changes.
                                    positionCache = targetTransform.position.y;
                                    positionCache = Mathf.Clamp(positionCache,
                                        followTarget_AreaConfig[0].worldArea.y - downDelta,
                                        followTarget_AreaConfig[0].worldArea.y + followTarget_AreaConfig[0].worldArea.height -
                                        downDelta);
                                    transform.position = Vector3.Lerp(transform.position,
                                        new Vector3(transform.position.x, positionCache + downDelta,
                                            transform.position.z),
                                        followTarget_AreaConfig[0].speedLerp);
                                }

                                //人物centerY大于屏幕上边界Percent%
                                if (targetScreenPosition.y >
                                    mainCamera.pixelHeight * followTarget_AreaConfig[0].limitArea_YmaxPercent)
                                {
                                    positionCache = targetTransform.position.y;
                                    positionCache = Mathf.Clamp(positionCache,
                                        followTarget_AreaConfig[0].worldArea.y - upDelta,
                                        followTarget_AreaConfig[0].worldArea.y + followTarget_AreaConfig[0].worldArea.height -
                                        upDelta - followTarget_AreaConfig[0].worldArea.y);
                                    transform.position = Vector3.Lerp(transform.position,
                                        new Vector3(transform.position.x, positionCache + upDelta, transform.position.z),
                                        followTarget_AreaConfig[0].speedLerp);
                                }
                            }
                            else
                            {
                                // Logs once per frame for as long as area mode runs without a
                                // target.
                                Debug.LogWarning("CameraMove - CameraMode.FollowTarget_Area - targetTransform = null");
                            }
                        }
                         #endregion
                         // Endless mode: the same boundary logic as Teddy, reading
                         // followTarget_AreaConfig[1].
                         if (StrategyGameData.Instance.currentGameMode == GameMode.Endless)
                        {
                        if (targetTransform != null)
                        {
                            targetScreenPosition = mainCamera.WorldToScreenPoint(targetTransform.position);
                            //人物centerX小于屏幕左边界Percent%
                            if (targetScreenPosition.x <
                                mainCamera.pixelWidth * followTarget_AreaConfig[1].limitArea_XminPercent)
                            {
                                positionCache = targetTransform.position.x;
                                positionCache = Mathf.Clamp(positionCache,
                                    followTarget_AreaConfig[1].worldArea.x - leftDelta,
                                    followTarget_AreaConfig[1].worldArea.x + followTarget_AreaConfig[1].worldArea.width -
                                    leftDelta);
                                transform.position = Vector3.Lerp(transform.position,
                                    new Vector3(positionCache + leftDelta, transform.position.y,
                                        transform.position.z),
                                    followTarget_AreaConfig[1].speedLerp);
                            }

                            //人物centerX大于屏幕右边界Percent%
                            if (targetScreenPosition.x >
                                mainCamera.pixelWidth * followTarget_AreaConfig[1].limitArea_XmaxPercent)
                            {
                                positionCache = targetTransform.position.x;
                                positionCache = Mathf.Clamp(positionCache,
                                    followTarget_AreaConfig[1].worldArea.x - rightDelta,
                                    followTarget_AreaConfig[1].worldArea.x + followTarget_AreaConfig[1].worldArea.width -
                                    rightDelta - followTarget_AreaConfig[1].worldArea.x);
                                transform.position = Vector3.Lerp(transform.position,
                                    new Vector3(positionCache + rightDelta, transform.position.y,
                                        transform.position.z),
                                    followTarget_AreaConfig[1].speedLerp);
                            }

                            //人物centerY小于屏幕下边界Percent%
                            if (targetScreenPosition.y <
                                mainCamera.pixelHeight * followTarget_AreaConfig[1].limitArea_YminPercent)
                            {
                                positionCache = targetTransform.position.y;
                                positionCache = Mathf.Clamp(positionCache,
                                    followTarget_AreaConfig[1].worldArea.y - downDelta,
                                    followTarget_AreaConfig[1].worldArea.y + followTarget_AreaConfig[1].worldArea.height -
                                    downDelta);
                                transform.position = Vector3.Lerp(transform.position,
                                    new Vector3(transform.position.x, positionCache + downDelta,
                                        transform.position.z),
                                    followTarget_AreaConfig[1].speedLerp);
                            }

                            //人物centerY大于屏幕上边界Percent%
                            if (targetScreenPosition.y >
                                mainCamera.pixelHeight * followTarget_AreaConfig[1].limitArea_YmaxPercent)
                            {
                                positionCache = targetTransform.position.y;
                                positionCache = Mathf.Clamp(positionCache,
                                    followTarget_AreaConfig[1].worldArea.y - upDelta,
                                    followTarget_AreaConfig[1].worldArea.y + followTarget_AreaConfig[1].worldArea.height -
                                    upDelta - followTarget_AreaConfig[1].worldArea.y);
                                transform.position = Vector3.Lerp(transform.position,
                                    new Vector3(transform.position.x, positionCache + upDelta, transform.position.z),
                                    followTarget_AreaConfig[1].speedLerp);
                            }
                        }
                        else
                        {
                            Debug.LogWarning("CameraMove - CameraMode.FollowTarget_Area - targetTransform = null");
                        }
                    }
                        break;
                    case CameraMode.Shake:
                        // Each frame puts the camera at a new random offset around
                        // shakeStartPosition, so the offsets do not add up from frame to frame.
                        if (shakeTime > 0f)
                        {
                            // The Vector2 converts to a Vector3 with z = 0, so camera depth is
                            // untouched. Each frame puts the camera a fresh random offset of at
                            // most shakeAmount from where the shake started.
                            shakeShift = Random.insideUnitCircle * cameraShakeConfig.shakeAmount;
                            transform.position = shakeStartPosition + shakeShift;
                            shakeTime -= Time.deltaTime * cameraShakeConfig.decreaseFactor;
                        }
                        else
                        {
                            // When the time runs out, only the shake values are reset. The camera
                            // stays at the last shaken position until another mode moves it.
                            shakeTime = 0f;
                            shakeShift = Vector3.zero;
                        }

                        break;
                    case CameraMode.Zoom:
                        if (null != targetTransform)
                        {
                            // cameraPosition comes from SetSceneZoom. Position only eases when a
                            // target is set, but the size and time scale below always ease.
                            cameraPosX = cameraPosition.x;
                            cameraPosY = cameraPosition.y;
                            transform.position = Vector3.Lerp(transform.localPosition,
                                new Vector3(cameraPosX, cameraPosY, cameraPositionZ), zoomConfig.zoomSpeed);
                        }

                        mainCamera.orthographicSize = Mathf.Lerp(mainCamera.orthographicSize, orthSize,
                            zoomConfig.zoomSpeed);
                        // Eases the global time scale toward zoomConfig.timeScale. StartZoom later
                        // sets it back to 1 through TimeManager.
                        Time.timeScale = Mathf.Lerp(Time.timeScale, zoomConfig.timeScale, zoomConfig.zoomSpeed);
                        break;
                    case CameraMode.ZoomScene:
                        // Eases 20% of the remaining gap per frame toward orthSize and leaves the
                        // position alone. Nothing in this class sets orthSize for this mode.
                        mainCamera.orthographicSize = Mathf.Lerp(mainCamera.orthographicSize, orthSize,
                            0.2f);
                        break;
                }

                offset = (mainCamera.orthographicSize - moveToPlayerConfig.orthogMin) /
                         (moveToPlayerConfig.orthogMax - moveToPlayerConfig.orthogMin);
            }
        }

        public void PauseMove()
        {
            pause = true;
        }

        public void UnPauseMove()
        {
            pause = false;
        }

        /// <summary>
        /// 设置运镜
        /// </summary>
        /// <param name="player"></param>
        /// <param name="opponent"></param>
        public void SetSceneZoom(Vector3 player, Vector3 opponent)
        {
            // Sets the field directly instead of calling SetCameraMode. StartZoom is not started
            // here, so the camera only moves if targetTransform was already set.
            cameraMode = CameraMode.Zoom;
            // The span from player to opponent plus sideLength of margin on each side. Example:
            // player x 0, opponent x 10 and sideLength 2 give 14.
            float sceneLength = 2 * zoomConfig.sideLength + Mathf.Abs(player.x - opponent.x);
            // Not clamped, so positionY below can go past positionMin or positionMax when orthSize
            // leaves the orthogMin..orthogMax range. Example: length 14 at factor 0.28125 gives
            // size 3.94.
            orthSize = sceneLength * orthFractor;
            // The centre lies at player.x + |dx| / 2. In the example that is 0 + 7 - 2 = 5, the
            // midpoint of a view spanning -2 to 12.
            float positionX = player.x + sceneLength * 0.5f - zoomConfig.sideLength;
            // Y grows with orthSize: positionMin at zoomConfig.orthogMin, positionMax at orthogMax.
            float positionY = zoomConfig.positionMin + ((orthSize - zoomConfig.orthogMin) / (zoomConfig.orthogMax - zoomConfig.orthogMin)) * (zoomConfig.positionMax - zoomConfig.positionMin);
            cameraPosition = transform.position;
            cameraPosition = new Vector3(positionX, positionY, cameraPosition.z);
        }

        /// <summary>
        /// 设置小的摄像机震动
        /// </summary>
        public void SetCameraSmallShake()
        {
            // The config must be assigned before the coroutine starts, because
            // SetCameraMode(Shake) reads cameraShakeConfig.shakeTime straight away.
            cameraShakeConfig = smallCameraShakeConfig; //设置小震动配置文件
            // Overlapping shakes each run their own coroutine. The earlier one can switch to point
            // follow before the later shake has finished, and a new shake starts from the current,
            // possibly shaken, position.
            StartCoroutine(SetCameraShake());
        }

        /// <summary>
        /// 设置大的摄像机震动
        /// </summary>
        public void setCameraBigShake()
        {
            cameraShakeConfig = bigCameraShakeConfig; //设置大震动配置文件
            StartCoroutine(SetCameraShake());
        }

        IEnumerator SetCameraShake()
        {
            SetCameraMode(CameraMode.Shake);
            // WaitForSeconds uses scaled time, so a lowered time scale lengthens the shake in real
            // time.
            yield return new WaitForSeconds(cameraShakeConfig.shakeTime);
            // Always returns to point follow, whatever mode was active before the shake.
            SetCameraMode(CameraMode.FollowTarget_Point, targetTransform);
        }

        /// <summary>
        /// 设置摄像机的模式
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="target"></param>
        public void SetCameraMode(CameraMode mode, Transform target = null)
        {
            // The mode is stored before the switch. ZoomScene has no case here, so choosing it
            // changes only the field and keeps the current orthSize.
            cameraMode = mode;
            switch (mode)
            {
                    //当角色飞行时调用放大功能
                case CameraMode.FollowTarget_Point:
                    // Point follow always eases back to the smallest configured size. SetOrthSize
                    // can change that afterwards.
                    orthSize = moveToPlayerConfig.orthogMin;
                    targetTransform = target;
                    break;
                    //当角色在屏幕中跑动的时候调用的类似于镜头跟随的功能
                case CameraMode.FollowTarget_Area:
                    #region 泰迪跑的范围

                    if (StrategyGameData.Instance.currentGameMode == GameMode.Teddy)
                    {
                        // The area is a linear function of the aspect ratio. Example: at aspect
                        // 16/9, x is about -0.013 and width about 20.66.
                        followTarget_AreaConfig[0].worldArea.x = 3.795f *mainCamera.aspect-6.76f;
                        followTarget_AreaConfig[0].worldArea.width = -3.78f * mainCamera.aspect + 27.38f;
                        orthSize = moveToPlayerConfig.orthogMin;
                        targetTransform = target;
                        // Half the view width is orthographicSize * aspect. Scaling it by (1 - 2p)
                        // gives the distance from the view centre to the p boundary. Example: size
                        // 5, aspect 1.6 and p 0.3 give 8 * 0.4 = 3.2.
                        leftDelta =
                            mainCamera.orthographicSize * mainCamera.aspect *
                            (1 - followTarget_AreaConfig[0].limitArea_XminPercent * 2);
                        // Example: XmaxPercent 0.7 gives 8 * (1 - 1.4) = -3.2, a negative offset.
                        rightDelta =
                            mainCamera.orthographicSize * mainCamera.aspect *
                            (1 - followTarget_AreaConfig[0].limitArea_XmaxPercent * 2);
                        // The same formula without aspect, because the vertical half-extent is the
                        // orthographic size itself.
                        upDelta = mainCamera.orthographicSize * (1 - followTarget_AreaConfig[0].limitArea_YmaxPercent * 2);
                        downDelta = mainCamera.orthographicSize * (1 - followTarget_AreaConfig[0].limitArea_YminPercent * 2);
                    }
                    #endregion

                    #region 无尽模式的范围
                    if (StrategyGameData.Instance.currentGameMode == GameMode.Endless)
                    {
                        // Endless uses the same slope as Teddy with different constants. At aspect
                        // 16/9, x is about 0.19 and width about 22.58.
                        followTarget_AreaConfig[1].worldArea.x = 3.795f * mainCamera.aspect - 6.56f;
                        followTarget_AreaConfig[1].worldArea.width = -3.78f * mainCamera.aspect + 29.3f;
                        orthSize = moveToPlayerConfig.orthogMin;
                        targetTransform = target;
                        leftDelta =
                            mainCamera.orthographicSize * mainCamera.aspect *
                            (1 - followTarget_AreaConfig[1].limitArea_XminPercent * 2);
                        rightDelta =
                            mainCamera.orthographicSize * mainCamera.aspect *
                            (1 - followTarget_AreaConfig[1].limitArea_XmaxPercent * 2);
                        upDelta = mainCamera.orthographicSize * (1 - followTarget_AreaConfig[1].limitArea_YmaxPercent * 2);
                        downDelta = mainCamera.orthographicSize * (1 - followTarget_AreaConfig[1].limitArea_YminPercent * 2);
                    }
                    #endregion
                    // Runs in every game mode and snaps the camera x to an aspect-based start
                    // (about 0.17 at 16/9). It keeps y and sets z to -10.
                    transform.position = new Vector3((3.75f * mainCamera.aspect - 6.5f),transform.position.y,-10f);
                    break;
                    //当受到攻击或者爆炸的时候调用的镜头震动功能
                case CameraMode.Shake:
                    // Records where shaking centres. A shake started in the middle of another one
                    // centres on the already-offset position.
                    shakeStartPosition = transform.position;
                    shakeTime = cameraShakeConfig.shakeTime;
                    break;
                case CameraMode.Zoom:
                    targetTransform = target;
                    // The zoom timer uses scaled time, so while LateUpdate lowers the time scale
                    // the zoom lasts longer in real time.
                    StartCoroutine(StartZoom());
                    break;
            }
        }

        /// <summary>
        /// 设置orthSize
        /// @param 当前状态下的大小:percent:0-1;
        /// </summary>
        public void SetOrthSize(float size)
        {
            // Any other mode ignores the call.
            if (cameraMode == CameraMode.FollowTarget_Point)
            {
                // size is a fraction of orthogMax, clamped into the configured range. Example:
                // with min 5 and max 10, 0.3 gives 3, which becomes 5, and 0.8 gives 8.
                orthSize = Mathf.Clamp(size * moveToPlayerConfig.orthogMax, moveToPlayerConfig.orthogMin,
                    moveToPlayerConfig.orthogMax);
            }
        }

        IEnumerator StartZoom()
        {
            yield return new WaitForSeconds(zoomConfig.zoomTime);
            TimeManager.Instance.SetTimeScale(1);
            // Sets the field directly instead of calling SetCameraMode. orthSize keeps the zoom
            // value and the target stays the one given to Zoom.
            cameraMode = CameraMode.FollowTarget_Point;
        }
    }
}
