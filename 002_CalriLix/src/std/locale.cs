namespace std
{
	/// <summary>
	/// Native C++ runtime locale, handled only through pointers.
	/// </summary>
	internal struct locale
	{
		internal struct facet
		{
		}
	}
}
