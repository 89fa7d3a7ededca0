namespace std
{
	/// <summary>
	/// Native copy assignment, done by Module1.AssignNativeObject.
	/// </summary>
	internal struct NativeObject64
	{
		public static unsafe void AssignFrom(NativeObject64* target, NativeObject64* source)
		{
			Module1.AssignNativeObject(target, source);
		}
	}
}
