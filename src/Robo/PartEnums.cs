using BeauUtil;
using System;

namespace Robo
{
    /// <summary>
    /// Hundreds mark groups of types, so the group is value / 100; for example, Gear 203 / 100 = 2,
    /// the same group as Wheel 200. New types belong inside their group's range.
    /// </summary>
    public enum PartType : int
    {
        Structure = 0,              // structural part
        Rod = 1,                    // rod

        Microcontroller = 100,      // microcontroller
        Motor = 101,                // motor
        Camera = 110,               // camera
        CameraScreen = 111,         // camera screen
        Battery = 112,              // battery
        RecordCam = 113,          // record camera
        Transmitter = 120,          // input transmitter

        Wheel = 200,                // wheel
        Mechanism = 201,            // mechanism
        Experimental = 202,         // experimental mechanism
        Gear = 203,                 // cog

        Obstacle = 300,             // obstacle

        Cosmetic = 400,             // cosmetic object

        Clipboard = 500,            // clipboard

        Manual = 501,				// manual

        Blueprint = 502,			// hologram/opaque

        /// <summary>
        /// int.MaxValue places Unknown after every real type.
        /// </summary>
        Unknown = int.MaxValue
    }

    /// <summary>
    /// Filter for specific parts.
    /// </summary>
    [Flags]
    public enum PartFilter
    {
        /// <summary>
        /// All is 0, so a bitwise AND never finds it. Check it by equality.
        /// </summary>
        All = 0,                        // showing all parts
        Structural = (1 << 0),          // structures
        Mechanical = (1 << 1),          // microcontrollers, motors
        Powered = (1 << 2),             // camera
        Obstacles = (1 << 3),           // obstacles
        Basics = (1 << 4),              // miscellaneous
        Cosmetics = (1 << 5),           // cosmetics
        Experimental = (1 << 6),        // experimental robo-bit
        Constructs = (1 << 7),          // constructs
        Kits = (1 << 8),

        Tools = (1 << 9)                // tools
    }
}
