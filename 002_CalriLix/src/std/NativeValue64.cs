namespace std
{
	/// <summary>
	/// Native move, done by Module1.MoveNative.
	/// </summary>
	internal struct NativeValue64
	{
		public static unsafe void MoveFrom(NativeValue64* target, NativeValue64* source)
		{
			Module1.MoveNative(target, source);
		}
	}
}
