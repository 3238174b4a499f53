namespace Robo
{
    /// <summary>
    /// Implicit values follow declaration order. FreeFocus is 0 and is the default for an unset
    /// field.
    /// </summary>
    public enum DesktopCameraMode
    {
        // free-rotating mode during edit build (normal behavior)
        FreeFocus,

        // camera orbits around the current part selection
        // and lassoes the view to fit all selected parts
        FollowAndLasso,

        // camera orbits around the current part selection
        // and does not alter its field of view
        FollowOnly,

        // camera can free-rotate
        // it also never orbits around a robot
        FreeLook
    }
}
