/*
 * Mass variants; Unspecified is -1, so the default value zero means Light.
 */
namespace Robo
{
    public enum MassVariantTag
    {
        Unspecified = -1,

        Light = 0,
        Medium = 1,
        Heavy = 2
    }
}
