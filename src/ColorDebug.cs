/// <summary>
/// Log colours of WDebug.WLog.
/// </summary>
public enum ColorDebug
{
	白,
	红,
	橙,
	黄,
	绿,
	蓝,
	紫,
	灰
}
