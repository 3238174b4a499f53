namespace Robo
{
    public enum VRTargetMode
    {
        /// <summary>
        /// StepFollow is 0, which makes it the default for an unset field.
        /// </summary>
        StepFollow = 0,             // follow target by stepping every so often
        SmoothFollow = 1,           // follow target by moving smoothly
        Free = 2                    // free. do not follow
    }

    public enum VRTransformLock
    {
        None = 0,
        Translate = 1 << 0,
        Rotate = 1 << 1,
        Scale = 3
    }
}
