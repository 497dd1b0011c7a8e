namespace Infragistics.Olap
{
	///<summary>
	///Represents a part container suitable for managing parameters and data connectors.
	///</summary>
	public interface IOlapComposition
	{
		///<summary>
		/// Adds a part to the container.
		///</summary>
		///<param name="interfaceConnectors">The interface connectors.</param>
		///<typeparam name="T">The type of the part to be added.</typeparam>
		void AddOlapPart<T>(params System.Type[] interfaceConnectors) where T : class;

		///<summary>
		/// Resolves an instance for the given type.
		///</summary>
		///<param name="parameters">The parameters.</param>
		///<typeparam name="T">The type of instance to be resolved.</typeparam>
		T ResolveOlapPart<T>(params object[] parameters) where T : class;
	}
}
