// Stand-in for DOTween: only the tween type of splineMove.tween and IsPlaying().
namespace DG.Tweening
{
	public class Tween
	{
		internal bool playing;
	}

	public static class TweenExtensions
	{
		public static bool IsPlaying(this Tween t) => t.playing;
	}
}
