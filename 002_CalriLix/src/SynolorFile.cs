/// <summary>
/// A file object; it begins with its NUL-terminated path.
/// </summary>
internal unsafe struct SynolorFile
{
	public fixed sbyte path[260];
}
