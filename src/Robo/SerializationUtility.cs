namespace Robo
{
    /// <summary>
    /// Serialization helpers, imported with using static; none are called yet.
    /// </summary>
    public static class SerializationUtility
    {
    }
}
