/*
 * Declares the animation states a mob moves through, plus the interfaces for movable mobs and for
 * objects that take damage.
 */
using System;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Inside this namespace the bare name AnimationState resolves to this enum rather than to the
    /// Spine class of the same name.
    /// </summary>
    public enum AnimationState
    {
        NONE,
        IDLE0,
        IDLE1,
        ATTACK0,
        ATTACK1,
        MOBILE0,
        MOBILE1,
        BACK,
        HIT,
        DEATH,
        PREPARE,
    }

    public interface IMob
    {
        AnimationState AnimationState { get; }
        UnityEngine.Vector2 Velocity { get; }
        UnityEngine.Vector2 PreviousVelocity { get; }
        bool Grounded { get; }
        void SetVelocityX(float x);
        void SetVelocityY(float y);
        void Translate(float x, float y);
        event EventHandler<AnimationEventArgs> ChangeAnimationState;
    }

    public interface IHurtable
    {
        void Damage(DamageInfo info);
    }
}
