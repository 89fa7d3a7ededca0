/// <summary>
/// Text to number and MAC conversion; it holds no state.
/// </summary>
internal struct CConvert
{
}
