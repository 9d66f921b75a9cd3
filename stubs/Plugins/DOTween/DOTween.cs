// Stand-in for DOTween (DG.Tweening): three game files import the namespace but call nothing from it, so this empty class only makes the namespace exist.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}
