namespace CrtImplementationDetails
{
	/// <summary>
	/// Module start-up state: a handle cell holding the current load-failure message.
	/// </summary>
	internal struct LanguageSupport
	{
		public GcHandleCell cell;
	}
}
