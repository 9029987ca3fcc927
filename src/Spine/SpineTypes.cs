/*
 * Declares the contracts and option sets shared by the Spine runtime: factories for attachments
 * and textures, the timeline and constraint interfaces, and enums for blending, texture format,
 * filtering, wrapping, path constraint modes and bone transform inheritance. None of these types
 * carries behaviour; implementers of AttachmentLoader, TextureLoader, Timeline and IConstraint
 * supply it.
 */
using System;

namespace Spine
{
    public interface AttachmentLoader
    {
        /// <summary>
        /// Region and mesh attachments are created from both a name and a path, while the other
        /// four kinds take only a name.
        /// </summary>
        RegionAttachment NewRegionAttachment(Skin skin, string name, string path);
        MeshAttachment NewMeshAttachment(Skin skin, string name, string path);
        BoundingBoxAttachment NewBoundingBoxAttachment(Skin skin, string name);
        PathAttachment NewPathAttachment(Skin skin, string name);
        PointAttachment NewPointAttachment(Skin skin, string name);
        ClippingAttachment NewClippingAttachment(Skin skin, string name);
    }

    public enum AttachmentType
    {
        Region,
        Boundingbox,
        Mesh,
        Linkedmesh,
        Path,
        Point,
        Clipping,
    }

    public enum BlendMode
    {
        Normal,
        Additive,
        Multiply,
        Screen,
    }

    public enum Format
    {
        Alpha,
        Intensity,
        LuminanceAlpha,
        RGB565,
        RGBA4444,
        RGB888,
        RGBA8888,
    }

    public interface IUpdatable
    {
        void Update();
    }

    /// <summary>
    /// Extends IUpdatable, so every constraint also exposes Update and can be held wherever an
    /// IUpdatable is expected, with Order added as a read-only integer.
    /// </summary>
    public interface IConstraint : IUpdatable
    {
        int Order { get; }
    }

    public enum MixDirection
    {
        In,
        Out,
    }

    public enum MixPose
    {
        Setup,
        Current,
        CurrentLayered,
    }

    public enum PositionMode
    {
        Fixed,
        Percent,
    }

    public enum RotateMode
    {
        Tangent,
        Chain,
        ChainScale,
    }

    public enum SpacingMode
    {
        Length,
        Fixed,
        Percent,
    }

    public enum TextureFilter
    {
        Nearest,
        Linear,
        MipMap,
        MipMapNearestNearest,
        MipMapLinearNearest,
        MipMapNearestLinear,
        MipMapLinearLinear,
    }

    public interface TextureLoader
    {
        void Load(AtlasPage page, string path);
        /// <summary>
        /// Unload takes a plain object, so this interface does not fix the texture type a loader
        /// produces.
        /// </summary>
        void Unload(object texture);
    }

    public enum TextureWrap
    {
        MirroredRepeat,
        ClampToEdge,
        Repeat,
    }

    public interface Timeline
    {
        void Apply(Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha, MixPose pose, MixDirection direction);
        int PropertyId { get; }
    }

    internal enum TimelineType
    {
        Rotate,
        Translate,
        Scale,
        Shear,
        Attachment,
        Color,
        Deform,
        Event,
        DrawOrder,
        IkConstraint,
        TransformConstraint,
        PathConstraintPosition,
        PathConstraintSpacing,
        PathConstraintMix,
        TwoColor,
    }

    /// <summary>
    /// Values combine bits: OnlyTranslation is 7 (1|2|4) and NoScaleOrReflection is 6 (2|4), so
    /// both include the NoScale bit 2; Normal is 0, meaning no bits set.
    /// </summary>
    [Flags]
    public enum TransformMode
    {
        Normal = 0,
        OnlyTranslation = 7,
        NoRotationOrReflection = 1,
        NoScale = 2,
        NoScaleOrReflection = 6,
    }
}
