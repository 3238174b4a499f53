/*
 * Joint types 0–8 with None as the default value; Preset sits apart at 255.
 */
namespace Robo
{
    public enum JointType
    {
        None = 0,
        Fixed = 1,
        Rotate = 2,
        Slide = 3,
        RotateSlide = 4,
        RotateLimited = 5,
        Mechanical = 6,
        BallAndSocket = 7,
        LinearSpring = 8,

        Preset = 255
    }
}
