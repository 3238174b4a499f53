// Placeholder for the MinigameFramework library: nothing of it is used; the namespace lets the
// game's using lines compile.
namespace MinigameFramework
{
}
