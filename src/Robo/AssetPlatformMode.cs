/*
 * Bit values for asset platform support; DesktopAndVR (3) sets both bits.
 */
namespace Robo
{
    public enum AssetPlatformMode : byte
    {
        VROnly = 1 << 0,
        DesktopOnly = 1 << 1,
        DesktopAndVR = VROnly | DesktopOnly
    }
}
