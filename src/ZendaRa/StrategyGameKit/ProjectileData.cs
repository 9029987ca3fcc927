using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// 子弹配置脚本
    /// </summary>
    [Serializable]
    public class ProjectileData {
        /// <summary>
        /// ID
        /// </summary>
        public string id;
        /// <summary>
        /// 路线类型
        /// </summary>
        public PathType pathType;
        /// <summary>
        /// 伤害对象类型
        /// </summary>
        public AttackTargetType attackTargetType;
        /// <summary>
        /// 伤害阵容类型
        /// </summary>
        public AttackTeamType attackTeamType;
        /// <summary>
        /// 子弹自转类型
        /// </summary>
        public RotateType rotateType;
        /// <summary>
        /// 穿透类型
        /// </summary>
        public PassThroughType passThroughType;
        /// <summary>
        /// 子弹生成相对父节点的偏移
        /// </summary>
        public Vector3 projectileOffset;
        /// <summary>
        /// 子弹碰撞盒类型
        /// </summary>
        public BoxType boxType;
        /// <summary>
        /// 子弹碰撞盒尺寸(方形碰撞盒长宽、圆形碰撞盒xy半轴长)
        /// </summary>
        public Vector2 projectileBoxSize;
        /// <summary>
        /// 子弹粒子效果相对瞬时坐标点的偏移
        /// </summary>
        public Vector2 particleOffset;
        /// <summary>
        /// 自定义发射角度
        /// </summary>
        public float degree;
        /// <summary>
        /// 创建延迟
        /// </summary>
        public float delayTime;
        /// <summary>
        /// 子弹发射后的最大延续距离
        /// </summary>
        public float distance;
        /// <summary>
        /// 子弹发射速度
        /// </summary>
        public float speed;
        /// <summary>
        /// 预制件路径
        /// </summary>
        public string resourcePath;
        /// <summary>
        /// 子弹伤害的总次数
        /// </summary>
        public int damageLength;
        /// <summary>
        /// 子弹伤害boxId数组
        /// </summary>
        public string damageBoxs;
        /// <summary>
        /// 音效索引号
        /// </summary>
        public ToneType toneId;
        /// <summary>
        /// 跟随父类创建点若时间大于0 即跟随父对象到时间后开始单独飞行
        /// </summary>
        public float parentShiftTime;
        /// <summary>
        /// 距离父类创建坐标的偏移
        /// </summary>
        public float parentShift;
        /// <summary>
        /// 子弹重力影响系数
        /// </summary>
        public float gravityScale;
        /// <summary>
        /// 子弹旋转速度
        /// </summary>
        public float rotationSpeed;
        /// <summary>
        /// 备注
        /// </summary>
        public string remark;
        /// <summary>
        /// 接触地面后是否保留
        /// </summary>
        public bool groundRemain;
        /// <summary>
        /// 子弹打击后的抖动距离
        /// </summary>
        public float recoil;
        /// <summary>
        /// 抖动持续时间
        /// </summary>
        public float recoilTime;
        private Vector3 vector;
        private float angle;
        private float deltaTheta;
        private float theta;
        private float criticalSlope;
        private float criticalTheta;
        private float g;
        private float w;
        private float h;
        private float velocityX;
        private float velocityY;
        private Vector2 velocity;

        /// <summary>
        /// 修改子弹速度和角度(自定义状态)
        /// </summary>
        /// <param name="startPoint">开始点</param>
        /// <param name="endPoint">结束点</param>
        /// <param name="BendFactor">弯曲系数 0-1</param>
        public void ChangeSpeedAndDegree(Vector3 startPoint, Vector3 endPoint, float BendFactor = 0.2f) {
            // The shared fields above hold scratch state, so this call is not re-entrant; it
            // overwrites degree and speed in place.
            vector = endPoint - startPoint;
            // Elevation of the start-to-end line above the horizontal xz plane, from 0 to 90
            // degrees regardless of direction.
            angle = Vector3.Angle(new Vector3(vector.x, 0, vector.z), vector);
            // BendFactor tilts the launch toward vertical: angle 30 with factor 0.2 gives theta 30
            // + 12 = 42.
            deltaTheta = (90 - angle) * BendFactor;
            theta = angle + deltaTheta;
            // Divides by the squared x difference, so equal x on both points gives infinity or NaN
            // here.
            criticalSlope = ((2 * startPoint.y - 2 * endPoint.y) * startPoint.x + (2 * endPoint.y * endPoint.x - 2 * startPoint.y * endPoint.x)) / ((startPoint.x - endPoint.x) * (startPoint.x - endPoint.x));
            criticalSlope = Mathf.Abs(criticalSlope);
            // criticalTheta is computed but not read anywhere in this method.
            criticalTheta = Mathf.Atan(criticalSlope) * 180.0f / Mathf.PI;
            // Uses the 2D physics gravity, taken as positive for the arc formula.
            g = -Physics2D.gravity.y;
            w = endPoint.x - startPoint.x;
            h = endPoint.y - startPoint.y;
            if (w > 0) {
                // Horizontal speed for a parabola through both points at angle theta; if the
                // denominator is zero or negative the square root yields NaN.
                velocityX = Mathf.Sqrt(g * w * w / (2 * w * Mathf.Tan(theta * Mathf.PI / 180.0f) - 2 * h));
                degree = theta;
            } else {
                // Leftward shot mirrors the rightward formula, so velocityX comes out negative and
                // the stored degree is negated.
                velocityX = -Mathf.Sqrt(-g * w * w / (2 * w * Mathf.Tan(theta * Mathf.PI / 180.0f) + 2 * h));
                degree = -theta;
            }
            // Vertical component follows from the launch angle, keeping the velocity direction
            // equal to theta.
            velocityY = velocityX * Mathf.Tan(theta * Mathf.PI / 180.0f);
            velocity = new Vector2(velocityX, velocityY);
            // Only the magnitude is stored; the direction is carried by degree.
            this.speed = velocity.magnitude;
        }
        
        /// <summary>
        /// 根据起点和终点修改发射角度
        /// </summary>
        /// <param name="startPoint">开始点</param>
        /// <param name="endPoint">结束点</param>
        public void ChangeDegreeAndRotation(Vector3 startPoint, Vector3 endPoint) {
            // Vector3.Angle only returns 0 to 180, so a target below the start is mapped to 180 to
            // 360 to keep a full-circle degree.
            if (endPoint.y < startPoint.y) {
                degree = 360f- Vector3.Angle(startPoint - endPoint, Vector3.left);
            }
            else {
                degree = Vector3.Angle(startPoint - endPoint, Vector3.left);
            }
        }
    }
}
