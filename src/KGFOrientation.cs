/// <summary>
/// Two orientation choices, horizontal or vertical, with implicit values zero and one.
/// </summary>
public enum KGFOrientation { Horizontal, Vertical };
