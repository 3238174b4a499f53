/*
 * Hotkey command codes stored as 16-bit values and grouped into numeric ranges: tools 1–7, editing
 * 22–36, camera 41–72, placement 82–85, grouping 91–95, joints 121–122, UI navigation 191–196 and
 * transmitters 211–248. A member without a number takes the previous value plus one.
 * ContextHotKeyMenuData serializes these codes, so the explicit numbers anchor the stored values.
 */
namespace Robo
{
    public enum HotKeyCode : short
    {
        None = 0,

        GrabTool = 1,
        TranslateTool,
        RotateTool,
        ResizeTool,
        JointTool,

        EraseTool = 6,
        PaintTool = 7,

        ToggleLive = 22,
        DeleteSelection = 24,
        ToggleAllUI = 26,
        ToggleControlsUI = 27,

        Copy = 31,
        Paste,
        Duplicate,

        Undo,
        Redo,

        /// <summary>
        /// The implicit run from Copy (31) to Redo (35) ends just below Detach's 36. Adding a
        /// member inside that run would give two names the value 36.
        /// </summary>
        Detach = 36,

        // Camera
        CamForward = 41,
        CamBack,
        CamLeft,
        CamRight,
        CamRotateLeft,
        CamRotateRight,
        CamRotateUp,
        CamRotateDown,
        CamUp,
        /// <summary>
        /// CamUp resolves to 49, so 50 is unused; CamDown through CamRotate180 take 51–58.
        /// </summary>
        CamDown = 51,
        CamPanLeft,
        CamPanRight,
        CamPanUp,
        CamPanDown,
        CamZoomIn,
        CamZoomOut,
        CamRotate180,
        CamFocus = 61,
        CamHoverFocus,
        CamReset,
        /// <summary>
        /// CamReset resolves to 63, so 64 is unused; the view codes take 65–70, and CamToggleFollow
        /// and CamCycleRoBits take 71 and 72.
        /// </summary>
        CamViewFront = 65,
        CamViewBack,
        CamViewTop,
        CamViewBottom,
        CamViewRight,
        CamViewLeft,
        CamToggleFollow,
        CamCycleRoBits,

        PlaceRotate = 82,
        PlaceRotateBack,
        PlaceNextSnap,
        PlacePrevSnap,

        Group = 91,
        Ungroup,
        MoveToGround,
        AlignToWorldAxes,
        SelectAll,

        JointPrevType = 121,
        JointNextType,

        Continue = 191,
        Cancel = 192,
        UIUp,
        UIDown,
        UILeft,
        UIRight,

        LeftTransmitter1 = 211,
        LeftTransmitter2,
        LeftTransmitter3,
        LeftTransmitter4,

        RightTransmitter1 = 215,
        RightTransmitter2,
        RightTransmitter3,
        RightTransmitter4,

        KeyboardTransmitter = 219,
        MouseTransmitter = 220,

        LeftTransmitterUp = 221,
        LeftTransmitterDown,
        LeftTransmitterLeft,
        LeftTransmitterRight,
        LeftTransmitterTrigger,
        LeftTransmitterButton1,
        LeftTransmitterButton2,
        LeftTransmitterThrottle,

        RightTransmitterUp = 241,
        RightTransmitterDown,
        RightTransmitterLeft,
        RightTransmitterRight,
        RightTransmitterTrigger,
        RightTransmitterButton1,
        RightTransmitterButton2,
        RightTransmitterThrottle,

        /// <summary>
        /// RightTransmitterThrottle resolves to 248, directly below this value.
        /// </summary>
        TESTENUM = 249
    }
}
