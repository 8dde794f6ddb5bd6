// Stand-in for the LeanTween tweening plug-in: the ease curves the game's scripts pick.
public enum LeanTweenType
{
	linear,
	easeOutBack,
	easeInBack,
	easeInOutCirc
}
