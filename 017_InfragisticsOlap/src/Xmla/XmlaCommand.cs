using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Base;
using Infragistics.Olap.Data.Xmla;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using Infragistics.Olap.Data.Xmla.Provider;
using System.Linq;
using System.Globalization;
using System.ComponentModel.Design;
using Axis = Infragistics.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.Axis;
using Cell = Infragistics.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.Cell;
using CellData = Infragistics.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.CellData;
using Deserializer = Infragistics.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.Deserializer;
using DeserializeException = Infragistics.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.DeserializeException;
using Member = Infragistics.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.Member;
using Tuple = Infragistics.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.Tuple;
using Tuples = Infragistics.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.Tuples;
using XmlaProperty = Infragistics.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.XmlaProperty;
using SqlAnalysisServices2008 = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008;

namespace Infragistics.Olap.Xmla
{
	/// <summary>
	/// Represents a command to be executed on an XMLA data source.
	/// </summary>
	public class XmlaCommand
	{
		#region Constants

		#region String

		/// <summary>
		/// Add csrossjoin function to mdx.
		/// </summary>
		protected const string CrossJoinStringConstant = "CrossJoin";

		/// <summary>
		/// Catalog string constant.
		/// </summary>
		protected const string CatalogPropertyNameStringConstant = "Catalog";

		/// <summary>
		/// Cube string constant.
		/// </summary>
		protected const string CubePropertyNameStringConstant = "Cube";

		/// <summary>
		/// DataSourceInfo string constant.
		/// </summary>
		protected const string DataSourceInfoStringConstant = "DataSourceInfo";

		/// <summary>
		/// Statement string constant.
		/// </summary>
		protected const string StatementStringConstant = "Statement";

		/// <summary>
		/// Hierarchize string constant.
		/// </summary>
		protected const string HierarchizeStringConstant = "Hierarchize";

		/// <summary>
		/// DrilldownMember string constant.
		/// </summary>
		protected const string DrilldownMemberStringConstant = "DrilldownMember";

		/// <summary>
		/// DrilldownLevel string constant.
		/// </summary>
		protected const string DrilldownLevelStringConstant = "DrilldownLevel";

		/// <summary>
		/// AddCalculatedMembers string constant.
		/// </summary>
		protected const string AddCalculatedMembersStringConstant = "AddCalculatedMembers";

		/// <summary>
		/// Open bracket - "(" constant.
		/// </summary>
		protected const string OpenBracketStringConstant = "(";

		/// <summary>
		/// Close bracket - ")" constant.
		/// </summary>
		protected const string CloseBracketStringConstant = ")";

		/// <summary>
		/// Open bracket - "{" constant.
		/// </summary>
		protected const string OpenCurlyBracketStringConstant = "{";

		/// <summary>
		/// Close bracket "}".
		/// </summary>
		protected const string CloseCurlyBracketStringConstant = "}";

		/// <summary>
		/// Open bracket - "[" constant.
		/// </summary>
		protected const string OpenSquareBracketStringConstant = "[";

		/// <summary>
		/// Close bracket - "]"onstant
		/// </summary>
		protected const string CloseSquareBracketStringConstant = "]";

		/// <summary>
		/// Comma string constant.
		/// </summary>
		protected const string CommaStringConstant = ",";

		/// <summary>
		/// Select string constant.
		/// </summary>
		protected const string SelectStringConstant = "SELECT ";

		/// <summary>
		/// Non empty string constant.
		/// </summary>
		protected const string NonEmptyStringConstant = " NON EMPTY ";

		/// <summary>
		/// Axis properties string constant.
		/// </summary>
		protected const string AxisPropertiesStringConstant = " DIMENSION PROPERTIES";

		/// <summary>
		/// Children cardinality string constant.
		/// </summary>
		protected const string ChildrenCardinalityPropertyStringConstant = " CHILDREN_CARDINALITY";

		/// <summary>
		/// Parent unique name string constant.
		/// </summary>
		protected const string ParentUniqueNamePropertyStringConstant = " PARENT_UNIQUE_NAME";

		/// <summary>
		/// Column axis string constant.
		/// </summary>
		protected const string ColumnsAxisStringConstant = " ON COLUMNS ";

		/// <summary>
		/// Row axis string constant.
		/// </summary>
		protected const string RowsAxisStringConstant = " ON ROWS ";

		/// <summary>
		/// From string constant.
		/// </summary>
		protected const string FromStringConstant = " FROM ";

		/// <summary>
		/// Where string constant.
		/// </summary>
		protected const string WhereStringConstant = " WHERE ";

		/// <summary>
		/// ExceptStringConstant string constant.
		/// </summary>
		protected const string ExceptStringConstant = "Except";

		/// <summary>
		/// With string constant.
		/// </summary>
		protected const string WithStringConstant = "WITH ";

		/// <summary>
		/// Member template.
		/// </summary>
		protected const string MemberNameTemplate = "{0}.{1}.[Set{2}_{3}]";

		/// <summary>
		/// Member string constant.
		/// </summary>
		protected const string MemberStringConstant = "MEMBER ";

		/// <summary>
		/// As string constant.
		/// </summary>
		protected const string AsStringConstant = " AS ";

		/// <summary>
		/// Aggregate string constant.
		/// </summary>
		protected const string AggregateStringConstant = "Aggregate";

		/// <summary>
		/// POST string constant.
		/// </summary>
		protected const string PostStringConstant = "POST";

		/// <summary>
		/// VisualTotals string constant.
		/// </summary>
		protected const string VisualTotalsConstant = "VisualTotals";
		#endregion

		#endregion

		#region Private Members

		private readonly XmlaConnection _connection;

		#endregion Private Members

		#region ctor

		public XmlaCommand(XmlaConnection connection)
		{
			_connection = connection;
		}

		#endregion

		#region Public Methods

		#region ExecuteCommandAsync

		/// <summary>
		/// Executes the command on the connection that was passed to the XmlaCommand constructor.
		/// </summary>
		public void ExecuteCommandAsync(IQuery query)
		{
			ExecuteCommandAsync(query, _connection);
		}

		/// <summary>
		/// Executes the specified command (an MDX statement) on the specified connection.
		/// </summary>
		public virtual void ExecuteCommandAsync(IQuery query, XmlaConnection connection)
		{
			// Generate the MDX statement.
			string statement = GenerateCommand(query);
			// Cancellation requested before the request is sent means no request is made and no
			// completion event is raised.
			if (this.CancelPending)
			{
				this.CancelPending = false;
				return;
			}

			// Create the web client.
			XmlaSoapWebClient<ExecuteResponseResult> client = connection.GetXmlaSoapWebClient<ExecuteResponseResult>();
			// The handler is attached before the request starts so that a completion raised during
			// RequestAsync is not missed.
			client.RequestCompleted += XmlaServiceExecuteCompleted;

			// Create the Execute method with some default properties.
			var method = new XmlaSoapMethodExecute(statement);
			// Handlers of InitXmlaMethod run first. Then the connection's execute properties are
			// merged. EnsureProperty runs last and adds Catalog and Cube only when neither earlier
			// step supplied them.
			this.OnInitXmlaMethod(method);
			method.MergeProperties(connection.XmlaConnectionSettings.ExecuteProperties);
			// Set Catalog and Cube, if they're not already set.
			EnsureProperty(method, CatalogPropertyNameStringConstant, query.Cube.CatalogName);
			EnsureProperty(method, CubePropertyNameStringConstant, query.Cube.UniqueName);

			// Start the asynchronous execution of the command.
			client.RequestAsync(method, query);
		}

		#endregion

		#region CancelPending

		/// <summary>
		/// Gets whether cancellation of the command has been requested.
		/// </summary>
		protected bool CancelPending
		{
			get;
			private set;
		}

		/// <summary>
		/// Cancels the asychronous execution of the command.
		/// </summary>
		public void ExecuteCommandCancelAsync()
		{
			this.CancelPending = true;
		}

		#endregion


		#endregion

		#region Protected Methods

		#region Methods

		#region EnsureProperty

		/// <summary>
		/// <para>Checks to see if the method already has the property. If not, it appends a new <see cref="XmlaQueryProperty" /> from the specified name and value.</para>
		/// </summary>
		/// <param name="method"><see cref="XmlaSoapMethod"/></param>
		/// <param name="propertyName"><see cref="String"/> name of the property.</param>
		/// <param name="catalogName"><see cref="String"/> name of the catalog.</param>
		protected static void EnsureProperty(XmlaSoapMethod method, string propertyName, string catalogName)
		{
			// An existing property with the same name always wins. The value passed in is used
			// only to fill a gap.
			if (method.Properties.Contains(propertyName) == false)
			{
				method.Properties.Add(new XmlaQueryProperty(propertyName, catalogName));
			}
		}

		#endregion

		#region GenerateCommand

		/// <summary>
		/// Gets an MDX statement for the command.
		/// </summary>
		protected virtual string GenerateCommand(IQuery query)
		{
			// Build the MDX statement. Relation the ColumnAxis and RowAxis to member sets.
			StringBuilder commandText = new StringBuilder(SelectStringConstant);

			// NON EMPTY [Measures].[Unit Sales], [Measures].[Store Cost] ON COLUMNS,
			if (query.ColumnAxis != null)
			{
				// NON EMPTY removes positions whose cells are all empty. If all positions are
				// empty, the axis comes back with no tuples.
				commandText.Append(NonEmptyStringConstant);
				if (query.ColumnAxis.Sets != null)
				{
					this.RenderSets(commandText, query.ColumnAxis.Sets);
				}
				else if (query.ColumnAxis.Tuples != null && query.ColumnAxis.Tuples.Count > 0)
				{
					this.RenderTuples(commandText, query.ColumnAxis.Tuples);
				}

				// CHILDREN_CARDINALITY and PARENT_UNIQUE_NAME are requested so that GenerateAxis
				// can fill the child count and parent name of each member.
				commandText.Append(AxisPropertiesStringConstant);
				commandText.Append(ChildrenCardinalityPropertyStringConstant);
				commandText.Append(CommaStringConstant);
				commandText.Append(ParentUniqueNamePropertyStringConstant);
				commandText.Append(ColumnsAxisStringConstant);
			}

			// [Product].[Brand Name].Members ON ROWS
			if (query.RowAxis != null)
			{
				if (query.ColumnAxis != null)
				{
					commandText.Append(CommaStringConstant);
				}
				commandText.Append(NonEmptyStringConstant);
				if (query.RowAxis.Sets != null)
				{
					this.RenderSets(commandText, query.RowAxis.Sets);
				}
				else if (query.RowAxis.Tuples != null && query.RowAxis.Tuples.Count > 0)
				{
					this.RenderTuples(commandText, query.RowAxis.Tuples);
				}

				commandText.Append(AxisPropertiesStringConstant);
				commandText.Append(ChildrenCardinalityPropertyStringConstant);
				commandText.Append(CommaStringConstant);
				commandText.Append(ParentUniqueNamePropertyStringConstant);
				// MDX axes must be used in order starting from COLUMNS. When only a row axis is
				// given, it is sent ON COLUMNS, and OnXmlaServiceExecuteCompleted reads it back
				// from axis 0.
				if (query.ColumnAxis == null)
				{
					commandText.Append(ColumnsAxisStringConstant);
				}
				else
				{
					commandText.Append(RowsAxisStringConstant);
				}
			}

			// FROM [Sales]
			commandText.Append(FromStringConstant);
			commandText.Append(OpenSquareBracketStringConstant);
			commandText.Append(query.Cube.Name);
			commandText.Append(CloseSquareBracketStringConstant);

			// WHERE ([Product].[Brand Name].[All Product].[Washington], [Time].[1997].[Q2])
			if (query.SlicerAxis != null && query.SlicerAxis.Sets != null && query.SlicerAxis.Sets.Count > 0)
			{
				commandText.Append(WhereStringConstant);
				commandText.Append("(");
				RenderSliceSets(commandText, query.SlicerAxis.Sets);
				commandText.Append(")");
			}

			return commandText.ToString();
		}

		#endregion

		#region GenerateAxis

		/// <summary>
		/// <para>Generates the processable axis from the chosen axis below.</para>
		/// </summary>
		/// <param name="axis"><see cref="Axis"/></param>
		protected virtual ResultAxis GenerateAxis(Axis axis)
		{
			// Initialize.
			List<ITuple> tuples = new List<ITuple>();

			// Set RowAxis to the default if the XML doesn't define the axis.
			if (axis == null)
			{
				return ResultAxis.Empty;
			}

			// This is the tuple node with the members.
			IEnumerable<Tuples> t = axis.SetTypes.Where(tuple => tuple is Tuples).Select(tuple => (Tuples)tuple);

			// Start building the member collections for each axis.
			List<IMember> members;
			// Only the first Tuples node of the axis is read. Each tuple becomes one result
			// position holding its members in axis order.
			foreach (Tuple item in t.First().Children)
			{
				// Add each member to a collection.
				members = new List<IMember>();
				foreach (Member member in item.Members)
				{
					var elementName = String.Empty;
					var caption = String.Empty;
					var uniqueName = String.Empty;
					var parentUniqueName = String.Empty;
					var memberName = String.Empty;
					var levelNumber = 0;
					var childrenCount = 0;
					bool childrenImposedField = false;
					bool isPlaceHolderField = false;

					// Get each of the member properties required for a member.
					foreach (XmlaProperty property in member.Properties)
					{
						// Property names are matched case-sensitively. Unknown properties are
						// ignored, and a missing property leaves its empty or zero default.
						switch (property.Name)
						{
							case "UName":
								uniqueName = property.Value;
								break;
							case "Caption":
								caption = property.Value;
								break;
							case "PARENT_UNIQUE_NAME":
							case "ANCESTOR_NAMES":
								parentUniqueName = property.Value;
								break;
							case "LName":
								memberName = property.Value;
								break;
							case "LNum":
								// Parsed with the invariant culture because the server sends
								// numbers in invariant form. A non-numeric value throws
								// FormatException here rather than DeserializeException.
								levelNumber = Int32.Parse(property.Value, CultureInfo.InvariantCulture);
								break;
							case "CHILDREN_CARDINALITY":
								childrenCount = Int32.Parse(property.Value, CultureInfo.InvariantCulture);
								break;
							// DisplayInfo packs two flags and a count into one value. Bit 0x10000
							// sets childrenImposedField, bit 0x20000 sets isPlaceHolderField, and
							// the remaining bits become childrenCount. Because this overwrites any
							// CHILDREN_CARDINALITY value, the result depends on which of the two
							// properties comes later.
							case "DisplayInfo":
								uint displayInfo = uint.Parse(property.Value, CultureInfo.InvariantCulture);
								if ((displayInfo & 0x10000u) == 0x10000u)
								{
									childrenImposedField = true;
								}

								if ((displayInfo & 0x20000u) == 0x20000u)
								{
									isPlaceHolderField = true;
								}

								childrenCount = (int)(displayInfo & ~(0x10000u | 0x20000u));
								break;
						}
					}

					// Members are created without a level. elementName stays empty because no
					// property fills it.
					ILevel level = null;
					var currentMember = new SqlAnalysisServices2008.Member(elementName, uniqueName, caption, parentUniqueName, memberName, levelNumber, level, childrenCount, childrenImposedField, isPlaceHolderField, false);
					members.Add(currentMember);
				}

				SqlAnalysisServices2008.Tuple tupleitem = new SqlAnalysisServices2008.Tuple(new OlapElementCollection<IMember>(members));
				tuples.Add(tupleitem);
			}

			// If there isn't at least one tuple, return an empty axis.
			if (tuples.Count == 0)
			{
				return ResultAxis.Empty;
			}

			// Return the axis.
			return new SqlAnalysisServices2008.ResultAxis(new ReadOnlyCollection<ITuple>(tuples));
		}

		#endregion

		#region OnInitXmlaMethod

		/// <summary>
		/// Raises the InitXmlaMethod event.
		/// </summary>
		protected void OnInitXmlaMethod(IXmlaSoapMethod method)
		{
			var args = new InitXmlaMethodEventArgs(method);
			EventHandler<InitXmlaMethodEventArgs> handler = InitXmlaMethod;
			if (handler != null)
			{
				handler(this, args);
			}
		}

		#endregion

		#region OnExecuteCommandCompleted

		/// <summary>
		/// Raises the ExecuteCommandCompleted event.
		/// </summary>
		protected void OnExecuteCommandCompleted(ExecuteCommandCompletedEventArgs args)
		{
			EventHandler<ExecuteCommandCompletedEventArgs> handler = ExecuteCommandCompleted;
			if (handler != null)
			{
				handler(this, args);
			}
		}

		#endregion

		#region OnXmlaServiceExecuteCompleted

		/// <summary>
		/// Called when the Execute request has completed.
		/// </summary>
		/// <param name="e">The <see cref="RequestCompletedEventArgs{ExecuteResponseResult}"/> instance containing the event data.</param>
		protected virtual void OnXmlaServiceExecuteCompleted(RequestCompletedEventArgs<ExecuteResponseResult> e)
		{
			IQuery query = e.UserState as IQuery;
			// A response without an IQuery as user state raises no completion event at all.
			if (query == null)
			{
				return;
			}

			Result xmlaResult = Result.Empty;
			if (e.Error == null)
			{
				// If the request was cancelled by the client or through ExecuteCommandCancelAsync,
				// the response is not parsed and Result.Empty is reported.
				if (!e.Cancelled && !this.CancelPending && e.Result != null)
				{
					XElement result = e.Result.Return;
					try
					{
						var axes = Deserializer.GetAxes(result);
						var cellData = Deserializer.GetCellData(result);

						// Get the column axis.
						Axis columnAxis = null;
						// GenerateCommand puts the first rendered axis ON COLUMNS. Axis 0 is
						// therefore the column axis when one was requested. Otherwise the row axis
						// was sent as axis 0, which is why the row index depends on whether
						// columnAxis was read.
						if (query.ColumnAxis != null)
						{
							columnAxis = axes.AxesCollection.ElementAt(0);
						}

						// Get the row axis.
						Axis rowAxis = null;
						if (query.RowAxis != null)
						{
							rowAxis = axes.AxesCollection.ElementAt(columnAxis == null ? 0 : 1);
						}

						xmlaResult = GenerateResult(columnAxis, rowAxis, cellData);
					}
					catch (DeserializeException ex)
					{
						if (ExecuteCommandCompleted != null)
						{
							ExecuteCommandCompleted(this, new ExecuteCommandCompletedEventArgs(xmlaResult, ex, e.Cancelled, e.UserState));
						}
						return;
					}
				}
			}

			// Raised for every completed request that carries an IQuery, including errors and
			// cancellations. CancelPending is folded into the Cancelled flag. CancelPending is
			// cleared after the event is raised, so later executions of this instance run
			// normally.
			if (this.ExecuteCommandCompleted != null)
			{
				ExecuteCommandCompleted(this, new ExecuteCommandCompletedEventArgs(xmlaResult, e.Error, e.Cancelled || this.CancelPending, e.UserState));
			}
			this.CancelPending = false;
		}

		#endregion

		#endregion

		#region Render Methods

		#region RenderTuple

		/// <summary>
		/// <para>Override.</para>
		/// <para>Renders the tuple onto the command builder.</para>
		/// </summary>
		protected virtual void RenderTuple(StringBuilder commandText, ITuple tuple)
		{
			bool addComma = false;
			commandText.Append(OpenCurlyBracketStringConstant);
			foreach (IMember member in tuple.Members)
			{
				if (addComma)
				{
					commandText.Append(CommaStringConstant);
				}
				// An expanded member becomes DrilldownMember({m},{m, expanded
				// descendants},RECURSIVE). This makes the server return the children of m and of
				// every listed descendant. A member with no children is written by its unique
				// name.
				if (member.Members.Count > 0)
				{
					commandText.Append(DrilldownMemberStringConstant);
					commandText.Append(OpenBracketStringConstant);
					commandText.Append(OpenCurlyBracketStringConstant);
					commandText.Append(member.UniqueName);
					commandText.Append(CloseCurlyBracketStringConstant);
					commandText.Append(CommaStringConstant);
					commandText.Append(OpenCurlyBracketStringConstant);
					commandText.Append(member.UniqueName);
					RenderNextLevelMembers(commandText, member);
					commandText.Append(CloseCurlyBracketStringConstant);
					commandText.Append(CommaStringConstant);
					commandText.Append("RECURSIVE");
					commandText.Append(CloseBracketStringConstant);
				}
				else
				{
					commandText.Append(member.UniqueName);
				}
				addComma = true;
			}
			commandText.Append(CloseCurlyBracketStringConstant);
		}

		#endregion

		#region RenderTuples

		/// <summary>
		/// <para>Override.</para>
		/// <para>Renders the tuples onto the command builder.</para>
		/// </summary>
		protected virtual void RenderTuples(StringBuilder commandText, IEnumerable<ITuple> tuples)
		{
			bool tupleAdded = false;
			// Renders "VisualTotals({(a, b), (c, d)})". Each tuple's members are comma-joined
			// inside parentheses, so totals reflect only the listed tuples.
			commandText.Append(VisualTotalsConstant).Append(OpenBracketStringConstant);
			commandText.Append(OpenCurlyBracketStringConstant);
			foreach (ITuple tuple in tuples)
			{
				if (tupleAdded)
				{
					commandText.Append(CommaStringConstant);
					commandText.Append(" ");
				}
				bool memberAdded = false;

				commandText.Append(OpenBracketStringConstant);
				foreach (IMember member in tuple.Members)
				{
					if (memberAdded)
					{
						commandText.Append(CommaStringConstant);
						commandText.Append(" ");
					}
					commandText.Append(member.UniqueName);
					memberAdded = true;
				}

				commandText.Append(CloseBracketStringConstant);
				tupleAdded = true;
			}

			commandText.Append(CloseCurlyBracketStringConstant);
			commandText.Append(CloseBracketStringConstant);
		}

		#endregion

		#region RenderNextLevelMembers

		/// <summary>
		/// Renders the next level members onto the command builder. This method will also recursively call itself until the members have no children.
		/// </summary>
		private static void RenderNextLevelMembers(StringBuilder commandText, IMember member)
		{
			// Only descendants that are themselves expanded are listed, because DrilldownMember
			// drills into listed members. A leaf child appears in the result through its parent's
			// drilldown.
			foreach (IMember item in member.Members)
			{
				if (item.Members.Count > 0)
				{
					commandText.Append(CommaStringConstant);
					commandText.Append(item.UniqueName);
					RenderNextLevelMembers(commandText, item);
				}
			}
		}

		#endregion

		#region RenderMember

		/// <summary>
		/// Renders the members onto the command builder on the expression CellSet.
		/// </summary>
		private static void RenderMember(StringBuilder commandText, IMember member)
		{
			// Get the member unique name.
			StringBuilder memberText = new StringBuilder();

			memberText.Append(OpenCurlyBracketStringConstant);
			// Add the drill down level if the member doesn't have any children.
			if (member.LevelName == null || member.Members.Count == 0)
			{
				// Add each slicer member to a slicer collection.
				memberText.Append(member.UniqueName);
			}
			else
			{
				memberText.Append(DrilldownLevelStringConstant);
				memberText.Append(OpenBracketStringConstant);
				memberText.Append(member.LevelName);
				memberText.Append(CloseBracketStringConstant);
			}
			memberText.Append(CloseCurlyBracketStringConstant);

			RenderMembers(memberText, member.Members);

			commandText.Append(memberText);
		}

		#endregion

		#region RenderMembers

		/// <summary>
		/// This method is similar to the RenderMember method, but renders a collection of members.
		/// It will also recursively call itself until there are no longer any members in the collection.
		/// </summary>
		private static void RenderMembers(StringBuilder commandText, ICollection<IMember> members)
		{
			// Each pass wraps everything built so far in DrilldownMember and then lists the next
			// level. The recursion ends when a level has no children. For a member A with children
			// B and C, "{A}" becomes "DrilldownMember({{A}},{B,C})". A deeper level wraps that
			// string again.
			if (members != null && members.Count > 0)
			{
				List<IMember> nextMemberLevel = new List<IMember>();

				// The three inserts at index 0 are done in reverse order so the text reads
				// "DrilldownMember({" followed by the existing text. They affect only the builder
				// passed in, which RenderMember creates per member, not the full statement.
				commandText.Insert(0, OpenCurlyBracketStringConstant);
				commandText.Insert(0, OpenBracketStringConstant);
				commandText.Insert(0, DrilldownMemberStringConstant);
				commandText.Append(CloseCurlyBracketStringConstant);
				commandText.Append(CommaStringConstant);
				commandText.Append(OpenCurlyBracketStringConstant);

				bool addComma = false;
				foreach (IMember item in members)
				{
					if (addComma)
					{
						commandText.Append(CommaStringConstant);
					}
					commandText.Append(item.UniqueName);
					nextMemberLevel.AddRange(item.Members);
					addComma = true;
				}

				commandText.Append(CloseCurlyBracketStringConstant);
				commandText.Append(")");

				RenderMembers(commandText, nextMemberLevel);
			}
		}

		#endregion

		#region RenderMeasure

		/// <summary>
		/// Renders the measures onto the command builder on the expression CellSet.
		/// </summary>
		/// <param name="commandText"></param>
		/// <param name="measure"><see cref="IMeasure"/></param>
		private static void RenderMeasure(StringBuilder commandText, IMeasure measure)
		{
			// Add the measure to the command builder.
			StringBuilder measureText = new StringBuilder();
			measureText.Append(measure.UniqueName);
			commandText.Append(measureText);
		}

		#endregion

		#region RenderSliceSets

		/// <summary>
		/// Renders slicer sets onto the command builder on the expression CellSet.
		/// </summary>
		private static void RenderSliceSets(StringBuilder commandText, ReadOnlyCollection<IQuerySet> sets)
		{
			#region Group set

			// This is you u group the slicer members.
			bool addComma = false;
			StringBuilder withClause = new StringBuilder();

			commandText.Append("(");
			for (int i = 0; i < sets.Count; i++)
			{
				var querySet = sets[i];
				if (addComma)
				{
					commandText.Append(CommaStringConstant);
				}

				RenderSliceSet(commandText, withClause, querySet, i);

				addComma = true;
			}
			commandText.Append(")");

			// commandText is the whole statement built so far, starting with "SELECT". Inserting
			// at index 0 puts "WITH MEMBER ... AS Aggregate(...)" in front of SELECT, which is
			// where MDX requires calculated members to be declared. WITH is inserted second so
			// that it ends up first.
			if (withClause.Length > 0)
			{
				commandText.Insert(0, withClause.ToString());
				commandText.Insert(0, WithStringConstant);
			}

			#endregion Group set
		}

		/// <summary>
		/// Renders one slicer set as a parenthesised list. A single-member tuple is written inline.
		/// A multi-member tuple cannot go into the WHERE clause as a list, so it becomes a
		/// calculated member that aggregates its members. Its definition goes into withClause and
		/// only its name goes into the slicer.
		/// </summary>
		private static void RenderSliceSet(StringBuilder commandText, StringBuilder withClause, IQuerySet set, int setIndex)
		{
			bool addComma = false;

			commandText.Append("(");
			int i = 1;
			foreach (ITuple tuple in ((IMemberSet)set).Tuples)
			{
				if (addComma)
				{
					commandText.Append(CommaStringConstant);
				}

				if (tuple.Members.Count > 0)
				{
					if (tuple.Members.Count == 1)
					{
						RenderMember(commandText, tuple.Members[0]);
					}
					else if (tuple.Members.Count > 1)
					{
						string[] levelNames = tuple.Members[0].UniqueName.Split('.');
						// The name is built from the first two dot-separated parts of the first
						// member's unique name plus the set and tuple indexes. For example,
						// "[Time].[1997].[Q2]" in set 0, tuple 1 gives "[Time].[1997].[Set0_1]".
						// The indexes keep names unique across all sets in one query.
						string newMemberName = String.Format(CultureInfo.InvariantCulture, MemberNameTemplate, levelNames[0], levelNames[1], setIndex, i);
						// Counts only multi-member tuples, starting at 1, so single-member tuples
						// do not use up a name.
						i++;

						withClause.Append(MemberStringConstant);
						withClause.Append(newMemberName);
						withClause.Append(AsStringConstant);
						withClause.Append(AggregateStringConstant);
						withClause.Append(OpenBracketStringConstant);
						withClause.Append(OpenCurlyBracketStringConstant);
						bool addInnerComma = false;
						foreach (IMember item in tuple.Members)
						{
							if (addInnerComma)
							{
								withClause.Append(CommaStringConstant);
							}

							withClause.Append(item.UniqueName);

							addInnerComma = true;
						}

						withClause.Append(CloseCurlyBracketStringConstant);
						withClause.Append(CloseBracketStringConstant);

						commandText.Append(newMemberName);
					}

					addComma = true;
				}
			}

			commandText.Append(")");
		}

		#endregion

		#region RenderMembersList

		/// <summary>
		/// This method is similar to the RenderMembers method, but does not generate the same output.
		/// </summary>
		private static void RenderMembersList(StringBuilder commandText, ICollection<IMember> members)
		{
			if (members != null && members.Count > 0)
			{
				List<IMember> nextMemberLevel = new List<IMember>();

				bool addComma = false;
				foreach (IMember item in members)
				{
					if (addComma)
					{
						commandText.Append(CommaStringConstant);
					}
					commandText.Append(item.UniqueName);
					nextMemberLevel.AddRange(item.Members);
					addComma = true;
				}

				RenderMembersList(commandText, nextMemberLevel);
			}
		}

		#endregion

		#region FillCellData

		/// <summary>
		/// Fills the cell values and formats into the cell array.
		/// </summary>
		private static void FillCellData(ICell[,] cells, CellData cellData)
		{
			int columnCount = cells.GetLength(1);

			// Put each cell in the correct position.
			foreach (Cell item in cellData.Cells)
			{
				IEnumerable<string> values = from property in item.Properties
											 where property.Name == "Value"
											 select property.Value;

				IEnumerable<string> formats = from property in item.Properties
											  where property.Name == "FmtValue"
											  select property.Value;

				// Get the ordinals for each cell.
				int row = item.CellOrdinal % columnCount;
				int column = item.CellOrdinal / columnCount;

				// Get the cell Value and Format.
				string value = values.FirstOrDefault();
				string format = formats.FirstOrDefault();

				// Don't send back a cell if the value is not parsable to a double.
				double doubleValue;
				// Cells whose value is missing or not a number stay null in the grid. Only numbers
				// parsed with the invariant culture are kept, together with their formatted text.
				if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue))
				{
					cells[column, row] = new Infragistics.Olap.Data.Base.Cell(doubleValue, format);
				}
			}
		}

		#endregion

		#region RenderMeasureSet

		/// <summary>
		/// Renders the measure set onto the command builder.
		/// </summary>
		private void RenderMeasureSet(StringBuilder commandText, IMeasureSet set)
		{
			if (set != null && set.Measures.Count > 0)
			{
				// Get all of the displayed measures.
				bool needsComma = false;

				// Measures are wrapped as "VisualTotals(Hierarchize({m1,m2}))". An empty or null
				// measure set renders nothing.
				commandText.Append(VisualTotalsConstant).Append(OpenBracketStringConstant);
				commandText.Append(HierarchizeStringConstant).Append(OpenBracketStringConstant);

				// Add a column for each member selected.
				commandText.Append(OpenCurlyBracketStringConstant);
				foreach (IMeasure measure in set.Measures)
				{
					if (needsComma)
					{
						commandText.Append(CommaStringConstant);
					}

					RenderMeasure(commandText, measure);

					needsComma = true;
				}
				commandText.Append(CloseCurlyBracketStringConstant);
				commandText.Append(CloseBracketStringConstant);

				commandText.Append(CloseBracketStringConstant);
			}
		}

		#endregion

		#region RenderSet

		/// <summary>
		/// Renders the given member set onto the command builder.
		/// </summary>
		private void RenderSet(StringBuilder commandText, IMemberSet set)
		{
			if (set != null && set.Tuples != null && set.Tuples.Count > 0)
			{
				#region Old

				// Without ParentInFront the whole set is wrapped in Hierarchize(..., POST), which
				// orders children before their parents. With ParentInFront the default
				// hierarchical order keeps parents first.
				if (!set.ParentInFront)
				{
					commandText.Append(HierarchizeStringConstant).Append(OpenBracketStringConstant);
				}
				commandText.Append(VisualTotalsConstant).Append(OpenBracketStringConstant);
				commandText.Append(HierarchizeStringConstant).Append(OpenBracketStringConstant);
				// Except wraps the rendered tuples so that the members in ExceptMembers, and all
				// their expanded descendants flattened by RenderMembersList, are removed from the
				// set.
				if (set.ExceptMembers.Count > 0)
				{
					commandText.Append(ExceptStringConstant);
					commandText.Append(OpenBracketStringConstant);
				}
				bool addTupleComma = false;
				commandText.Append(OpenCurlyBracketStringConstant);
				foreach (ITuple tuple in set.Tuples)
				{
					if (addTupleComma)
					{
						commandText.Append(CommaStringConstant);
					}
					commandText.Append(AddCalculatedMembersStringConstant).Append(OpenBracketStringConstant);
					this.RenderTuple(commandText, tuple);
					commandText.Append(CloseBracketStringConstant);
					addTupleComma = true;
				}
				commandText.Append(CloseCurlyBracketStringConstant);
				if (set.ExceptMembers.Count > 0)
				{
					commandText.Append(CommaStringConstant);
					commandText.Append(OpenCurlyBracketStringConstant);
					RenderMembersList(commandText, set.ExceptMembers);
					commandText.Append(CloseCurlyBracketStringConstant);
					commandText.Append(CloseBracketStringConstant);
				}
				commandText.Append(CloseBracketStringConstant);
				if (!set.ParentInFront)
				{
					commandText.Append(CloseBracketStringConstant);
					commandText.Append(CommaStringConstant);
					commandText.Append(PostStringConstant);
				}

				commandText.Append(CloseBracketStringConstant);
				#endregion Old
			}
		}

		#endregion

		#region RenderSets

		/// <summary>
		/// Renders the sets onto the command builder by CrossJoining the sets.
		/// </summary>
		private void RenderSets(StringBuilder commandText, IEnumerable<IQuerySet> sets)
		{
			bool addComma = false;
			bool crossJoinNeeded = true;
			StringBuilder setText = new StringBuilder();
			setText.Append(OpenBracketStringConstant);
			foreach (IQuerySet setItem in sets)
			{
				if (addComma)
				{
					// CrossJoin is prefixed only once, when the second set is reached, so one set
					// renders as "(set)". Two or more sets render as "CrossJoin(set1,set2,...)"
					// with all sets as arguments of a single call.
					if (crossJoinNeeded)
					{
						setText.Insert(0, CrossJoinStringConstant);
						crossJoinNeeded = false;
					}
					setText.Append(CommaStringConstant);
				}
				var memberSet = setItem as IMemberSet;
				if (memberSet != null)
				{
					this.RenderSet(setText, memberSet);
				}
				else
				{
					var measureSet = setItem as IMeasureSet;
					if (measureSet != null)
					{
						this.RenderMeasureSet(setText, measureSet);
					}
				}

				addComma = true;
			}
			setText.Append(CloseBracketStringConstant);
			commandText.Append(setText);
		}

		#endregion

		#endregion

		#endregion

		#region GenerateResult

		private Result GenerateResult(Axis columnAxis, Axis rowAxis, CellData cellData)
		{
			ResultAxis columns = GenerateAxis(columnAxis);
			ResultAxis rows = GenerateAxis(rowAxis);

			// Set the cells.
			ICell[,] cells = new ICell[Math.Max(1, rows.Tuples.Count), Math.Max(1, columns.Tuples.Count)];
			FillCellData(cells, cellData);

			// Set the axis and the cells.
			if (columns == ResultAxis.Empty && rows == ResultAxis.Empty && cells[0, 0] == null)
			{
				return Result.Empty;
			}
			else
			{
				return new Result(rows, columns, cells);
			}
		}

		#endregion

		#region EventHandlers 

		#region XmlServiceExecutCompleted

		private void XmlaServiceExecuteCompleted(object sender, RequestCompletedEventArgs<ExecuteResponseResult> e)
		{
			OnXmlaServiceExecuteCompleted(e);
		}

		#endregion

		#region InitXmlaMethod

		/// <summary>
		/// Called to initialize a new Xmla method.
		/// <para>Notes: Use this event to set additional properties on the method before it is sent.</para>
		/// </summary>
		public event EventHandler<InitXmlaMethodEventArgs> InitXmlaMethod;

		#endregion 

		#region ExecuteCommandCompleted

		/// <summary>
		/// Occurs after the command executes asynchronously on an instance of XmlaConnection.
		/// </summary>
		public event EventHandler<ExecuteCommandCompletedEventArgs> ExecuteCommandCompleted;

		#endregion ExecuteCommandCompleted

		#endregion Event Handlers

		#region XmlaCommand

		#region ParentInFront

		/// <summary>
		/// Set from outside this class, separately from the ParentInFront of each member set that
		/// RenderSet reads.
		/// </summary>
		internal bool ParentInFront { get; set; }

		#endregion ParentInFront

		#endregion XmlaCommand
	}
}
