using BeauUtil;

namespace Robo
{
    /// <summary>
    /// Script engine root category.
    /// </summary>
    public enum ScriptRootDir
    {
        /// <summary>
        /// The values are explicit, so reordering entries leaves stored categories unchanged.
        /// </summary>
        UserScripts = 0,            // user scripts (saved in program folder)
        SubscribedScripts = 1,      // user-subscribed scripts (saved in program folder)
        PrebuiltScripts = 2,         // prebuilt scripts (saved on device)
        RoboRepairScripts = 3			// saved with this track version only
    }
}
