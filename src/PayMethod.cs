/// <summary>
/// Lists the ways to pay; Diamond is the only one defined.
/// </summary>
public enum PayMethod
{
	Diamond
}
