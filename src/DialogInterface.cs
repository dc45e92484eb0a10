/// <summary>
/// Three negative integer codes, one each for the positive, negative and neutral dialog choices.
/// </summary>
public enum DialogInterface {
	Positive = -1,
	Negative = -2,
	Neutral = -3,
}
