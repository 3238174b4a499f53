/*
 * Enums for the running platform, VR runtime, controller model and edit/play state. The
 * byte-backed enums keep sentinels at the top of the range: PlatformMode.Unknown is 255, and
 * Fallback and Unknown are 253 and 254. Generic controllers sit at 10, leaving a gap after the
 * named models. PlayMode flags combine into All.
 */
using BeauUtil;
using System;

namespace Robo
{
    public enum PlatformMode : byte
    {
        VR,
        Desktop,

        Unknown = byte.MaxValue
    }

    public enum VRPlatform : byte
    {
        OpenVR,
        Oculus,

        Fallback = byte.MaxValue - 2,
        Unknown = byte.MaxValue - 1
    }

    public enum VRController : byte
    {
        ViveWand,
        OculusTouch,
        ValveKnuckles,
        OculusQuest,

        Generic = 10,

        Fallback = byte.MaxValue - 2,
        Unknown = byte.MaxValue - 1
    }

    // NOTE: this is different than the timescale
    [Flags]
    public enum PlayMode
    {
        EditMode = (1 << 0),
        PlayMode = (1 << 1),

        All = EditMode | PlayMode
    }
}
