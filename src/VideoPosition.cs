/// <summary>
/// Ad and video positions of the SDK, passed as their integer value.
/// </summary>
public enum VideoPosition
{
}
