// Placeholder for the RSG library: nothing of it is used; the namespace lets the game's using
// lines compile.
namespace RSG
{
}
