namespace Infragistics.Controls.Menus
{
	using System.Windows;

	using Infragistics;

	/// <summary>
	/// A XamRibbon specific implementation of <see cref="CommandSource"/>.
	/// </summary>
	public class XamRibbonCommandSource: CommandSource
	{
		#region Properties

		#region CommandType

		/// <summary>
		/// Gets/sets the value indicating which command the source should invoke.
		/// </summary>
		public XamRibbonCommand CommandType { get; set; }

		#endregion // CommandType

		#endregion // Properties

		#region Base class overrides

		#region ResolveCommand

		/// <summary>
		/// Resolves the command based on the CommandType property.
		/// </summary>
		/// <returns>Returns an instance of a command.</returns>
		protected override System.Windows.Input.ICommand ResolveCommand()
		{
			// A new command instance is created on each resolve. The command classes shown keep no
			// fields, so nothing is shared between sources.
			switch ( this.CommandType )
			{
				case XamRibbonCommand.OpenApplicationMenu:
					return new OpenApplicationMenuCommand();
				case XamRibbonCommand.CloseApplicationMenu:
					return new CloseApplicationMenuCommand();
			}

			// Any CommandType value not listed above resolves to no command.
			return null;
		}

		#endregion // ResolveCommand

		#endregion // Base class overrides
	}
}
