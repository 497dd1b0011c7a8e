using System.Windows;
using Infragistics;
using Infragistics.Controls.Menus;

namespace Infragistics
{
	/// <summary>
	/// Base command class for <see cref="XamRibbon"/> commands
	/// </summary>
	/// <remarks>
	/// <para class="note"><b>Note:</b> this type was added as part of an effort to improve performance and therefore it doesn't derive from DependencyObject like the rest of the commands, since no DependencyProperties are needed.  If additional commands are included in future releases they all could derive from this class instead of from another command class.  However, for the purposes of creating a consistent command set in our controls, we've maintain our design for our existing commands.  Any styles that need to run commands can bind <see cref="CommandBase.CommandSource"/> to the <see cref="CommandSource"/> properties of our commands and they will work for both the commands in this assembly and the existing ones.</para>
	/// </remarks>
	public abstract class XamRibbonCommandBase : CommandBase
	{
		#region Methods

		#region Protected

		/// <summary>
		/// Executes the command for the specified ribbon.
		/// </summary>
		/// <param name="ribbon">The ribbon that is the target of the invocation. The value is cast before being passed in so it shouldn't be <c>null</c>.</param>
		protected abstract void ExecuteCommand(XamRibbon ribbon);

		#endregion //Protected
	
		#region Public

		/// <summary>
		/// Invoked to determine whether a command can execute.
		/// </summary>
		/// <param name="parameter">The command parameter.</param>
		/// <returns>Returns true if the command can execute, false if not.</returns>
		public override bool CanExecute( object parameter )
		{
			// Any parameter that is not a XamRibbon, including null, makes the command
			// unavailable. Only a ribbon reaches the derived check.
			XamRibbon ribbon = parameter as XamRibbon;

			if ( ribbon == null )
				return false;

			return this.CanExecuteRibbonCommand(ribbon);
		}

		/// <summary>
		/// Gets whether the command can currently execute.
		/// </summary>
		/// <param name="ribbon">The <see cref="XamRibbon"/> which is the current target of the command. It will never be null.</param>
		/// <returns>True if command can execute, false if not.</returns>
		protected virtual bool CanExecuteRibbonCommand( XamRibbon ribbon )
		{
			// By default the command is never available. Derived commands must override this to
			// enable themselves.
			return false;
		}

		#endregion //Public

		#endregion //Methods		
	
		#region Base class overrides

		/// <summary>
		/// Invoked to execute the command.
		/// </summary>
		/// <param name="parameter">The command parameter.</param>
		public override void Execute( object parameter )
		{	
			XamRibbon ribbon = parameter as XamRibbon;

			// When the parameter is not a ribbon, nothing runs and Handled is left unchanged.
			if ( ribbon != null )
			{
				this.ExecuteCommand(ribbon);

				// The source is marked handled only after the ribbon command has run.
				this.CommandSource.Handled = true;
			}

			// The base Execute runs for every parameter, whether or not it is a ribbon.
			base.Execute(parameter);

		} //Execute

		#endregion //Base class overrides
	}
}
