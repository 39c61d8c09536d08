// Stand-in for DOTween (DG.Tweening): the scripts only name the namespace in `using` lines and call
// none of it, so it holds one empty type that lets the namespace exist.
namespace DG.Tweening
{
    internal static class TweeningNamespace
    {
    }
}
