namespace Infragistics.Olap.FlatData
{
	#region Namespaces

	using System;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.Reflection;

	#endregion //Namespaces

	/// <summary>
	/// Describes a user-defined hierarchy built from a source property; its levels are applied in
	/// the order of LevelDescriptors.
	/// </summary>
	public class HierarchyDescriptor
	{
		#region Constructors

		public HierarchyDescriptor()
		{
			this._levelDescriptors = new List<HierarchyLevelDescriptor>();
			// New descriptors are enabled by default.
			this.IsEnabled = true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HierarchyDescriptor"/> class.
		/// </summary>
		/// <param name="hierarchyName">Name of the hierarchy.</param>
        public HierarchyDescriptor(string hierarchyName) : this()
        {
            this.HierarchyName = hierarchyName;
        }

		#endregion //Constructors

		#region Members

		private readonly List<HierarchyLevelDescriptor> _levelDescriptors;

		#endregion //Members

		#region Public Properties

		public List<HierarchyLevelDescriptor> LevelDescriptors
		{
			get
			{
				return this._levelDescriptors;
			}
		}

		/// <summary>
		/// Gets or sets the name of the source property which acts as the data source for the hierarchy.
		/// </summary>
		/// <value>Property name.</value>
		public string SourcePropertyName { get; set; }

		/// <summary>
		/// Gets or sets the type using which the flat data source will generate the data model isntance. Every element in the flat
		/// data source of a type other than this will be ignored in the hierarchy generation process.
		/// </summary>
		public Type AppliesToPropertiesOfType { get; set; }

		/// <summary>
		/// Gets or sets the name of the hierarchy.
		/// </summary>
		/// <value>The name of the hierarchy.</value>
		public string HierarchyName { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="HierarchyDescriptor"/> is enabled.
		/// </summary>
		/// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
		public bool IsEnabled { get; set; }

		#endregion //Public Properties
	}

	/// <summary>
	/// This is the derivative of the <see cref="HierarchyDescriptor"/> class that is
	/// parameterized with a generic type T. This is done to provide the compiler
	/// with a means to validate if the property selector/sorter/level expressions are
	/// based on proper object model (which in turn is based on the type of data that
	/// is going to be given to the underlying flat data model generator)
	/// </summary>
	public sealed class HierarchyDescriptor<T> : HierarchyDescriptor
	{
		/// <summary>
		/// Accepts only a lambda that reads one instance property declared directly on T, such as x
		/// =&gt; x.Date; the UnaryExpression case handles the boxing conversion added when a
		/// value-type property is returned as object.
		/// </summary>
		public HierarchyDescriptor(Expression<Func<T, object>> propertyExpression)
		{
			#region Argument Validation

			if (propertyExpression == null)
			{
				throw new ArgumentNullException("propertyExpression");
			}

			if (propertyExpression.NodeType != ExpressionType.Lambda)
			{
				throw new ArgumentException(SR.GetString("ExpressionLambdaExpected"));
			}

			MemberExpression body = null;
			UnaryExpression ubody = propertyExpression.Body as UnaryExpression;

			if (ubody != null)
			{
				body = ubody.Operand as MemberExpression;
			}
			else
			{
				body = propertyExpression.Body as MemberExpression;
			}

			if (body == null)
			{
				throw new ArgumentException(SR.GetString("ExpressionLambdaMemberExpressionExpected"));
			}

			if (body.Member.MemberType != MemberTypes.Property)
			{
				throw new ArgumentException(SR.GetString("ExpressionLambdaMemberExpressionWithPropertyAccessExpected"));
			}

			// A property without public accessors is rejected, because GetAccessors returns only
			// public ones.
			var accessors = ((PropertyInfo)body.Member).GetAccessors();

			if (accessors != null && accessors.Length > 0)
			{
				if (accessors[0].IsStatic)
				{
					throw new ArgumentException(SR.GetString("ExpressionLambdaToInstancePropertyExpected"));
				}
			}
			else
			{
				throw new ArgumentException(SR.GetString("ExpressionLambdaNoPropertyAccessorsFound"));
			}

			// A property inherited from a base type of T is rejected, because its DeclaringType is
			// the base type.
			if (body.Member.DeclaringType != typeof(T))
			{
				throw new ArgumentException(SR.GetString("ExpressionLambdaDeclaringTypeAndDescriptorGenericParamMissmatch"));
			}

			#endregion // Argument Validation
			this.SourcePropertyName = body.Member.Name;
			this.AppliesToPropertiesOfType = typeof(T);
		}

		public Type OriginDataType { get { return typeof(T); } }
	}
}
