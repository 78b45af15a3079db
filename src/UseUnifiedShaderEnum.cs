/// <summary>
/// Three-state choice: Default, which is 0, or an explicit Yes or No.
/// </summary>
public enum UseUnifiedShaderEnum
{
	Default,
	Yes,
	No,
}
