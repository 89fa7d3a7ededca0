namespace std
{
	/// <summary>
	/// Native facet list node: the next node first, then the facet it keeps.
	/// </summary>
	internal unsafe struct _Fac_node
	{
		public _Fac_node* next;
		public locale.facet* facet;
	}
}
