// Stand-in for the engine's navigation namespace: the scripts only name it. Compiled into the game's
// own assembly too, since an empty namespace does not reach other assemblies.
namespace UnityEngine.AI
{
}
