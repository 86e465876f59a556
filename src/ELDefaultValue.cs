/// <summary>
/// Values that stand for "not set" when a field is read from a map without a real default.
/// </summary>
public class ELDefaultValue
{
	public const int EL_INT_NOT_SET = -1;
	public const float EL_FLOAT_NOT_SET = -1f;
}
