namespace Robo
{
    /// <summary>
    /// Boolean value that can also represent a mixed value.
    /// </summary>
    public enum MultiBool : byte
    {
        /// <summary>
        /// False and True are 0 and 1. Mixed (2) stands for a set whose values differ.
        /// </summary>
        False = 0,
        True = 1,
        Mixed = 2
    }
}
