// Stand-in for LeanTween's ease type enum: the two eases src passes to setEase.
public enum LeanTweenType
{
	linear = 1,
	easeInOutQuad = 4
}
