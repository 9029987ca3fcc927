/*
 * Turns a character's Spine skeleton into a 2D physics ragdoll and pushes it along the hit
 * direction. Start caches the SkeletonRagdoll2D on this object and the Character on the parent
 * object. RagdollFly relies on both, so it must not run before Start. RagdollFly reads the death
 * type from the global character data by ID, and for the RagDoll type it first disables every
 * child collider. It then applies the ragdoll and adds force to the body on the "bone" child.
 */
using UnityEngine;
using Spine.Unity.Modules;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class DeathRagdoll2D : MonoBehaviour
{
    SkeletonRagdoll2D rgdoll2D;
    Character cha;
    public float force = 40000;
    void Start()
    {
        this.rgdoll2D = this.GetComponent<SkeletonRagdoll2D>();
        this.cha = this.transform.parent.GetComponent<Character>();
    }

    public void ResetDoll()
    {
    }

    /// <summary>
    /// Searches direct children only and returns the first whose name matches exactly, or null if
    /// none does.
    /// </summary>
    Transform GetTransformByName(Transform parent, string transformName)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).name.Equals(transformName))
            {
                return parent.GetChild(i);
            }
        }
        return null;
    }

    /// <summary>
    /// Returns -1 when me has no parent, or when it is not found among the parent's children.
    /// </summary>
    int GetMyIndexInMyParent(Transform me)
    {
        Transform parent = me.parent;
        if (parent == null)
        {
            return -1;
        }

        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i) == me)
            {
                return i;
            }
        }
        return -1;
    }



    /// <summary>
    /// Counts the siblings after me. With 5 children and me at index 1, the result is 5 - 1 - 1 =
    /// 3. Me must have a parent, and if me is not found the index stays 0.
    /// </summary>
    int GetMyBrotherCountBelowMe(Transform me)
    {
        Transform parent = me.parent;
        int myIndex = 0;
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i) == me)
            {
                myIndex = i;
                break;
            }
        }

        return parent.childCount - 1 - myIndex;
    }

    public void RagdollFly(string ID, Vector3 hitDirection)
    {
        // Buildings keep their facing, while other characters facing left are turned to face
        // right.
        if (cha.CurrentHorizontalDirection == Direction.Left && this.cha.CharacterData.selfType != CharacterType.Building)
        {
            cha.SwitchHorizontalDirection(Direction.Right);
        }

        global::CharacterData cd = ZendaRa.StrategyGameKit.StrategyGameData.Instance.characterDataConfig.characterDataDictionary[ID];

        if (cd.deathType == DeathType.RagDoll)
            Destroy2D();

        // Only the direction of hitDirection is used and force sets the strength; a zero vector normalizes
        // to zero, giving no push.
        Vector3 nor = Vector3.Normalize(hitDirection);
        this.rgdoll2D.colliderLayer = LayerMask.NameToLayer("Opponent");
        this.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = null;
        rgdoll2D.Apply();
        // Characters with these three ids get no push.
        if (!cha.CharacterData.Id.Equals("115") && !cha.CharacterData.Id.Equals("108") && !cha.CharacterData.Id.Equals("113"))
        {
            Rigidbody2D rbody = this.transform.Find("bone").GetComponent<Rigidbody2D>();

            rbody.AddForce(nor * force);
        }


    }

    void Destroy2D()
    {
        Collider2D[] c2ds = transform.GetComponentsInChildren<Collider2D>();

        foreach (var c2d in c2ds)
        {
            c2d.enabled = false;
        }
    }
}
