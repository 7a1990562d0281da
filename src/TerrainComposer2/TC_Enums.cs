/*
 * Option sets for the terrain node system: input kinds and their subtypes, blend methods, noise
 * modes, shapes, wrap and blur modes, and layout values for positioning and text. Most start at
 * zero, so a default field holds the first member, but several use explicit numbers worth checking
 * before adding members.
 */
namespace TerrainComposer2
{
    public enum BlurMode { Normal = 0, Outward = 1, Inward = 2 }

    public enum CellNoiseMode { Fast = 0, Normal = 1 }

    public enum CollisionDirection { Up = 0, Down = 1 }

    public enum CollisionMode { Height = 0, Mask = 1 }

    public enum ColorSelectMode { Color = 0, ColorRange = 1 }

    public enum ConvexityMode { Convex = 0, Concave = 1 }

    public enum DropPosition { None = 0, Top = 1, Bottom = 2, Left = 3, Right = 4, Center = 5 }

    public enum HorTextAlign { Left = 0, Right = 1, Center = 2 }

    public enum ImageWrapMode { Mirror = 0, Repeat = 1, Clamp = 2 }

    /// <summary>
    /// Values are not in declaration order: EdgeDetect is 4 and Distortion is 3.
    /// </summary>
    public enum InputCurrent { Blur = 0, Expand = 1, Shrink = 2, EdgeDetect = 4, Distortion = 3 }

    public enum InputFile { Image = 0, RawImage = 1 }

    public enum InputKind { Terrain = 0, Noise = 1, Shape = 2, File = 3, Current = 4, Portal = 5 }

    public enum InputNoise { Perlin = 0, Billow = 1, Ridged = 2, Cell = 3, IQ = 4, Swiss = 5, Jordan = 6, Random = 7 }

    public enum InputPortal { Result = 0, PortalList = 1 }

    public enum InputShape { Circle = 0, Gradient = 1, Rectangle = 2, Constant = 3 }

    public enum InputTerrain { Height = 0, Angle = 1, Normal = 2, Convexity = 3, Splatmap = 4, Collision = 5 }

    /// <summary>
    /// Its only value, 5, equals InputTerrain.Collision.
    /// </summary>
    public enum InputTerrainHeight { Collision = 5 }

    public enum Method { Add = 0, Subtract = 1, Lerp = 2, Multiply = 3, Divide = 4, Difference = 5, Average = 6, Max = 7, Min = 8 }

    /// <summary>
    /// Max and Min carry the same numbers as in Method, while Overlay's 2 equals Method.Lerp.
    /// </summary>
    public enum MethodItem { Overlay = 2, Max = 7, Min = 8 }

    public enum MixModeEnum { Group = 0, Single = 1 }

    public enum NodeGroupType { Select = 0, Mask = 1 }

    public enum NoiseMode { TextureLookup = 0, Normal = 1, Simplex = 2, Value = 3 }

    /// <summary>
    /// Has no member for 0, so default(NoiseMode2) is an unnamed value; its other numbers match
    /// NoiseMode.
    /// </summary>
    public enum NoiseMode2 { Normal = 1, Simplex = 2, Value = 3 }

    public enum PositionMode { Transform = 0, Offset = 1, Locked = 2 }

    public enum PresetMode { Default = 0, StampMode = 1 }

    public enum StretchMode { None = 0, Left = 1, Right = 2, Screen = 3 }

    public enum VerTextAlign { Top = 0, Center = 1, Bottom = 2 }

    public enum WrapMode { continuous = 0, Clamp = 1 }
}
