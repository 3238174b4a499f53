/*
 * Numbered 1–5, so default(JointRelationship), which is 0, matches no named member.
 */
namespace Robo
{
    public enum JointRelationship
    {
        Surface = 1,
        Rod = 2,
        Powered = 3,
        Mechanical = 4,
        MultiPart = 5
    }
}
