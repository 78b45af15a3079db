/// <summary>
/// アトリビュート値のインターフェース
/// </summary>
public interface SsAttrValue
{
	bool HasValue { get; }
	int RefKeyIndex { get; set; }
	/// <summary>
	/// SetValue accepts any object, so the compiler cannot enforce the value type.
	/// </summary>
	void SetValue(object v);
}
