/// <summary>
/// Contract for objects that expose their tags as a string array.
/// </summary>
public interface KGFITaggable
{
    string[] GetTags();
}
