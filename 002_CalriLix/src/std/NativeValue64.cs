namespace std
{
	/// <summary>
	/// Native move, done by Module1.NativeValue64Assign.
	/// </summary>
	internal struct NativeValue64
	{
		public static unsafe void MoveFrom(NativeValue64* target, NativeValue64* source)
		{
			Module1.NativeValue64Assign(target, source);
		}
	}
}
