/*
 * Pooled base class for a battle unit. Update does nothing until Initialize has run. Initialize
 * resets identity, colliders and stats from level, equipment or NPC data, sets team layers,
 * collects the child Movement components and chooses the starting movement. After that, DoUpdate
 * runs every frame: it refreshes the cached aim, front and back points, optionally runs the foot
 * and side raycasts, lets the active Movement move the unit, copies that movement's animation
 * state and continues any push. Each SwitchTo method hands control from the old active movement to
 * a new one, and Translate clamps every position change and updates scale and draw order.
 */
using DG.Tweening;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
	/// <summary>
	/// A Character is the base of mob entities in this engine.
	/// The Character automatically sorts out important components
	/// like ground and side detection and provides move
	/// and attack capability.
	/// </summary>
	public class Character : PoolObject, IMob, IStrategy   //角色基类 IMob游戏实体接口 IStrategy
    {
		/// <summary>
		/// Whether or not to continue moving mid-air if you fall off of ground.
		/// </summary>
		[Header("Interactions")]    //interactive交互式
		public bool continueMovementOnFall;
		/// <summary>
		/// Whether or not to change all the colliders the Character has
		/// when the facing direction is changed. Necessary for certain
		/// attacks that are initiated off of a collider.
		/// </summary>
		public bool switchCollidersOnDirectionChange;
		/// <summary>
		/// A layer mask of layers to consider for collision and movement
		/// purposes. Typically just contains the walkable platform layer.
		/// </summary>
		[Space(10)]
		[Header("Collisions")]
		public LayerMask geometryLayerMask;
		/// <summary>
		/// A special layer mask to use for checking whether or not there
		/// is something in front of the character.
		/// </summary>
		public LayerMask sideLayerMask;
		public AnimationState defaultAnimationState;
        //角色是否掉落
		[HideInInspector]
		public bool characterCanFall;
        //脚部几何碰撞体高度
		[HideInInspector]
		public float feetHeight;
		//几何碰撞体前视距离
		/// <summary>
		/// How much farther than the geometry collider vertically to check for collisions
		/// to stick to the ground - essentially a snap distance.
		/// </summary>
		[HideInInspector]
		public float groundedLookAhead;
		/// <summary>
		/// Half of the overall width of the character's feet.
		/// </summary>
		[HideInInspector]
		public float feetWidth;
		/// <summary>
		/// Whether or not to detect side collisions (a resource intensive operation).
		/// </summary>
		[HideInInspector]
		public bool detectSideCollisions;
		/// <summary>
		/// Height of side collider to check side collisions from.
		/// </summary>
		[HideInInspector]
		public float sideHeight;
		/// <summary>
		/// Half of the overall width of the character.
		/// </summary>
		[HideInInspector]
		public float sideWidth;
		/// <summary>
		/// The facing direction to start the Character at.
		/// </summary>
		[Range(-1, 1)]
		public int startFacingDirection = 1;
		/// <summary>
		/// The max negative vertical speed this character can reach through gravity
		/// or another force in a direction downwards.
		/// </summary>
		[HideInInspector]
		public float terminalVelocity = -50;
		/// <summary>
		/// A custom gravity defined for this Character, if changed.
		/// </summary>
		[HideInInspector]
		public float customGravity = -50;
        //是否可以活动
        protected bool Active = true;

        //buff列表
        public List<Buff> buffList;
        /// <summary>
        /// Child transforms found by name in Initialize. DoUpdate copies their world positions into
        /// FrontPosition and BackPosition every frame without a null check, so the prefab must
        /// contain both.
        /// </summary>
        Transform frontPoint;
        Transform backPoint;
        /// <summary>
        /// Extra distance that both side raycasts look beyond their extent. InitMovement assigns it
        /// to the left and right smartcasts.
        /// </summary>
        protected const float DefaultSideLookAhead = 0.05f;      //默认边缘查看   
        private bool IsBeingBlastUp = false;  //是否被击飞
        /// <summary>
        /// Initialize replaces this with a new empty list on every call, so entries from an earlier
        /// pooled use do not carry over.
        /// </summary>
        public List<Collider2D> collisionerlist;  //碰撞盒表

        //是否死亡
        public bool IsDead = false;
        //是否玩家
        public bool isLeaderPlayer = false;

        //是否为基地
        public bool isBase = false;
        /// <summary>
        /// First child of the character. The sign of its localScale.x gives the facing, and its
        /// magnitude is the depth scale written by ChangeScale.
        /// </summary>
        private Transform model;

        /// <summary>
        /// Taken from CharacterLoader.Instance.TotalCount each time Initialize runs.
        /// </summary>
        public int Id;    //用作唯一识别

        //是否为滚动的木头
        public bool isRollingLog = false;

        //是否是女巫
        public bool isWitch = false;

        public bool ignoreOpponentBase = false;  //跳过攻击对方基地

        /// <summary>
        /// World position of the "AimPoint" child, refreshed at the start of each DoUpdate.
        /// SwitchToAttackMovement copies the target's value into the attack movement.
        /// </summary>
        public Vector3 AimPoint { get; set; }

        private Transform AimPointTransform { get; set; }   //瞄准点

        public float BodyFrontOffset { get; set; }

        public float BodyBackOffset { get; set; }

        public ArmRotator ArmRotator { get; set; }  //武器装配

        /// <summary>
        /// Must be assigned before Initialize, which reads AnimationBridge, ArmRotator and
        /// CharacterHurtBox from it.
        /// </summary>
        public Transform Skeleton;

        public Vector3 FrontPosition { get; set; }

        public Vector3 BackPosition { get; set; }

        /// <summary>
        /// Set to 0 in each DoUpdate before the active movement runs. Translate then sets it to the
        /// length of its last step after slow-down, so if a frame has several Translate calls, only
        /// the last one counts.
        /// </summary>
        public float CurrentSpeed { get; set; }    //当前速度
        public int MpProvide { get; set; }    //能量供应

        public string DropPackId { get; set; }  //掉落包Id
        public float DropPackChance { get; set; }   //掉落包几率

        /// <summary>
        /// Set by Translate from the sign of the horizontal step: Left, Right, or None when x is
        /// exactly zero.
        /// </summary>
        public Direction CurrentSpeedDirection { get; set; }  //当前速度方向  
        public SpriteRenderer shadow;

        /// <summary>
        /// Set at the end of Initialize. Until then, Update skips DoUpdate, so none of the cached
        /// references are read before they exist.
        /// </summary>
        bool initialized;  //是否已经初始化

        protected AnimationState animationState;   //动画状态
        protected string overrideState;
        /// <summary>
        /// One instance, created in InitMovement, is reused for every ChangeAnimationState event
        /// and updated in place on each change.
        /// </summary>
        protected AnimationEventArgs animationEventArgs;
        protected DamageInfoEventArgs damageEventArgs;
        protected bool grounded;   //是否在地上

        /// <summary>
        /// Transforms of every child Collider2D. It is filled in InitMovement only when
        /// switchCollidersOnDirectionChange is set, and SwitchColliders mirrors each one.
        /// </summary>
        protected Transform[] collidersForSwitching;  //用于转换的碰撞盒

        protected Character currentTarget;  //当前目标

        /// <summary>
        /// The smartcasts exist only when the matching flag (characterCanFall or
        /// detectSideCollisions) was set when InitMovement ran. DoUpdate calls the collision code
        /// only under the same flags.
        /// </summary>
        protected NoAllocationSmartcast footCollider;
        protected NoAllocationSmartcast rightSideCollider;
        protected NoAllocationSmartcast leftSideCollider;

        protected int animationPriority; //动画优先级

        protected DeathMovement deathMovement;  //死亡
        public GroundMovement groundMovement;   //地上状态
        protected Movement airMovement;   //空中状态
        protected BlastUpMovement blastUpMovement;   //击飞状态
        protected StandUpMovement standUpMovement;  //站立状态
        protected DodgeMovement dodgeMovement;  //躲避/闪避 动作
        protected DamageMovement damageMovement; //受伤
        protected IdleMovement idleMovement;  //闲置状态
        /// <summary>
        /// The only Movement whose DoMove runs each frame. DoUpdate copies its AnimationState into
        /// this Character.
        /// </summary>
        protected Movement activeMovement;  //目前状态
        protected Movement previousMovement;  //之前状态
        protected Movement activeAttack;   //目前攻击
        /// <summary>
        /// Every Movement component in the children. Each one receives Init(this), and
        /// SwitchDirection notifies each one of a direction change.
        /// </summary>
        protected Movement[] movements;
        protected AttackMovement attacks;  //攻击移动

        public bool JustBorn = true;       //刚刚出生
        /// <summary>
        /// Raw hit points. Assign through the Blood property so that the blood panel is updated
        /// too.
        /// </summary>
        protected float blood;

        private BloodPanel bloodPanel;
        private List<Transform> headColliders;  //头部
        private List<Transform> bodyColliders;  //身体

        private AnimationBridge animationBridge;
        //减速倍率
        private float slowDownRate;
        /// <summary>
        /// Every MeshRenderer in the children, cached in Initialize. ChangeSortingOrder sets their
        /// order by array index.
        /// </summary>
        private MeshRenderer[] meshRendererArray;

        /// <summary>
        /// Remaining distance of a push started by PushCharacter. DoUpdate calls DoPush while it is
        /// above zero, and a side hit in ApplySideCollisions sets it to zero to stop the push.
        /// </summary>
        private float pushDistance;
        /// <summary>
        /// Signed horizontal push speed in units per second: negative for Left, positive for Right.
        /// </summary>
        private float pushSpeed;

        public MeshRenderer MeshRenderer;
        private Canvas bloodCanvas;

        public SkeletonAnimation bodySkeleton;
        /// <summary>
        /// Translate clamps x to these limits. In Endless mode Initialize lowers the right limit to
        /// 29, and nothing shown raises it again for this instance.
        /// </summary>
        private float WORLD_LEFT_LIMIT = -7.1f;
        private float WORLD_RIGHT_LIMIT = 30.1f;

        /// <summary>
        /// The y scale of the model after the last ChangeScale. SwitchHorizontalDirection reuses
        /// its magnitude, so flipping the model keeps the depth scale.
        /// </summary>
        private float localScale;
        /// <summary>
        /// Height of the ground or sky band, chosen in Initialize from the character type.
        /// </summary>
        private float YDistance_Total;
        /// <summary>
        /// Distance of the current y above the bottom of the band, recomputed by ChangeScale.
        /// </summary>
        private float YDistance_Mine;
        /// <summary>
        /// One minus a global config value. This is how much the scale shrinks from the bottom of
        /// the band to its top.
        /// </summary>
        private float scaleDelta;
        private float currentScale;

        /// <summary>
        /// These read-only accessors return the movement components found by InitMovement. Each
        /// stays null if no child Movement of that type exists.
        /// </summary>
        public DeathMovement DeathMovement
        {
            get
            {
                return deathMovement;
            }
        }

        public BlastUpMovement BlastUpMovement
        {
            get
            {
                return blastUpMovement;
            }
        }

        public StandUpMovement StandUpMovement
        {
            get
            {
                return standUpMovement;
            }
        }

        public DodgeMovement DodgeMovement
        {
            get
            {
                return dodgeMovement;
            }
        }

        public DamageMovement DamageMovement
        {
            get
            {
                return damageMovement;
            }
        }

        public IdleMovement IdleMovement
        {
            get
            {
                return idleMovement;
            }
        }

        public AttackMovement Attacks
        {
            get
            {
                return attacks;
            }
        }

        /// <summary>
        /// Raised from the AnimationState setter only when the value actually changes.
        /// </summary>
        public event EventHandler<AnimationEventArgs> ChangeAnimationState;

        /// <summary>
        /// Raised with null arguments at the end of SwitchDirection.
        /// </summary>
        public event EventHandler<EventArgs> SwitchFaceDireciton;
        public virtual void OnSwitchDirection()
        {
            if (SwitchFaceDireciton != null)
            {
                SwitchFaceDireciton(this, null);
            }
        }
        protected virtual void OnChangeAnimationState(AnimationState state, AnimationState previousState)
        {
            if (ChangeAnimationState != null)
            {
                // The shared args are updated just before the call. The update is skipped when
                // there are no subscribers.
                animationEventArgs.UpdateAnimationEventArgs(state, previousState);
                ChangeAnimationState(this, animationEventArgs);
            }
        }

        /// <summary>
        /// Convenience wrapper for transform.
        /// </summary>
        public virtual Transform Transform
        {
            get
            {
                return transform;
            }
        }

        /// <summary>
        /// Convenience function to get the relative position of the
        /// character's side raycast collider.
        /// </summary>
        public virtual Vector3 FacingSidePosition
        {
            // Facing Left puts the point at -sideWidth, and any other direction uses +sideWidth.
            // For example, at (5, 0) with sideWidth 0.4 and sideHeight 1, facing Left gives (4.6,
            // 1, 0).
            get
            {
                Vector3 position;
                if (CurrentHorizontalDirection == Direction.Left)
                {
                    position = transform.position + (new Vector3(-1 * sideWidth, sideHeight, 0));
                }
                else
                {
                    position = transform.position + (new Vector3(1 * sideWidth, sideHeight, 0));
                }
                return position;
            }
        }

        /// <summary>
        /// What the current state of the animations should be.
        /// </summary>
        /// <value>The animation state.</value>
        public virtual AnimationState AnimationState
        {
            get
            {
                return animationState;
            }
            set
            {
                // Setting the same value raises nothing. Because the field changes after the
                // event, handlers see the old state passed as previousState while this property
                // still holds it.
                if (value != animationState)
                {
                    OnChangeAnimationState(value, animationState);
                    animationState = value;
                }

            }
        }
        public virtual Vector2 Velocity { get; set; }

        public virtual Vector2 PreviousVelocity { get; set; }

        public virtual CharacterState State { get; set; }

        /// <summary>
        /// Determine if this character is grounded or not.
        /// </summary>
        public virtual bool Grounded
        {
            get
            {
                return grounded;
            }
        }
        /// <summary>
        /// Returns a value corresponding to the unity layer that this Character
        /// is currently grounded ontop of. Will return -1 if not grounded. Useful
        /// for checking what type of ground we're currently walking on for determining
        /// certain things.
        /// </summary>
        public virtual int GroundLayer { get; protected set; }

        /// <summary>
        /// Always returns customGravity, which ApplyGravity adds to the vertical velocity each
        /// frame.
        /// </summary>
        public virtual float Gravity
        {
            get
            {
                return customGravity;
            }
        }

        public virtual Movement CurrentMovement
        {
            get
            {
                return activeMovement;
            }
        }

        public virtual float Friction { get; set; }

        /// <summary>
        /// Returns null when there is no target instead of dereferencing it.
        /// </summary>
        public virtual Transform CurrentTargetTransform
        {
            get
            {
                if (currentTarget == null)
                    return null;
                return currentTarget.transform;
            }
        }
        public virtual Character CurrentTarget
        {
            get
            {
                return currentTarget;
            }
        }

        //角色数据
        public virtual CharacterData CharacterData { get; set; }

        //HP最大值
        public virtual float MaxBlood { get; set; }

        /// <summary>
        /// The setter pushes the new value and MaxBlood to the cached BloodPanel if there is one.
        /// Initialize caches the panel before assigning Blood = MaxBlood, so the panel starts full.
        /// </summary>
        public virtual float Blood
        {
            set
            {
                blood = value;
                if (bloodPanel != null)
                {
                    bloodPanel.ChangeBlood(blood, MaxBlood);
                }
            }
            get
            {
                return blood;
            }
        }

        //阵营类别
        public virtual TeamType TeamType { get; set; }

        public virtual string CharacterId { get; set; }

        public virtual float DefenceValue { get; set; }

        public virtual float AttackValue { get; set; }

        public virtual AnimationBridge AnimationBridge { get; set; }

        public virtual int SortingOrder { get; set; }

        /// <summary>
        /// Written only by SwitchHorizontalDirection. ChangeScale reads it to choose the sign of
        /// the model's x scale.
        /// </summary>
        public Direction CurrentHorizontalDirection { get; set; }

        public Direction PreviousHorizontalDirection { get; set; }

        public Direction CurrentVerticalDirection { get; set; }

        public Direction PreviousVerticalDirection { get; set; }

        public Vector3 BornPosition { get; set; }

        public ArmController ArmController { get; set; }

        public PlayerController PlayerController { get; set; }

        public string AIID { get; set; }

        public NPCData NPCData { get; set; }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }

        private void Start()
        {
        }

        /// <summary>
        /// Runs nothing until Initialize has set initialized.
        /// </summary>
        private void Update()
        {
            if (initialized)
            {
                DoUpdate();
            }
        }

        /// <summary>
        /// Enables every child Collider2D and changes any "Head_NoUse" or "Body_NoUse" tag back to
        /// "Head" or "Body". This returns the colliders of a reused pooled character to their
        /// hittable tags.
        /// </summary>
        private void ShowAllColliders()
        {
            Collider2D[] cols = transform.GetComponentsInChildren<Collider2D>();
            for (int i = 0; i < cols.Length; i++)
            {
                cols[i].enabled = true;
                if (cols[i].tag.Equals("Head_NoUse"))
                {
                    cols[i].tag = "Head";
                }
                if (cols[i].tag.Equals("Body_NoUse"))
                {
                    cols[i].tag = "Body";
                }
            }
        }

        /// <summary>
        /// Initialize calls this through Invoke by method name 0.05 s after spawning, and calls
        /// EnableColliderBox at 0.1 s. Every child collider is therefore off for a short window.
        /// Renaming either method breaks the string-based Invoke without a compile error.
        /// </summary>
        private void DisableColliderBox()
        {
            Collider2D[] cols = GetComponentsInChildren<Collider2D>();
            for (int i = 0; i < cols.Length; i++)
            {
                cols[i].enabled = false;
            }
        }

        private void EnableColliderBox()
        {
            Collider2D[] cols = GetComponentsInChildren<Collider2D>();
            for (int i = 0; i < cols.Length; i++)
            {
                cols[i].enabled = true;
            }
        }

        //新增，用于气泡显示动画展示
        private void SetActiveTrue()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Must run on every spawn or reuse from the pool before the character acts. The steps run
        /// in this order: identity and flags, component lookups, colliders, stats, blood, layers,
        /// buffs, movements, initial movement, scale, then the delayed collider and birth timers.
        /// It expects children named "Skeleton", "Canvas" (or "Sprite/Canvas" for bases),
        /// "AimPoint", "FrontPoint" and "BackPoint", plus a BloodPanel on non-bases.
        /// </summary>
        public virtual void Initialize(TeamType teamType,CharacterData characterData, CharacterState initState,NPCData npcData = null)
        {
            Id = CharacterLoader.Instance.TotalCount;
            JustBorn = true;
            this.TeamType = teamType;
            this.CharacterData = characterData;
            this.NPCData = npcData;
            // The buff list survives pooling. Only the slow-down buff is removed further down, and
            // all other buffs stay.
            if(buffList == null)
            {
                buffList = new List<Buff>();
            }
            collisionerlist = new List<Collider2D>();
            this.animationBridge = Skeleton.GetComponent<AnimationBridge>();
            this.ArmRotator = Skeleton.GetComponent<ArmRotator>();
            // The leader player and bases keep the MeshRenderer assigned in the inspector. Other
            // characters look it up on the "Skeleton" child.
            if(!isLeaderPlayer && !isBase)
            {
                MeshRenderer = transform.Find("Skeleton").GetComponent<MeshRenderer>();
            }            
            model = transform.GetChild(0);

            ShowAllColliders();
            IsDead = false;
            if (isLeaderPlayer)
            {
                this.PlayerController = GetComponent<PlayerController>();
                this.PlayerController.Init();

                this.ArmController = GetComponent<ArmController>();
                this.ArmController.Init();
            }
            else
            {
                // Non-leaders activate the first child of the model, which may have been hidden by
                // an earlier use.
                transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            }

            //动态设置，避免看不到
            if (StrategyGameData.Instance.currentGameMode == GameMode.Endless)
            {
                // Pulls the right clamp in from 30.1 to 29 for Endless mode. The field is never
                // restored, so the value stays on this pooled instance.
                WORLD_RIGHT_LIMIT = 29f;
            }

            //创建人物碰撞盒
            Skeleton.GetComponent<CharacterHurtBox>().Init(this);
            //创建攻击射线
            AimPointTransform = transform.FindDeepChild("AimPoint");
            //创建攻击躲避的射线
            frontPoint = transform.FindDeepChild("FrontPoint");
            // FrontPoint and BackPoint are found the same way as AimPoint above. DoUpdate reads
            // all three every frame.
            backPoint = transform.FindDeepChild("BackPoint");

            //获取影子
            var shadowTransformTemp = transform.FindDeepChild("Shadow");
            // The shadow is optional. ChangeSortingOrder checks it for null before using it.
            if (shadowTransformTemp != null)
            {
                shadow = shadowTransformTemp.GetComponent<SpriteRenderer>();
                shadow.enabled = true;
            }
            // Non-base characters initialise the BloodPanel with blood and MaxBlood before the
            // stats below are recomputed. The later Blood = MaxBlood assignment pushes the new
            // values.
            if (isBase)
            {
                bloodCanvas = transform.Find("Sprite/Canvas").GetComponent<Canvas>();
            }
            else
            {
                bloodCanvas = transform.Find("Canvas").GetComponent<Canvas>();
                GetComponent<BloodPanel>().Init(this, blood, MaxBlood);
            }      
            meshRendererArray = GetComponentsInChildren<MeshRenderer>();
            // The config value is treated as a percentage. For example, a value of 30 gives 0.3,
            // and Translate then scales every slowed step by 0.7.
            slowDownRate = StrategyGameData.Instance.attackDataConfig.buffDataDictionary["116111"].value * 0.01f;

            // Ground, Building, Null and Base use the ground band, and Sky uses the sky band. For
            // any other type, YDistance_Total and scaleDelta keep whatever they held before.
            if (characterData.selfType == CharacterType.Ground || characterData.selfType == CharacterType.Building || characterData.selfType == CharacterType.Null || characterData.selfType == CharacterType.Base)
            {
                YDistance_Total = CharacterLoader.Instance.GROUND_Y_MAX - CharacterLoader.Instance.GROUND_Y_MIN;
                scaleDelta = 1 - StrategyGameData.Instance.globalDataConfig.globalDataDictionary["108"].value;
            }
            if (characterData.selfType == CharacterType.Sky)
            {
                YDistance_Total = CharacterLoader.Instance.SKY_Y_MAX - CharacterLoader.Instance.SKY_Y_MIN;
                scaleDelta = 1 - StrategyGameData.Instance.globalDataConfig.globalDataDictionary["109"].value;
            }            

            // Player units take stats from their level. The leader takes attack from the equipped
            // weapon, and defence and HP from the equipped gear. Opponents take stats from NPC
            // data.
            if (teamType == TeamType.Player)   //玩家
            {
                if(!isLeaderPlayer)
                {
                    CalculateProperties(characterData);

                }
                else
                {
                    AttackValue = StrategyGameData.Instance.weaponConfig.weaponDataDictionary[StrategyGameData.Instance.profile.WeaponId].attack;
                    DefenceValue = StrategyGameData.Instance.equipConfig.equipDataDictionary[StrategyGameData.Instance.profile.EquipId].defence;
                    MaxBlood = StrategyGameData.Instance.equipConfig.equipDataDictionary[StrategyGameData.Instance.profile.EquipId].hp;
                }
            }
            else   //对手
            {
                //变强
                if(npcData != null)
                {
                    CalculateProperties(npcData);
                }
                // A base that also has NPC data runs both branches. Its CharacterData then
                // overwrites attack, defence, HP and AIID, while the drop and MP values from the
                // NPC data remain.
                if (isBase || npcData == null)
                {
                    CalculateProperties(characterData);
                }
            }
            bloodPanel = GetComponent<BloodPanel>();
            // MaxBlood is set by the branches above, so assigning it here starts the character at
            // full health and refreshes the panel.
            Blood = MaxBlood;

            //玩家角色改变layer
            //标记碰撞检测用的路面 碰撞对象
            if (teamType == TeamType.Player)
            {
                // The side raycasts look only at the opposing team's layer, so units collide with
                // enemies and pass through allies. This must happen before InitMovement, which
                // copies sideLayerMask.value into the side smartcasts.
                sideLayerMask = 1 << LayerMask.NameToLayer("Opponent");
                Utility.SetLayerId(transform, LayerMask.NameToLayer("Player"));
            }
            else if (teamType == TeamType.Opponent)
            {
                sideLayerMask = 1 << LayerMask.NameToLayer("Player");
                Utility.SetLayerId(transform, LayerMask.NameToLayer("Opponent"));
                if(!isBase)
                {
                    // Non-base opponents start facing left.
                    SwitchHorizontalDirection(Direction.Left);
                }
            }
            
            //监听deadline
            if (StrategyGameData.Instance.currentGameMode == GameMode.Endless)
            {
                // In Endless mode, player units get a DeadLine component (reused or added) bound
                // to this character, and opponents lose any DeadLine they had.
                if (teamType == TeamType.Player)
                {
                    if (transform.HasComponent<DeadLine>())
                    {
                        GetComponent<DeadLine>().Init(this);
                    }
                    else
                    {
                        DeadLine deadLine = gameObject.AddComponent<DeadLine>();
                        deadLine.Init(this);
                    }
                }
                else if (transform.HasComponent<DeadLine>())
                {
                    Destroy(GetComponent<DeadLine>());
                }
            }

            //移除减速buff
            if (ContainsBuff(BuffType.SlowDown))
            {
                // Removes the slow-down component from the list and destroys it. Unity defers
                // Destroy to the end of the frame, but because the list entry is already gone,
                // ContainsBuff no longer reports the buff.
                buffList.Remove(GetComponent<Buff_SlowDown>());
                Destroy(GetComponent<Buff_SlowDown>());
            }

            // InitMovement runs after the layer setup so that the smartcasts get the final masks.
            // ChangeSortingOrder needs meshRendererArray and bloodCanvas, which were assigned
            // above.
            InitMovement();
            ChangeSortingOrder();

            // Both activeMovement and previousMovement are first set to the chosen movement, so
            // the SwitchTo call's LosingControl and GainingControl act on that same component.
            // Idle type 1 is the free idle, and 0 is the fight idle for IDLE_FIGHT and any other
            // state.
            switch (initState)
            {
                case CharacterState.GROUND:
                    activeMovement = groundMovement;
                    previousMovement = groundMovement;
                    SwitchToGroundMovement(false);   //到目前状态
                    break;
                case CharacterState.IDLE_FREE:
                    activeMovement = idleMovement;
                    previousMovement = idleMovement;
                    SwitchToIdleMovement(false, 1);  //自由状态的闲置
                    break;
                case CharacterState.IDLE_FIGHT:
                    activeMovement = idleMovement;
                    previousMovement = idleMovement;
                    SwitchToIdleMovement(false, 0);  //作战状态的闲置
                    break;
                default:
                    activeMovement = idleMovement;
                    previousMovement = idleMovement;
                    SwitchToIdleMovement(false, 0);  //作战状态的闲置 
                    break;                
            }
            initialized = true;
            if(!isLeaderPlayer && !isBase)
            {
                if (bodySkeleton == null)
                {
                    bodySkeleton = transform.GetComponentInChildren<SkeletonAnimation>();
                }
                if(characterData.Id.Equals("111"))
                {
                    bodySkeleton.ClearState();
                }
            }            
            // Recomputes the scale from the final position and facing. This also replaces the
            // scale that SwitchHorizontalDirection set above from the previous localScale.
            ChangeScale();
            // JustBorn stays true until Born runs 0.1 s later. These timers use Unity's Invoke by
            // method name, so they run only while the object stays active.
            Invoke("DisableColliderBox", 0.05f);
            Invoke("EnableColliderBox", 0.1f);
            Invoke("Born", 0.1f);
        }

        private void Born()
        {
            JustBorn = false;
        }

        /// <summary>
        /// Coroutine that waits 0.1 s and then enables MeshRenderer. It fails if MeshRenderer was
        /// never assigned.
        /// </summary>
        IEnumerator ShowMeshRenderer()
        {
            yield return new WaitForSeconds(0.1f);
            MeshRenderer.enabled = true;
        }

        //通过NPC数据转化的Character数据 改变指定数据
        private CharacterData NPCData2CharacterData(CharacterData characterData,NPCData npcData)
        {
            // Returns the input unchanged when npcData is null. Otherwise it overwrites attack,
            // defence, hp and AI id on the passed CharacterData and sets the drop and MP fields on
            // this Character.
            if(npcData == null)
            {
                return characterData;
            }
            characterData.attack = npcData.attack;
            characterData.defence = npcData.defence;
            characterData.hp = npcData.hp;
            characterData.AIBehaviorId = npcData.aiId;
            DropPackId = npcData.dropPackageId;
            DropPackChance = npcData.dropChance;
            MpProvide = npcData.mpProvide;
            return characterData;
        }

        /// <summary>
        /// Level 0 uses the base stats. Level n uses growList[n - 1]: for example, Level 3 reads
        /// growList[2]. A level above the list's count throws an out-of-range exception.
        /// </summary>
        private void CalculateProperties(CharacterData characterData)
        {
            if(characterData.Level == 0)
            {
                AttackValue = characterData.attack;
                DefenceValue = characterData.defence;
                MaxBlood = characterData.hp;
            }
            else
            {
                AttackValue = characterData.growList[characterData.Level - 1].attack;
                DefenceValue = characterData.growList[characterData.Level - 1].defence;
                MaxBlood = characterData.growList[characterData.Level - 1].hp;
            }
            AIID = characterData.AIBehaviorId;
        }

        /// <summary>
        /// Copies NPC combat stats, AI id, drop pack and MP supply directly, with no level lookup.
        /// </summary>
        private void CalculateProperties(NPCData npcData)
        {
            AttackValue = npcData.attack;
            DefenceValue = npcData.defence;
            MaxBlood = npcData.hp;
            AIID = npcData.aiId;
            DropPackId = npcData.dropPackageId;
            DropPackChance = npcData.dropChance;
            MpProvide = npcData.mpProvide;
        }

        /// <summary>
        /// Called once per Initialize. On a reused object, the previous attack, ground and death
        /// movements are cleared first.
        /// </summary>
        protected virtual void InitMovement()
        {
            if (movements != null)
            {
                if (attacks != null)
                {
                    attacks.Clear();
                }
                if (groundMovement != null)
                {
                    groundMovement.Clear();
                }
                if (deathMovement != null)
                {
                    deathMovement.Clear();
                }
            }

            // Because of the null checks below, the movement components found on the first call
            // are kept on later calls, and only the first component of each type is stored.
            movements = GetComponentsInChildren<Movement>();
            for (int i = 0; i < movements.Length; i++)
            {
                if (movements[i] is AttackMovement && attacks == null)     //攻击状态
                {
                    attacks = (AttackMovement)movements[i];
                }
                if (movements[i] is DeathMovement && deathMovement == null)
                {
                    deathMovement = (DeathMovement)movements[i];
                }
                if (movements[i] is GroundMovement && groundMovement == null)
                {
                    groundMovement = (GroundMovement)movements[i];
                }
                if (movements[i] is AirMovement && airMovement == null)
                {
                    airMovement = movements[i];
                }
                if (movements[i] is DodgeMovement && dodgeMovement == null)
                {
                    dodgeMovement = (DodgeMovement)movements[i];
                }
                if (movements[i] is BlastUpMovement && blastUpMovement == null)
                {
                    blastUpMovement = (BlastUpMovement)movements[i];
                }
                if (movements[i] is DamageMovement && damageMovement == null)
                {
                    damageMovement = (DamageMovement)movements[i];
                }
                if (movements[i] is StandUpMovement && standUpMovement == null)
                {
                    standUpMovement = (StandUpMovement)movements[i];
                }
                if (movements[i] is IdleMovement && idleMovement == null)
                {
                    idleMovement = (IdleMovement)movements[i];
                }
                // Every Movement is initialised with this Character, including ones that do not
                // match any field above.
                movements[i].Init(this);
            }
            activeAttack = null;
            
            //状态改变基类实体初始化
            animationEventArgs = new AnimationEventArgs(AnimationState.NONE, AnimationState.NONE);
            damageEventArgs = new DamageInfoEventArgs();
            if (switchCollidersOnDirectionChange)
            {
                // Records the transform of each child collider, so SwitchColliders can mirror them
                // when the facing changes.
                collidersForSwitching = GetComponentsInChildren<Collider2D>().Select((c) => c.transform).ToArray();
            }

            // The foot cast spans feetWidth by feetHeight, uses the geometry mask and extends
            // groundedLookAhead further, as used in ApplyFeetCollisions.
            if (characterCanFall)
            {
                /* Init NoAllocationSmartcasts */
                footCollider = new NoAllocationSmartcast();
                footCollider.Mob = this;
                footCollider.RaycastType = MyRaycastType.FOOT;
                footCollider.Extent = new Vector3(feetWidth, feetHeight);
                footCollider.Transform = transform;
                footCollider.LayerMask = geometryLayerMask.value;
                footCollider.LookAhead = groundedLookAhead;
            }

            if (detectSideCollisions)   //是否检查侧面碰撞
            {
                rightSideCollider = new NoAllocationSmartcast();
                rightSideCollider.Mob = this;
                rightSideCollider.RaycastType = MyRaycastType.SIDE_RIGHT;
                rightSideCollider.Extent = new Vector3(sideWidth, 0);
                rightSideCollider.Transform = transform;
                rightSideCollider.LayerMask = sideLayerMask.value;
                rightSideCollider.LookAhead = DefaultSideLookAhead;

                leftSideCollider = new NoAllocationSmartcast();
                leftSideCollider.Mob = this;
                leftSideCollider.RaycastType = MyRaycastType.SIDE_LEFT;
                // The left cast uses a negative extent so that it probes toward -x, mirroring the
                // right cast.
                leftSideCollider.Extent = new Vector3(-sideWidth, 0);
                leftSideCollider.Transform = transform;
                leftSideCollider.LayerMask = sideLayerMask.value;
                leftSideCollider.LookAhead = DefaultSideLookAhead;
            }
        }

        /// <summary>
        /// Every SwitchTo method always returns true. When the requested movement is missing,
        /// nothing changes. Otherwise the old movement gets LosingControl before the new one gets
        /// GainingControl.
        /// </summary>
        public bool SwitchToIdleMovement(bool forceChange,int idleType)
        {
            if (idleMovement != null)
            {
                if (forceChange)
                {
                }
                previousMovement = activeMovement;
                activeMovement = idleMovement;
                idleMovement.idleType = idleType;
                previousMovement.LosingControl();
                activeMovement.GainingControl();
            }
            return true;
        }

        public bool SwitchToGroundMovement(bool forceChange)
        {
            if (groundMovement != null)
            {
                if (forceChange)
                {
                }
                previousMovement = activeMovement;
                activeMovement = groundMovement;
                // Walking speeds are copied from CharacterData each time ground movement takes
                // over, so a change in the data takes effect on the next switch.
                groundMovement.speed = CharacterData.speed_forward;
                groundMovement.speed_warning = CharacterData.speed_warning;
                previousMovement.LosingControl();
                activeMovement.GainingControl();
            }
            return true;
        }

        public bool SwitchToAttackMovement(bool forceChange,bool attackBase, Character target,int attackIndex = 0)
        {
            if (attacks != null)
            {
                if (forceChange)
                {
                }

                previousMovement = activeMovement;
                activeMovement = attacks;
                attacks.target = target;
                attacks.CurrentAttack = attackIndex;
                // With a null target, targetPosition keeps its previous value while target becomes
                // null.
                if(target != null)
                {
                    attacks.targetPosition = target.AimPoint;
                }
                if(attackBase == true)
                {
                    attacks.attackBase = true;
                }
                else
                {
                    attacks.attackBase = false;
                }
                previousMovement.LosingControl();
                activeMovement.GainingControl();
            }
            return true;
        }
        public bool SwitchToDodgeMovement(bool forceChange, float dodgeDistance)
        {
            if (dodgeMovement != null)
            {
                if (forceChange)
                {
                }
                previousMovement = activeMovement;
                activeMovement = dodgeMovement;
                dodgeMovement.dodgeDistance = dodgeDistance;
                previousMovement.LosingControl();
                activeMovement.GainingControl();
            }
            return true;
        }

        public bool SwitchToDamageMovement(bool forceChange, DamageInfo damageInfo)
        {
            if (damageMovement != null)
            {
                // A forced damage switch stops every coroutine on the AnimationBridge first,
                // cutting off any animation sequence already running.
                if (forceChange)
                {
                    if(animationBridge != null)
                    {
                        animationBridge.StopAllCoroutines();
                    }                    
                }
                previousMovement = activeMovement;
                activeMovement = damageMovement;
                damageMovement.damageinfo = damageInfo;
                previousMovement.LosingControl();
                activeMovement.GainingControl();
            }
            return true;
        }

        public bool SwitchToDeathMovement(bool forceChange, DamageInfo damageInfo = null,bool wujin = false)
        {
            // IsDead is set even when there is no death movement.
            IsDead = true;
            if (deathMovement != null)
            {
                if (forceChange)
                {
                }
                deathMovement.wujin = wujin;
                previousMovement = activeMovement;
                activeMovement = deathMovement;
                deathMovement.damageInfo = damageInfo;
                previousMovement.LosingControl();
                activeMovement.GainingControl();
            }
            return true;
        }

        public void BlastUp(float velocityY)
        {
            IsBeingBlastUp = true;
        }

        /// <summary>
        /// Event handler that goes back to the fight idle unless the character is already in its
        /// death movement.
        /// </summary>
        private void ReturnIdle(object sender, EventArgs e)
        {
            if (activeMovement != deathMovement)
            {
                SwitchToIdleMovement(false, 0);
            }            
        }

        /// <summary>
        /// Runs each frame after Initialize, in this order: cache positions, run the foot and side
        /// collisions, move, copy the animation state, push, and finally return the object to the
        /// pool if it is marked for recycling.
        /// </summary>
        protected virtual void DoUpdate()
        {
            PreviousVelocity = Velocity;

            AimPoint = AimPointTransform.position;
            FrontPosition = frontPoint.position;
            BackPosition = backPoint.position;
            if (characterCanFall)    //玩家能否掉落
            {
                DoFeetCollisions();
            }
            if (detectSideCollisions)   //侧面碰撞
            {
                ApplySideCollisions();
            }
            
            //判断移动能力
            CurrentSpeed = 0f;
            //位移移动 ...............
            if(!FightSceneManager.Instance.GameEnd)
            {
                // Movement is frozen once the fight has ended, but the animation state below is
                // still copied every frame.
                activeMovement.DoMove();
            }            
            this.AnimationState = activeMovement.AnimationState;
            // Any push continues after the movement's own motion in the same frame.
            if (pushDistance > 0)
            {
                DoPush();
            }
            // Recycling happens at the end of the frame's work, so this frame's movement and push
            // still apply.
            if(State == CharacterState.Recycle)
            {
                ResourceManager.Instance.ReturnObjectToPool(gameObject);
            }
            
        }
        /// <summary>
        /// The scale falls linearly with height inside the band. For example, with a band 4 units
        /// tall and scaleDelta 0.2, a unit 2 units above the bottom gets 1 - 2 × 0.2 / 4 = 0.9.
        /// </summary>
        private void ChangeScale()
        {
            if (CharacterData.selfType == CharacterType.Ground||CharacterData.selfType == CharacterType.Building || CharacterData.selfType == CharacterType.Base)
            {
                YDistance_Mine = transform.position.y - CharacterLoader.Instance.GROUND_Y_MIN;
            }
            if(CharacterData.selfType == CharacterType.Sky)
            {
                YDistance_Mine = transform.position.y - CharacterLoader.Instance.SKY_Y_MIN;
            }
            currentScale = 1 - (YDistance_Mine * scaleDelta / YDistance_Total);

            // Bases keep their model scale. In every case, localScale is then taken from the
            // model's current y scale.
            if (CurrentHorizontalDirection == Direction.Left && !isBase)
            {
                model.localScale = new Vector3(-currentScale, currentScale, currentScale);
            }
            if (CurrentHorizontalDirection == Direction.Right && !isBase)
            {
                model.localScale = new Vector3(currentScale, currentScale, currentScale);
            }

            localScale = model.localScale.y;
        }

        /// <summary>
        /// Counts down every attack cooldown except the one whose attackData matches without, using
        /// Time.deltaTime. A cooldown stops counting once it reaches zero or below, and it may end
        /// slightly negative.
        /// </summary>
        public void RunCD(AttackData without = null)
        {
            if (attacks != null)
            {
                for (int i = 0; i < attacks.attacksDataList.Count; i++)
                {
                    if (attacks.attacksDataList[i].attackData != without)
                    {
                        if (attacks.attacksDataList[i].currentCD > 0)
                        {
                            attacks.attacksDataList[i].currentCD -= Time.deltaTime;
                        }
                    }
                }
            }
        }

        protected virtual void TransitionMovementControl()
        {

        }

        /// <summary>
        /// The x sign gives the facing, and the magnitude comes from the stored localScale. Only
        /// CurrentHorizontalDirection changes here: SwitchDirection is not called and no event is
        /// raised.
        /// </summary>
        public void SwitchHorizontalDirection(Direction direction)
        {
            if(model == null)
            {
                model = transform.GetChild(0);
            }            
            switch (direction)
            {
                case Direction.Left:
                    model.localScale = new Vector3(-1 * Mathf.Abs(localScale), localScale, localScale);
                    CurrentHorizontalDirection = Direction.Left;
                    break;
                case Direction.Right:
                    model.localScale = new Vector3(1 * Mathf.Abs(localScale), localScale, localScale);
                    CurrentHorizontalDirection = Direction.Right;
                    break;
                // Faces the opposing base. For example, an opponent at x = 10 with the player base
                // at x = -5 turns Left. When the x values are equal, it turns Right.
                case Direction.FaceOpponentBase:
                    if(this.TeamType == TeamType.Opponent)
                    {
                        if (transform.position.x > FightSceneManager.Instance.playerBasePosition.x)
                        {
                            SwitchHorizontalDirection(Direction.Left);
                        }
                        else
                        {
                            SwitchHorizontalDirection(Direction.Right);
                        }
                    }
                    else
                    {
                        if (transform.position.x > FightSceneManager.Instance.enemyBasePosition.x)
                        {
                            SwitchHorizontalDirection(Direction.Left);
                        }
                        else
                        {
                            SwitchHorizontalDirection(Direction.Right);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        public void SwitchVerticalDirection(Direction direction)
        {
            switch (direction)
            {
                case Direction.Down:
                    model.localScale = new Vector3(model.localScale.x, 0.5f, model.localScale.z);
                    CurrentVerticalDirection = Direction.Down;
                    break;
                case Direction.Up:
                    model.localScale = new Vector3(model.localScale.x, 0.5f, model.localScale.z);
                    CurrentVerticalDirection = Direction.Up;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Negates the x scale of each recorded collider. SwitchDirection calls this only when
        /// switchCollidersOnDirectionChange is set, which is also when the array is built.
        /// </summary>
        protected virtual void SwitchColliders()
        {
            for (int i = 0; i < collidersForSwitching.Length; i++)
            {
                collidersForSwitching[i].localScale = new Vector3(-collidersForSwitching[i].localScale.x, collidersForSwitching[i].localScale.y, collidersForSwitching[i].localScale.z);
            }
        }

        /// <summary>
        /// Gravity is applied only when the foot raycast this frame found no ground within the
        /// look-ahead.
        /// </summary>
        protected virtual void DoFeetCollisions()
        {
            if (characterCanFall)
            {
                ApplyFeetCollisions();

                if (!grounded)
                {
                    //可掉落
                    ApplyGravity();
                }
            }
        }

        //切换方向
        public virtual void SwitchDirection()
        {
            // Direction changes are refused while damaged, while dead, or before InitMovement has
            // filled movements. This method does not set CurrentHorizontalDirection itself.
            if (State == CharacterState.DAMAGED
                || State == CharacterState.DEAD
                || movements == null)
            {
                return;
            }

            if (switchCollidersOnDirectionChange)
            {   
                SwitchColliders();
            }

            for (int i = 0; i < movements.Length; i++)
            {
                movements[i].SwitchDirection();
            }

            // Subscribers are notified only after every movement has handled the switch.
            OnSwitchDirection();
        }

        /// <summary>
        /// Returns the character to free idle with zero velocity and re-enables the collider on the
        /// first CharacterHurtBox found in its children.
        /// </summary>
        public virtual void Reset()
        {
            State = CharacterState.IDLE_FREE;
            SetVelocityX(0f);
            SetVelocityY(0f);
            CharacterHurtBox hurtBox = gameObject.GetComponentInChildren<CharacterHurtBox>();
            if (hurtBox != null && hurtBox.GetComponent<Collider2D>() != null)
            {
                hurtBox.GetComponent<Collider2D>().enabled = true;
            }
        }

        public virtual void Heal(int amount)
        {

        }

        /// <summary>
        /// Linear scan by buffData.buffType. A null or empty list returns false.
        /// </summary>
        public bool ContainsBuff(BuffType buffType)
        {
            if(buffList == null || buffList.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < buffList.Count; i++)
            {
                if(buffList[i].buffData.buffType == buffType)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Lower y gives a higher order, so units further down are drawn in front. For example, at
        /// y = -0.5 the order is 64, the blood canvas gets 65, and the leader's first three
        /// renderers get 65, 66 and 67. At y = 0.5 the order is 1024 - 64 = 960 and the canvas gets
        /// 961. The shadow is written only in the y &lt; 0 branch.
        /// </summary>
        public void ChangeSortingOrder()
        {
            for (int i = 0; i < meshRendererArray.Length; i++)
            {
                if (transform.position.y < 0)
                {
                    if (isLeaderPlayer)
                    {
                        if (i == 0)
                        {
                            meshRendererArray[i].sortingOrder = -(int)(transform.position.y * 128) + 1;
                        }
                        else if (i == 1)
                        {
                            meshRendererArray[i].sortingOrder = -(int)(transform.position.y * 128) + 2;
                        }
                        else if (i == 2)
                        {
                            meshRendererArray[i].sortingOrder = -(int)(transform.position.y * 128) + 3;
                        }
                        else
                        {
                            meshRendererArray[i].sortingOrder = -(int)(transform.position.y * 128);
                        }
                    }
                    else
                    {
                        meshRendererArray[i].sortingOrder = -(int)(transform.position.y * 128);
                    }
                    bloodCanvas.sortingOrder = -(int)(transform.position.y * 128) + 1;
                    if (shadow != null)
                    {
                        shadow.sortingOrder = -(int)(transform.position.y * 128);
                    }
                }
                if (transform.position.y >= 0)
                {
                    meshRendererArray[i].sortingOrder = (int)(1024 - transform.position.y * 128);
                    bloodCanvas.sortingOrder = (int)(1024 - transform.position.y * 128) + 1;
                }
            }
        }
        /// <summary>
        /// All position changes made through this class go through here. It applies the slow-down,
        /// records the direction and speed, clamps to the type's vertical band and the world x
        /// limits, then refreshes scale and draw order.
        /// </summary>
        public virtual void Translate(float x, float y)
        {
            // Super armor cancels the slow-down. For example, with slowDownRate 0.3, a step of (1,
            // 0.5) becomes (0.7, 0.35).
            if(ContainsBuff(BuffType.SlowDown) && !ContainsBuff(BuffType.SuperArmor))
            {
                x *= (1 - slowDownRate);
                y *= (1 - slowDownRate);
            }            
            transform.Translate(x, y, 0);
            if(x < 0)
            {
                CurrentSpeedDirection = Direction.Left;
            }
            else if(x > 0)
            {
                CurrentSpeedDirection = Direction.Right;
            }
            else
            {
                CurrentSpeedDirection = Direction.None;
            }
            // Measured after slow-down. For example, a step of (0.3, 0.4) gives a speed of 0.5.
            CurrentSpeed = Mathf.Sqrt(x * x + y * y); //实际速度
            // Ground and Building share the ground band, and Sky has its own. Base, Null and other
            // types are not clamped vertically. Each clamp also sets z to 0.
            switch (CharacterData.selfType)
            {
                case CharacterType.Ground:
                    if (transform.position.y > CharacterLoader.Instance.GROUND_Y_MAX)
                    {
                        transform.position = new Vector3(transform.position.x, CharacterLoader.Instance.GROUND_Y_MAX, 0);
                    }
                    else if (transform.position.y < CharacterLoader.Instance.GROUND_Y_MIN)
                    {
                        transform.position = new Vector3(transform.position.x, CharacterLoader.Instance.GROUND_Y_MIN, 0);
                    }
                    break;
                case CharacterType.Building:
                    if (transform.position.y > CharacterLoader.Instance.GROUND_Y_MAX)
                    {
                        transform.position = new Vector3(transform.position.x, CharacterLoader.Instance.GROUND_Y_MAX, 0);
                    }
                    else if (transform.position.y < CharacterLoader.Instance.GROUND_Y_MIN)
                    {
                        transform.position = new Vector3(transform.position.x, CharacterLoader.Instance.GROUND_Y_MIN, 0);
                    }
                    break;
                case CharacterType.Sky:
                    if (transform.position.y > CharacterLoader.Instance.SKY_Y_MAX)
                    {
                        transform.position = new Vector3(transform.position.x, CharacterLoader.Instance.SKY_Y_MAX, 0);
                    }
                    else if (transform.position.y < CharacterLoader.Instance.SKY_Y_MIN)
                    {
                        transform.position = new Vector3(transform.position.x, CharacterLoader.Instance.SKY_Y_MIN, 0);
                    }
                    break;
                default:
                    break;
            }

            // The horizontal clamp applies to every type, including pushed and falling units.
            if (transform.position.x < WORLD_LEFT_LIMIT)
            {
                transform.position = new Vector3(WORLD_LEFT_LIMIT, transform.position.y,0);
            }
            if (transform.position.x > WORLD_RIGHT_LIMIT)
            {
                transform.position = new Vector3(WORLD_RIGHT_LIMIT, transform.position.y, 0);
            }
            // Scale and sorting depend on the final clamped y, so they are recomputed last.
            ChangeScale();
            ChangeSortingOrder();
        }

        public virtual void AddVelocity(float x, float y)
        {
            Velocity = new Vector2(Velocity.x + x, Velocity.y + y);
        }

        public virtual void SetVelocityX(float x)
        {
            Velocity = new Vector2(x, Velocity.y);
        }

        public virtual void SetVelocityY(float y)
        {
            Velocity = new Vector2(Velocity.x, y);
        }

        public virtual void AddAnimationState(AnimationState state)
        {
            AnimationState = state;
        }

        //重力属性
        public virtual void ApplyGravity()
        {
            // Velocity is updated before the position. For example, with gravity -50 and a frame
            // time of 0.02, vertical speed drops by 1 per frame until it reaches terminalVelocity,
            // and the unit then moves by speed × frame time.
            AddVelocity(0, TimeManager.FrameTime * customGravity);
            if (Velocity.y < terminalVelocity)
            {
                SetVelocityY(terminalVelocity);
            }
            Translate(0, Velocity.y * TimeManager.FrameTime);
        }



        //脚部碰撞 -> 处理实体移动
        public virtual void ApplyFeetCollisions()
        {
            // grounded and GroundLayer are reset on every call, so they reflect only this frame's
            // single foot raycast.
            float resolveDY = 0; //处理位移y
            float snapToYTopCenter = float.MaxValue;
            GroundLayer = -1;   //设为空中
            grounded = false;
            RaycastHit2D hit = footCollider.GetRaycastHit();
            if (hit.collider != null)
            {
                // Signed distance to the hit, where negative means overlap. For example, with
                // fraction 0.5, Length 1 and LookAhead 0.2: 0.5 × 1.2 - 1 = -0.4.
                float distanceY = hit.fraction * (footCollider.Length + footCollider.LookAhead) - footCollider.Length;
                if (distanceY < resolveDY)
                {
                    resolveDY = distanceY;  //脚部从 平面 - 几何碰撞体高度 = y
                }
                // Any hit up to groundedLookAhead counts as grounded, which allows snapping down
                // onto ground slightly below the feet.
                if (distanceY <= groundedLookAhead)  //落地前的距离到达，判断为落地
                {
                    grounded = true;
                    if (distanceY < snapToYTopCenter)
                        snapToYTopCenter = distanceY;
                    GroundLayer = hit.collider.gameObject.layer; //设置所在平面（层级）
                }
            }

            //落地校验
            if (grounded)
            {
                //之前的起跳恢复平面
                if (Velocity.y <= 0)
                {
                    // Downward speed is zeroed on landing, but upward speed is kept so that a jump
                    // or blast can leave the ground.
                    SetVelocityY(0);
                }
            }

            //掉落瞬移
            if (resolveDY < 0)
            {
                // Moves up out of an overlap. In the example above, resolveDY of -0.4 lifts the
                // unit by 0.4.
                Translate(0, -resolveDY);     //速度y往下掉
            } //复位
            else if (grounded && activeMovement.ShouldSnapToGround)   //往上面弹   //下落到达平面后 复位
            {
                // When grounded without overlap, the unit moves down by the gap, between 0 and
                // groundedLookAhead, but only if the active movement asks to snap to the ground.
                Translate(0, -snapToYTopCenter);
            }
        }

        /// <summary>
        /// Both side rays are cast on every call. A side is checked when the unit faces that way or
        /// moves that way, and the deeper of the two overlaps is resolved.
        /// </summary>
        public virtual void ApplySideCollisions()
        {
            float resolveDX = 0;
            int direction = 0;

            RaycastHit2D hitL = leftSideCollider.GetRaycastHit();
            RaycastHit2D hitR = rightSideCollider.GetRaycastHit();

            // Any hit on a checked side cancels an active push, even if the overlap turns out not
            // to be positive.
            if (CurrentHorizontalDirection == Direction.Left || Velocity.x < 0)
            {
                if (hitL.collider != null)
                {
                    //撞目标上
                    pushDistance = 0;
                    // Positive means overlap. For example, with Length 0.4, LookAhead 0.05 and
                    // fraction 0.5: 0.4 - 0.5 × 0.45 = 0.175.
                    float distance = leftSideCollider.Length - hitL.fraction * (leftSideCollider.Length + leftSideCollider.LookAhead);
                    if (distance > resolveDX)
                    {
                        resolveDX = distance;
                        direction = -1;
                    }
                }
            }
            if (CurrentHorizontalDirection == Direction.Right || Velocity.x > 0)
            {
                if (hitR.collider != null)
                {
                    //目标上障碍物
                    pushDistance = 0;
                    float distance = rightSideCollider.Length - hitR.fraction * (rightSideCollider.Length + rightSideCollider.LookAhead);
                    if (distance > resolveDX)
                    {
                        resolveDX = distance;
                        direction = 1;
                    }
                }
            }

            if (resolveDX > 0)
            {
                // Moves away from the obstacle. For example, an overlap of 0.175 on the right
                // gives a step of -0.175. Velocity toward the obstacle is then zeroed, and
                // velocity away from it is kept.
                Translate(-direction * resolveDX, 0);
                //右面 速度置0
                if (direction > 0)
                {
                    if (Velocity.x > 0)
                    {
                        SetVelocityX(0);
                    }
                }
                //左侧 速度置0
                if (direction < 0)
                {
                    if (Velocity.x < 0)
                    {
                        SetVelocityX(0);
                    }
                }
            }
        }

        /// <summary>
        /// The speed is distance / time, signed by direction. For example, a distance of 2 over 0.5
        /// s to the Right gives 4 units per second. Any direction other than Left or Right sets the
        /// distance but keeps the previous pushSpeed.
        /// </summary>
        public void PushCharacter(float distance, float time, Direction direction)
        {
            pushDistance = distance;
            switch (direction)
            {
                case Direction.Left:
                    pushSpeed = -1 * distance / time;
                    break;
                case Direction.Right:
                    pushSpeed = 1 * distance / time;
                    break;
            }
        }

        private void DoPush()
        {
            // Step this frame. For example, 4 × 0.02 = 0.08. Translate may shrink the actual
            // movement through slow-down.
            float increment = pushSpeed * TimeManager.FrameTime;
            Translate(increment, 0);
            // The unslowed step size is subtracted, so the last step can overshoot and leave the
            // distance at or below zero, which ends the push.
            pushDistance -= Mathf.Abs(increment);
        }

    }
}
