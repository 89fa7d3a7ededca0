namespace CrtImplementationDetails
{
	/// <summary>
	/// How far a start-up or shut-down stage has gone.
	/// </summary>
	internal class Progress
	{
		internal enum State
		{
			NotStarted = 0,
			Started = 1,
			Finished = 2,
		}
	}
}
