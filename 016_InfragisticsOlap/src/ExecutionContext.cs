namespace Infragistics.Olap
{
	/// <summary>
	/// Identifies the axis an operation is executed for.
	/// </summary>
	public enum ExecutionContext
	{
	    /// <summary>The rows axis.</summary>
		Rows,

	    /// <summary>The columns axis.</summary>
		Columns,

	}
	
}
