/// <summary>
/// Declares no named values, so only casts give it any value.
/// </summary>
public enum ShowPayCountType
{
}
