/*
 * Pooled 2D projectile that flies, hits characters and then goes back to the pool.
 * CreateProjectile takes an instance from the pool, places it at a direction-mirrored offset,
 * picks its physics layer from the attack-team flags, and then calls Init. Init resets the
 * per-flight state, sizes a trigger collider, and sets the start velocity and lifetime from the
 * path type. Each frame, Update handles target-height arrival and landing, FixedUpdate turns the
 * body, and OnTriggerEnter2D filters contacts and launches damage boxes. The instance is pooled on
 * a NotPass hit, on reaching the target height for NoDamagePass, or when the Remove timer ends,
 * and targetHashSet is cleared at each of these points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Init must run before the first Update or FixedUpdate, because those read projectileData,
    /// sprites and rigidbody2D, which only Init assigns.
    /// </summary>
    public class Projectile : PoolObject
    {
        /// <summary>
        /// Instance ids of the collider GameObjects already handled during the current flight, so
        /// the same collider is processed at most once per flight; created on the first Init and
        /// reused across pooled uses.
        /// </summary>
        protected HashSet<int> targetHashSet;

        /// <summary>
        /// Seconds that Remove waits before pooling: distance / speed for straight paths (distance
        /// 12, speed 24 gives 0.5 s) and recycleDurationForParabola for parabolic paths.
        /// </summary>
        protected float duration; //下一句的持续时间

        public LayerMask targetLayerMask;

        //瞄准目标
        protected Character target;

        //需要瞄准的目标点
        protected Vector3 targetPosition;

        /// <summary>
        /// Looked up from the shooter only when it is the leader player and nothing is cached yet;
        /// the parabolic paths read Degree and Speed from it.
        /// </summary>
        private ArmController armController;

        /// <summary>
        /// Seconds since Init; the target-height check in Update ignores the first 0.2 s of flight.
        /// </summary>
        private float liveTime;

        //抛物线情况下的消散时间
        private const float recycleDurationForParabola = 4;

        /// <summary>
        /// Cached by Init on first use and kept across pooled reuses.
        /// </summary>
        protected Rigidbody2D rigidbody2D;
        public Rigidbody2D Rigidbody2D
        {
            get
            {
                return rigidbody2D;
            }
        }

        /// <summary>
        /// Set by Update once the projectile lands with groundRemain; while true, FixedUpdate stops
        /// turning it and OnTriggerEnter2D ignores contacts. Init resets it.
        /// </summary>
        private bool touchGround;

        //释放者属性信息
        protected Character character;
        public Character Character
        {
            get
            {
                return character;
            }
        }
        //角色释放一瞬间释放者释放点坐标
        private Vector3 characterPosition;
        //弓箭的数据
        protected ProjectileData projectileData;
        public ProjectileData ProjectileData
        {
            get
            {
                return projectileData;
            }
        }
        //弓箭上的各个脚本通过这个变量能获得弓箭的数据

        private Sprite[] sprites;
        /// <summary>
        /// 加载弓箭预设
        /// </summary>
        public virtual void Init(ProjectileData projectileData, Character parent, Character target, Vector3 targetPosition)
        {
            // Shooter, data and aim are overwritten on every reuse, and characterPosition keeps
            // the shooter's position at the moment of release.
            character = parent;
            this.projectileData = projectileData;
            this.targetPosition = targetPosition;
            this.target = target;
            characterPosition = parent.transform.position;
            liveTime = 0;
            // Indices 2 and 3 are the in-flight sprites set below, and indices 0 and 1 are the
            // grounded sprites set in Update.
            sprites = ArcheryGameData.Instance.UISpriteArray.halfWeaponSprites;
            // Components are fetched only when the cached field is still null, so a pooled
            // instance does not look them up again.
            if (rigidbody2D == null)
            {
                rigidbody2D = GetComponent<Rigidbody2D>();
            }
            if (targetHashSet == null)
            {
                targetHashSet = new HashSet<int>();
            }
            // Only the leader player's arm controller is needed, because only that branch reads
            // Degree and Speed in the parabolic cases.
            if (character.isLeaderPlayer && armController == null)
            {
                armController = parent.GetComponent<ArmController>();
            }

            //设置弓箭子弹的贴图
            switch (projectileData.id)
            {
                case "10111":
                    GetComponentInChildren<SpriteRenderer>().sprite = sprites[2];
                    break;
                case "10411":
                    GetComponentInChildren<SpriteRenderer>().sprite = sprites[3];
                    break;
            }
            // Runs after the switch, so for any six-character id the sprite at index 2 wins over
            // whatever the switch chose.
            if(projectileData.id.Length == 6)
            {
                GetComponentInChildren<SpriteRenderer>().sprite = sprites[2];
            }
            

            // The existing collider of the chosen shape is reused or added, always as a trigger so
            // contacts arrive at OnTriggerEnter2D. The offset is zeroed because a pooled instance
            // may keep an earlier one. A circle's radius is half the box width: a size of (0.6,
            // 0.4) gives a radius of 0.3.
            switch (projectileData.boxType)
            {
                //设置箭的箱子
                case BoxType.Square:
                    var boxCollider2D = gameObject.GetComponent<BoxCollider2D>();
                    if (boxCollider2D == null)
                    {
                        boxCollider2D = gameObject.AddComponent<BoxCollider2D>();
                    }
                    boxCollider2D.size = projectileData.projectileBoxSize;
                    boxCollider2D.isTrigger = true;
                    boxCollider2D.offset = Vector2.zero;
                    break;
                //设置火球的箱子
                case BoxType.Circle:
                    var circleCollider2D = gameObject.GetComponent<CircleCollider2D>();
                    if (circleCollider2D == null)
                    {
                        circleCollider2D = gameObject.AddComponent<CircleCollider2D>();
                    }
                    circleCollider2D.radius = projectileData.projectileBoxSize.x / 2;
                    circleCollider2D.isTrigger = true;
                    circleCollider2D.offset = Vector2.zero;
                    break;
            }

            //弓箭施加重力
            rigidbody2D.bodyType = RigidbodyType2D.Dynamic;
            // The Dynamic reset just above matters because Update switches a landed
            // ground-remaining projectile to Static, and a pooled instance keeps that body type.
            // Gravity then comes from gravityScale, so 0 gives a flight with no drop.
            rigidbody2D.mass = 1;
            rigidbody2D.gravityScale = projectileData.gravityScale;
            // Every child is moved to particleOffset, using its OverturnY form when the shooter
            // faces left.
            for (int i = 0; i < transform.childCount; i++)
            {
                if (character.CurrentHorizontalDirection == Direction.Left)
                {
                    transform.GetChild(i).localPosition = projectileData.particleOffset.ToVector3().OverturnY();
                }
                else
                {
                    transform.GetChild(i).localPosition = projectileData.particleOffset.ToVector3();
                }
            }
            // Each path type sets both duration (for Remove) and the starting velocity.
            switch (projectileData.pathType)
            {
                //目标直线路径
                /// <summary>
                /// v0=distance/t0
                /// </summary>
                case PathType.StraightLine_AimTarget:
                    duration = projectileData.distance / projectileData.speed;
                    //锁敌直线记录方向
                    Vector2 direction = Vector2.zero;
                    //判断是否是没有伤害的贯穿类型
                    if (projectileData.passThroughType == PassThroughType.NoDamagePass)
                    {
                        // For NoDamagePass the aim point is rewritten. With a target, y snaps to
                        // the target's current height, and for a grounded target x leads by
                        // CurrentSpeed * 0.2 in the way it faces: speed 5 facing right moves x by
                        // +1.0. An airborne target keeps x. Without a target, the aim drops 1 unit
                        // below the given point.
                        if (target != null)
                        {
                            //目标向左的情况下，箭头向左偏移目标点一段距离
                            if (target.CurrentHorizontalDirection == Direction.Left)
                            {
                                if(target.State == CharacterState.GROUND)
                                {
                                    targetPosition = new Vector3(targetPosition.x - target.CurrentSpeed * 0.2f, target.transform.position.y, 0);
                                }
                                else
                                {
                                    targetPosition = new Vector3(targetPosition.x, target.transform.position.y, 0);
                                }
                            }
                            //目标向右的情况下，箭头向右偏移目标点一段距离
                            if (target.CurrentHorizontalDirection == Direction.Right)
                            {
                                if (target.State == CharacterState.GROUND)
                                {
                                    targetPosition = new Vector3(targetPosition.x + target.CurrentSpeed * 0.2f, target.transform.position.y, 0);
                                }
                                else
                                {
                                    targetPosition = new Vector3(targetPosition.x, target.transform.position.y, 0);
                                }
                            }
                        }
                        else
                        {
                            targetPosition = new Vector3(targetPosition.x, targetPosition.y - 1, 0);
                        }
                        // The parameter shadows the field, so this write is what lets Update's
                        // landing check see the adjusted point.
                        this.targetPosition = targetPosition;
                    }
                    //如果aim目标为空
                    if (target == null)
                    {
                        // With no target the projectile flies toward targetPosition, and the left
                        // and right branches do the same thing.
                        if (parent.CurrentHorizontalDirection == Direction.Left)
                        {
                            projectileData.ChangeDegreeAndRotation(transform.position, targetPosition);
                            direction = (targetPosition - transform.position).ToVector2();
                        }
                        if (parent.CurrentHorizontalDirection == Direction.Right)
                        {
                            projectileData.ChangeDegreeAndRotation(transform.position, targetPosition);
                            direction = (targetPosition - transform.position).ToVector2();
                        }
                    }
                    else
                    {
                        // NoDamagePass aims at the adjusted point. Other pass types aim at the
                        // target's AimPoint.
                        if (parent.CurrentHorizontalDirection == Direction.Left)
                        {
                            if (projectileData.passThroughType == PassThroughType.NoDamagePass)
                            {
                                projectileData.ChangeDegreeAndRotation(transform.position, targetPosition);
                                direction = (targetPosition - transform.position).ToVector2();
                            }
                            else
                            {
                                projectileData.ChangeDegreeAndRotation(transform.position, target.AimPoint);
                                direction = (target.AimPoint - transform.position).ToVector2();
                            }
                        }
                        if (parent.CurrentHorizontalDirection == Direction.Right)
                        {
                            if (projectileData.passThroughType == PassThroughType.NoDamagePass)
                            {
                                projectileData.ChangeDegreeAndRotation(transform.position, targetPosition);
                                direction = (targetPosition - transform.position).ToVector2();
                            }
                            else
                            {
                                projectileData.ChangeDegreeAndRotation(transform.position, target.AimPoint);
                                direction = (target.AimPoint - transform.position).ToVector2();
                            }
                        }
                    }

                    //由于贴图本身旋转了一定角度,所以子弹旋转的时候需要消除这个影响欧拉角旋转z轴
                    transform.localRotation = Quaternion.Euler(new Vector3(0, 0, projectileData.degree));
                    // Only the direction comes from the aim. The magnitude is always speed, so
                    // direction (3, 4) at speed 10 gives velocity (6, 8) whatever the distance.
                    rigidbody2D.velocity = direction.normalized * projectileData.speed;
                    break;
                //目标抛物线路径
                /// <summary>
                /// v_x=speed*cos(degree)
                /// v_y=speed*sin(degree)
                /// t0=distance/v_x(约)
                /// degree=θ为方向与水平方向的夹角
                /// </summary>
                case PathType.Parabola_AimTarget:

                    // A parabola's flight time is not computed, so the projectile is pooled after
                    // a fixed recycleDurationForParabola seconds unless something else pools it
                    // first.
                    duration = recycleDurationForParabola;
                    //如果是机器类型,则设置方向力速度
                    if (!character.isLeaderPlayer)
                    {
                        //判断是否是没有伤害的贯穿类型
                        if (projectileData.passThroughType == PassThroughType.NoDamagePass)
                        {
                            if (target != null)
                            {
                                targetPosition = new Vector3(targetPosition.x, target.transform.position.y, 0);
                            }
                            else
                            {
                                targetPosition = new Vector3(targetPosition.x, targetPosition.y - 1, 0);
                            }
                            this.targetPosition = targetPosition;
                        }
                        //如果aim目标为空
                        if (target == null)
                        {
                            if (parent.CurrentHorizontalDirection == Direction.Left)
                            {
                                projectileData.ChangeSpeedAndDegree(transform.position, targetPosition, 0.2f);
                            }
                            if (parent.CurrentHorizontalDirection == Direction.Right)
                            {
                                projectileData.ChangeSpeedAndDegree(transform.position, targetPosition, 0.2f);
                            }
                        }
                        else
                        {
                            if (parent.CurrentHorizontalDirection == Direction.Left)
                            {
                                if (projectileData.passThroughType == PassThroughType.NoDamagePass)
                                {
                                    // Here NoDamagePass aims at target.transform.position rather
                                    // than at the adjusted targetPosition.
                                    projectileData.ChangeSpeedAndDegree(transform.position, target.transform.position, 0.2f);
                                }
                                else
                                {
                                    projectileData.ChangeSpeedAndDegree(transform.position, target.AimPoint, 0.2f);
                                }
                            }
                            if (parent.CurrentHorizontalDirection == Direction.Right)
                            {
                                if (projectileData.passThroughType == PassThroughType.NoDamagePass)
                                {
                                    projectileData.ChangeSpeedAndDegree(transform.position, target.transform.position, 0.2f);
                                }
                                else
                                {
                                    projectileData.ChangeSpeedAndDegree(transform.position, target.AimPoint, 0.2f);
                                }
                            }
                        }
                    }
                    else
                    {
                        //如果是玩家
                        projectileData.degree = armController.Degree;
                        // The leader player's shot takes its angle and launch speed straight from
                        // the arm controller.
                        projectileData.speed = armController.Speed;
                    }

                    // Degrees are converted to radians for a polar velocity. Speed 10 at 30
                    // degrees gives (8.66, 5) facing right, and facing left negates both parts to
                    // give (-8.66, -5).
                    if (character.CurrentHorizontalDirection == Direction.Left)
                    {
                        rigidbody2D.velocity = new Vector2(-projectileData.speed * Mathf.Cos(projectileData.degree * Mathf.PI / 180),
                        -projectileData.speed * Mathf.Sin(projectileData.degree * Mathf.PI / 180));
                    }
                    else
                    {
                        rigidbody2D.velocity = new Vector2(projectileData.speed * Mathf.Cos(projectileData.degree * Mathf.PI / 180),
                        projectileData.speed * Mathf.Sin(projectileData.degree * Mathf.PI / 180));
                    }
                    break;
                //方向直线路径
                /// <summary>
                /// v0=distance/t0
                /// </summary>
                case PathType.StraightLine_NoTarget:
                    // The sprite is turned to degree. Facing left flips only x here, so speed 10
                    // at 30 degrees gives (-8.66, 5).
                    duration = projectileData.distance / projectileData.speed;
                    transform.localRotation = Quaternion.Euler(new Vector3(0, 0, projectileData.degree));
                    if (parent.CurrentHorizontalDirection == Direction.Left)
                    {
                        rigidbody2D.velocity = new Vector2(-projectileData.speed * Mathf.Cos(projectileData.degree * Mathf.PI / 180),
                        projectileData.speed * Mathf.Sin(projectileData.degree * Mathf.PI / 180));
                    }
                    else
                    {
                        rigidbody2D.velocity = new Vector2(projectileData.speed * Mathf.Cos(projectileData.degree * Mathf.PI / 180),
projectileData.speed * Mathf.Sin(projectileData.degree * Mathf.PI / 180));
                    }
                    break;
                //方向抛物线路径
                /// <summary>
                /// v_x=speed*cos(degree)
                /// v_y=speed*sin(degree)
                /// t0=distance/v_x(约)
                /// degree=θ为方向与水平方向的夹角
                /// </summary>
                case PathType.Parabola_NoTarget:
                    // Non-leader shooters keep the degree and speed already stored in
                    // projectileData.
                    duration = recycleDurationForParabola;
                    if (character.isLeaderPlayer)
                    {
                        // The same polar launch as the aimed parabola follows, negating both parts
                        // when facing left.
                        projectileData.degree = armController.Degree;
                        projectileData.speed = armController.Speed;
                    }

                    if (character.CurrentHorizontalDirection == Direction.Left)
                    {
                        rigidbody2D.velocity = new Vector2(-projectileData.speed * Mathf.Cos(projectileData.degree * Mathf.PI / 180),
                            -projectileData.speed * Mathf.Sin(projectileData.degree * Mathf.PI / 180));
                    }
                    else
                    {
                        rigidbody2D.velocity = new Vector2(projectileData.speed * Mathf.Cos(projectileData.degree * Mathf.PI / 180),
                            projectileData.speed * Mathf.Sin(projectileData.degree * Mathf.PI / 180));
                    }
                    break;
            }

            // The starting rotation matches the velocity, minus the z tilt of the first child so
            // the artwork points along the path. This needs at least one child.
            if (projectileData.rotateType == RotateType.WithVelocity)
            {
                //子弹自身旋转=子弹整条线条旋转的角度-子孙贴图相对自身子弹的偏移角
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, CalculateAngle(rigidbody2D.velocity) - 
                    transform.GetChild(0).localRotation.eulerAngles.z));
            }
            // Cleared for reuse. Particles are shown again because landing hid them during an
            // earlier flight.
            touchGround = false;
            if (projectileData.groundRemain)
            {
                ShowAllParticle();
            }
            //播放音乐
            AudioManager.Instance.PlayTone(projectileData.toneId);
            // Started last, after duration has been set by the path switch.
            StartCoroutine(Remove());
        }

        /// <summary>
        /// Only the grandchildren under the first child are toggled, not the first child itself.
        /// </summary>
        private void HideAllParticle()
        {
            for (int j = 0; j < transform.GetChild(0).childCount; j++)
            {
                transform.GetChild(0).GetChild(j).gameObject.SetActive(false);
            }
        }
        private void ShowAllParticle()
        {
            for (int j = 0; j < transform.GetChild(0).childCount; j++)
            {
                transform.GetChild(0).GetChild(j).gameObject.SetActive(true);
            }
        }

        private void Update()
        {
            liveTime += Time.deltaTime;
            //如果是没有伤害的贯穿类型并且到达投掷物y轴目的地了,则回收
            if (projectileData.passThroughType == PassThroughType.NoDamagePass)
            {
                // NoDamagePass never deals damage on contact. It launches its damage boxes and
                // pools itself once it falls below the target's current height, or below the
                // stored targetPosition when there is no target. The early return skips the ground
                // handling.
                if (target != null)
                {
                    if (transform.position.y < target.transform.position.y && liveTime > 0.2f) 
                    {
                        // The damage box ids are separated by '|'. Two ids give two boxes, spawned
                        // in order by LauchDamageBox.
                        string[] damageBoxArray = projectileData.damageBoxs.Split('|');
                        ZendaRaFramework.Instance.StartCoroutine(LauchDamageBox(damageBoxArray));
                        ResourceManager.Instance.ReturnObjectToPool(gameObject);
                        targetHashSet.Clear();
                        return;
                    }
                }
                else
                {
                    if(transform.position.y < targetPosition.y && liveTime > 0.2f)
                    {
                        string[] damageBoxArray = projectileData.damageBoxs.Split('|');
                        ZendaRaFramework.Instance.StartCoroutine(LauchDamageBox(damageBoxArray));
                        ResourceManager.Instance.ReturnObjectToPool(gameObject);
                        targetHashSet.Clear();
                        return;
                    }
                }
            }
            //投掷物击中地面后
            if (transform.position.y < FightSceneManager.Instance.GroundLineY && projectileData.groundRemain)
            {
                //改rigidbody2D为不影响的类型
                GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
                
                //改贴图为掉地上的贴图
                switch (projectileData.id)
                {
                    // After the projectile drops below GroundLineY with groundRemain, its body
                    // turns Static so it stays where it landed, and the sprite switches to the
                    // grounded version. This runs again each frame while it lies there.
                    case "10111":
                        GetComponentInChildren<SpriteRenderer>().sprite = sprites[0];
                        break;
                    case "10411":
                        GetComponentInChildren<SpriteRenderer>().sprite = sprites[1];
                        break;
                }
                if (projectileData.id.Length == 6)
                {
                    GetComponentInChildren<SpriteRenderer>().sprite = sprites[0];
                }
                // From here on rotation and hits stop, and the particles are hidden until Init
                // shows them on the next reuse.
                touchGround = true;
                if (projectileData.groundRemain)
                {
                    HideAllParticle();
                }
            }
        }

        void FixedUpdate()
        {
            //如果不是触地状态,子弹方向角度会自动随轨迹曲折
            if (!touchGround)
            {
                if (projectileData.rotateType == RotateType.WithVelocity)
                {
                    // The rotation is recomputed every physics step so the projectile follows its
                    // falling arc, offset by the first child's tilt as in Init.
                    rigidbody2D.rotation = CalculateAngle(rigidbody2D.velocity) - transform.GetChild(0).localRotation.eulerAngles.z;
                }
                //旋转随机类型,可以锚定一个旋转方向
                else if (projectileData.rotateType == RotateType.Random)
                {
                    // Spins clockwise at rotationSpeed degrees per second around its own z axis.
                    transform.Rotate(-Vector3.forward * projectileData.rotationSpeed * Time.deltaTime, Space.Self);
                }
            }
        }

        /// <summary>
        /// Waits the flight time set in Init, then returns the object to the pool even if it never
        /// hit anything. StopAllCoroutines runs last because returning to the pool does not end
        /// this coroutine. Damage-box coroutines are started on ZendaRaFramework rather than on this
        /// object, so they keep running after this stop and after pooling.
        /// </summary>
        private IEnumerator Remove()
        {
            yield return new WaitForSeconds(duration);
            //如果伤害框没用了，就将循环协程结束
            ResourceManager.Instance.ReturnObjectToPool(gameObject);
            // Clearing the hit set here means the next user of this pooled instance starts with no
            // remembered targets.
            targetHashSet.Clear();
            StopAllCoroutines();
        }
       
        private void OnTriggerEnter2D(Collider2D collider)
        {
            //如果碰到的子弹不是角色也返回,所以子弹一般不会和子弹碰撞
            if (collider.GetCharacter() == null)
            {
                return;
            }

            //如果碰到的角色已死亡也返回
            if (collider.GetCharacter().IsDead)
            {
                return;
            }
            //如果碰到的子弹已经触底,返回
            if (touchGround == true)
            {
                return;
            }

            //不用对hashset进行是否为null的检查,因为projectile每次的复用都会强制检查add的时候是否为null
            //将碰到的物体的collider的实例id到targetHashSet遍历是否之前命中过，命中过就返回,防止穿箭伤害过多
            int colliderInstanceId = collider.gameObject.GetInstanceID();
            // The collider is recorded before the team and type filters below. A collider rejected
            // by a filter is therefore never checked again during this flight either.
            if (targetHashSet.Contains(colliderInstanceId))
            {
                return;
            }
            else
            {
                targetHashSet.Add(colliderInstanceId);
            }
            //如果只攻击自己且碰到的角色不是释放者,则返回
            if ((projectileData.attackTeamType & AttackTeamType.ToSelf) != 0 && collider.GetCharacter() != character)
            {
                // When the ToSelf flag is set, any character other than the shooter is dropped,
                // even if the team flags would allow it.
                return;
            }
            //如果不攻击对方且碰到的角色是敌对角色,则返回
            if ((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) == 0 && collider.GetCharacter().TeamType != character.TeamType)
            {
                // Characters on another team need ToAllOpponent, and characters on the same team
                // need ToAllTeammate.
                return;
            }
            //如果不攻击己方且碰到的角色是队友角色,则返回
            if ((projectileData.attackTeamType & AttackTeamType.ToAllTeammate) == 0 && collider.GetCharacter().TeamType == character.TeamType)
            {
                return;
            }
            //如果不攻击地面类型且碰到的角色是地面类型,则返回
            if ((projectileData.attackTargetType & AttackTargetType.ToGround) == 0 && collider.GetCharacter().CharacterData.selfType == CharacterType.Ground)
            {
                // The target-type flags are checked against the hit character's selfType, one flag
                // per type.
                return;
            }
            //如果不攻击空中类型且碰到的角色是空中类型,则返回
            if ((projectileData.attackTargetType & AttackTargetType.ToSky) == 0 && collider.GetCharacter().CharacterData.selfType == CharacterType.Sky)
            {
                return;
            }
            //如果不攻击建筑类型且碰到的角色是建筑类型,则返回
            if ((projectileData.attackTargetType & AttackTargetType.ToBuilding) == 0 && collider.GetCharacter().CharacterData.selfType == CharacterType.Building)
            {
                return;
            }

            // Reaching this point means every filter passed for a collider not hit before.
            string[] damageBoxArray = projectileData.damageBoxs.Split('|');
            //是否穿透,不穿透会销毁弓箭,也就是一击必破的效果
            switch (projectileData.passThroughType)
            {
                // NotPass hits once: it spawns its boxes and is pooled right away. DamagePass
                // keeps flying and spawns boxes once for each new collider. NoDamagePass has no
                // case here, so contact does nothing.
                case PassThroughType.NotPass:
                    ZendaRaFramework.Instance.StartCoroutine(LauchDamageBox(damageBoxArray));
                    //回收弓箭
                    ResourceManager.Instance.ReturnObjectToPool(gameObject);
                    targetHashSet.Clear();
                    break;
                case PassThroughType.DamagePass:
                    ZendaRaFramework.Instance.StartCoroutine(LauchDamageBox(damageBoxArray));
                    break;
            }
        }

        /// <summary>
        /// 创建弓箭
        /// </summary>
        public static void CreateProjectile(ProjectileData projectileData, Character character, Vector3 basePosition,
            Vector2 direction, Character target, Vector3 targetPosition)
        {
            //从对象池中取已有的GameObject
            GameObject projectileGameObject = ResourceManager.Instance.GetObjectFromPool("Prefab/Projectile/" + projectileData.resourcePath, true, 1, typeof(Projectile),false);
            // The offset is mirrored with OverturnX when the shooter faces left.
            if (character.CurrentHorizontalDirection == Direction.Left)
            {
                projectileGameObject.transform.position =
                    basePosition + projectileData.projectileOffset.OverturnX();
            }
            if (character.CurrentHorizontalDirection == Direction.Right)
            {
               projectileGameObject.transform.position =
                    basePosition + projectileData.projectileOffset;
            }
            //因为是对象池里取出的实例,所以可能不是初始预设状态,根据攻击阵营另外设置图层
            if (character.TeamType == TeamType.Player)
            {
                // The checks run in order and later matches overwrite earlier ones. For a Player
                // shooter, opponent-only gives PlayerProjectile, teammate-only or ToSelf gives
                // OpponentProjectile, and both team flags give AllProjectile. ToSelf with
                // ToAllOpponent ends as OpponentProjectile. If nothing matches, the layer left by
                // the pool stays.
                if ((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 && (projectileData.attackTeamType & AttackTeamType.ToAllTeammate) == 0)
                {
                    projectileGameObject.layer = LayerMask.NameToLayer("PlayerProjectile");
                }
                if ((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) == 0 && (projectileData.attackTeamType & AttackTeamType.ToAllTeammate) != 0)
                {
                    projectileGameObject.layer = LayerMask.NameToLayer("OpponentProjectile");
                }
                if ((projectileData.attackTeamType & AttackTeamType.ToSelf) != 0)
                {
                    projectileGameObject.layer = LayerMask.NameToLayer("OpponentProjectile");
                }
                if ((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 && (projectileData.attackTeamType & AttackTeamType.ToAllTeammate) != 0)
                {
                    projectileGameObject.layer = LayerMask.NameToLayer("AllProjectile");
                }
            }
            else if (character.TeamType == TeamType.Opponent)
            {
                // Mirror of the Player rules with the two layer names swapped. Both team flags
                // still give AllProjectile.
                if ((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 && (projectileData.attackTeamType & AttackTeamType.ToAllTeammate) == 0)
                {
                    projectileGameObject.layer = LayerMask.NameToLayer("OpponentProjectile");
                }
                if ((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) == 0 && (projectileData.attackTeamType & AttackTeamType.ToAllTeammate) != 0)
                {
                    projectileGameObject.layer = LayerMask.NameToLayer("PlayerProjectile");
                }
                if ((projectileData.attackTeamType & AttackTeamType.ToSelf) != 0)
                {
                    projectileGameObject.layer = LayerMask.NameToLayer("PlayerProjectile");
                }
                if ((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 && (projectileData.attackTeamType & AttackTeamType.ToAllTeammate) != 0)
                {
                    projectileGameObject.layer = LayerMask.NameToLayer("AllProjectile");
                }
            }
            Projectile projectile = projectileGameObject.GetComponent<Projectile>();
            // Init comes after the position is set because it measures the aim direction from
            // transform.position.
            projectile.Init(projectileData, character, target, targetPosition);
        }

        /// <summary>
        /// Runs the boxes in order, and each delay adds to the previous ones. For example, delays
        /// 0.2 and 0.3 spawn the boxes at 0.2 s and 0.5 s. The coroutine runs on ZendaRaFramework,
        /// so it outlives pooling of this projectile. The boxes are still created with this
        /// projectile as their source.
        /// </summary>
        protected virtual IEnumerator LauchDamageBox(string[] damageBoxArray)
        {
            for (int i = 0; i < damageBoxArray.Length; i++)
            {
                string damageBoxId = damageBoxArray[i];
                Dictionary<string, DamageBoxData> damageBoxDataDictionary = StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary;
                // An id missing from the dictionary throws KeyNotFoundException, which ends this
                // coroutine, so the boxes after it are not spawned.
                DamageBoxData damageBoxData = damageBoxDataDictionary[damageBoxId];
                if(damageBoxData.delayTime > 0)
                {
                    yield return new WaitForSeconds(damageBoxData.delayTime);
                }
                // While the shooter reference is null, its remaining boxes are skipped, but the
                // delays still run.
                if (character != null)
                {
                    DamageBox.CreateDamageBox(this, damageBoxData, character);
                }
            }
        }

        /// <summary>
        /// Returns a z rotation in degrees, where 0 points up and positive turns counterclockwise.
        /// Examples: (1, 1) gives -45, (1, 0) gives -90, (-1, 0) gives 90, (0, -1) gives 180, (-1,
        /// -1) gives 135 and (1, -1) gives -135. A zero vector returns float.MaxValue.
        /// </summary>
        private static float CalculateAngle(Vector2 direction)
        {
            if (direction.y > 0)
            {
                if (direction.x >= 0)
                {
                    return -Mathf.Atan(direction.x / direction.y) * 180 / Mathf.PI;
                }
                return Mathf.Atan(-direction.x / direction.y) * 180 / Mathf.PI;
            }
            else if (direction.y == 0)
            {
                if (direction.x > 0)
                {
                    return -90;
                }
                else if (direction.x == 0)
                {
                    return float.MaxValue;
                }
                return 90;
            }
            else
            {
                if (direction.x > 0)
                {
                    return -Mathf.Atan(-direction.y / direction.x) * 180 / Mathf.PI - 90;
                }
                else if (direction.x == 0)
                {
                    return 180;
                }
                return Mathf.Atan(direction.y / direction.x) * 180 / Mathf.PI + 90;
            }
        }
    }
}
