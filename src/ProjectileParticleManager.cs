/*
 * Holds an Inspector-assignable list of transforms and has no behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 管理投射物和特效列表
/// </summary>
public class ProjectileParticleManager : MonoBehaviour
{
    public List<Transform> particleList;

}
