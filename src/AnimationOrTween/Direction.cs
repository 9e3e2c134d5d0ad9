/*
 * Playback direction with signed values: -1 reverse, 0 toggle, +1 forward.
 */
namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
