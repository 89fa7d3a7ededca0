namespace std
{
	/// <summary>
	/// Native C++ runtime object, handled only through pointers.
	/// </summary>
	internal struct StreamBase
	{
	}
}
