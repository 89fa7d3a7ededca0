namespace CalriLix.ConfigDll
{
	/// <summary>
	/// Told of the RxTx row whose bundle changed.
	/// </summary>
	internal delegate void OnBundleChangedHandler(object value);
}
