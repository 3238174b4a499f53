namespace Robo
{
    public interface IConfigurableData
    {
        /// <summary>
        /// Looks up a property by its string key. What an unknown key returns depends on the
        /// implementer.
        /// </summary>
        IProperty GetProperty(string inKey);

        // Copies the value of config data to this one.
        // Useful for copying from a part's configurable data to the build one
        // and visa versa.
        void CopyFrom(IConfigurableData inData);
    }
}
