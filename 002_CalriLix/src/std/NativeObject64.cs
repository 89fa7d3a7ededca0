namespace std
{
	/// <summary>
	/// Native copy assignment, done by Module1.AssignNative.
	/// </summary>
	internal struct NativeObject64
	{
		public static unsafe void AssignFrom(NativeObject64* target, NativeObject64* source)
		{
			Module1.AssignNative(target, source);
		}
	}
}
