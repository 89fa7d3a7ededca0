/// <summary>
/// Eight bytes holding a GCHandle, written by Module1.AllocHandleCell.
/// </summary>
internal struct GcHandleCell
{
	public long handle;
}
