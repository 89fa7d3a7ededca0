/// <summary>
/// The report writer on a CG_Report.
/// </summary>
internal partial class Module1
{
    internal static unsafe void axs(CG_Report* c) { throw new System.NotImplementedException(); }
}
