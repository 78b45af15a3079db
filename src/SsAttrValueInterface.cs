/// <summary>
/// 複製可能なアトリビュート値のインターフェース
/// </summary>
public interface SsAttrValueInterface
{
	/// <summary>
	/// Clone returns the interface type, not the implementing type.
	/// </summary>
	SsAttrValueInterface Clone();
}
