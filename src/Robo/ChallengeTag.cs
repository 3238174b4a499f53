namespace Robo
{
    /// <summary>
    /// Tag placed on a challenge to identify its source/genre.
    /// </summary>
    public enum ChallengeTag
    {
        /// <summary>
        /// Implicit values 0 to 3 follow declaration order, so new tags belong at the end.
        /// </summary>
        Campaign,
        Sandbox,
        UserCreated,
        RoboRepair
    }
}
