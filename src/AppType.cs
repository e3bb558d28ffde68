/// <summary>
/// Names two app build variants by store and platform.
/// </summary>
public enum AppType
{
	GooglePlay_iOsFree,
	Amazon_iOsFull
}
