namespace CrtImplementationDetails
{
	/// <summary>
	/// Marks this module, so its handle can be found.
	/// </summary>
	internal class ThisModule
	{
	}
}
