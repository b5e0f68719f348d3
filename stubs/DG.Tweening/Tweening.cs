// Stand-in for the tweening library: src/GameData.cs only names the namespace. Compiled into the
// game's own assembly, since an empty namespace does not reach other assemblies.
namespace DG.Tweening
{
}
