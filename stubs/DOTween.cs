// Stand-in for the DOTween store asset (DG.Tweening): the scripts only name its namespace.
namespace DG.Tweening
{
}
