/*
 * Extension helpers for transforms, colliders and vectors: a breadth-first child search, a
 * component check, finding a collider's Character, and small Vector2/Vector3 conversions and
 * edits. Because Vector3 is a struct, each vector helper works on its own copy and hands back the
 * result, leaving the caller's variable as it was.
 */
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;

public static class ExtensionMethods
{
    /// <summary>
    /// The transform of that name under parent nearest to it (searched level by level), or null.
    /// </summary>
    public static Transform FindDeepChild(this Transform parent, string name)
    {
        // Breadth-first: every child of one level is checked before any grandchild, so the
        // shallowest match wins, and parent itself is never compared.
        Queue<Transform> queue = new Queue<Transform>();
        queue.Enqueue(parent);
        while (queue.Count > 0)
        {
            Transform current = queue.Dequeue();
            for (int i = 0; i < current.childCount; i++)
            {
                if (current.GetChild(i).name == name)
                {
                    return current.GetChild(i);
                }
                queue.Enqueue(current.GetChild(i));
            }
        }
        return null;
    }

    public static bool HasComponent<T>(this Transform transform) where T : Component
    {
        return transform.GetComponent<T>() != null;
    }

    /// <summary>
    /// The Character the collider belongs to, or null.
    /// </summary>
    public static Character GetCharacter(this Collider2D collider)
    {
        return collider.GetComponentInParent<Character>();
    }

    /// <summary>
    /// ResetZ and ToVector3 both give z = 0, so (1, 2, 5) becomes (1, 2, 0).
    /// </summary>
    public static Vector3 ResetZ(this Vector3 vector)
    {
        return new Vector3(vector.x, vector.y, 0);
    }

    public static Vector3 AbsX(this Vector3 vector)
    {
        return new Vector3(Mathf.Abs(vector.x), vector.y, vector.z);
    }

    public static Vector3 OverturnX(this Vector3 vector)
    {
        return new Vector3(-vector.x, vector.y, vector.z);
    }

    public static Vector3 OverturnY(this Vector3 vector)
    {
        return new Vector3(vector.x, -vector.y, vector.z);
    }

    public static Vector3 ModifyAxis(this Vector3 vector, Axis axis, float value)
    {
        // Vector3's indexer takes 0, 1 or 2, so Axis.Y sets vector.y; the change reaches the
        // caller only through the return value.
        vector[(int)axis] = value;
        return vector;
    }

    public static Vector2 ToVector2(this Vector3 vector)
    {
        return new Vector2(vector.x, vector.y);
    }

    public static Vector3 ToVector3(this Vector2 vector)
    {
        return new Vector3(vector.x, vector.y, 0);
    }
}
