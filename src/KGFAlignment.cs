/// <summary>
/// Three-way horizontal and vertical alignment options; both enums contain a member named Middle.
/// </summary>
public enum KGFAlignmentHorizontal { Left, Middle, Right };
public enum KGFAlignmentVertical { Top, Middle, Bottom };
