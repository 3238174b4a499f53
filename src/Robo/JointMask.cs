/*
 * Joint kind flags starting at bit 1. Mechanical spans bits 3 and 4 (24), so All equals 2 + 4 + 24
 * = 30.
 */
namespace Robo
{
    public enum JointMask : byte
    {
        None = 0,
        Surface = 1 << 1,
        Rod = 1 << 2,
        Mechanical = 1 << 3 | 1 << 4,

        SurfaceRod = Surface | Rod,
        SurfaceMechanical = Surface | Mechanical,
        RodMechanical = Rod | Mechanical,

        All = Surface | Rod | Mechanical
    }
}
