/// <summary>
/// Sub-format arithmetic; it holds no state.
/// </summary>
internal struct CG_SubFormat
{
}
