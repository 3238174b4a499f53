namespace Robo
{
    /// <summary>
    /// ID for a specific transmitter.
    /// </summary>
    public enum TransmitterID
    {
        // Lefthand controllers
        Left1 = 0,
        Left2 = 1,
        Left3 = 2,
        Left4 = 3,

        // Righthand controllers
        Right1 = 16,
        Right2 = 17,
        Right3 = 18,
        Right4 = 19,

        // "Skeleton tracked" controllers
        IK1 = 32,
        IK2 = 33,
        IK3 = 34,
        IK4 = 35,

        // Gamepads
        Gamepad1 = 48,
        /// <summary>
        /// These are implicit, continuing from Gamepad1 as 49, 50 and 51.
        /// </summary>
        Gamepad2,
        Gamepad3,
        Gamepad4,

        // Keyboard
        Keyboard = 64,

        // Mouse
        Mouse = 80,

        Unknown = 255
    }

    /// <summary>
    /// Category of transmitter.
    /// </summary>
    public enum TransmitterCategory
    {
        /// <summary>
        /// The order matches TransmitterID's blocks of 16, so id / 16 gives the category; for
        /// example, Right2 (17) / 16 = 1 = RightHand. Unknown (255) does not follow this.
        /// </summary>
        LeftHand,
        RightHand,
        IK,

        Gamepad,

        Keyboard,
        Mouse,

        Unknown
    }
}
