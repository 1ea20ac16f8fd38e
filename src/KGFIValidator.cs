/// <summary>
/// Validation contract that returns its findings as a KGFMessageList.
/// </summary>
public interface KGFIValidator
{
	KGFMessageList Validate();
}
