using System;
using System.Globalization;

namespace Infragistics.Olap
{
	/// <summary>
	/// Represents an average value along with the sum and items count.
	/// </summary>
	public class AverageValue<T>
	{
		private T _sum;
		private int _itemsCount;
        /// <summary>
        /// Starts true so Result returns 0 before any value is added.
        /// </summary>
        private bool _isResultUpdated = true;
		private double _result;

		#region Properties

		/// <summary>
		/// Gets the sum of the evaluated values.
		/// </summary>
		/// <remarks> 
		/// <para class="body">
		/// This property gets the sum of all evaluated items.
		/// </para>
		/// </remarks>
		public T Sum
		{
			get { return this._sum; }
		}

		/// <summary>
		/// Gets the average value of the evaluated values.
		/// </summary>
		/// <remarks> 
		/// <para class="body">
		/// This property gets the average value of all evaluated items.
		/// </para>
		/// </remarks>
		public virtual double Result
		{
			get
			{
                if (!this._isResultUpdated)
                {
                    // For example, a sum of 7 over 2 items gives 3.5. Converting a TimeSpan sum to
                    // double throws InvalidCastException.
                    this._result = Convert.ToDouble(this._sum, CultureInfo.InvariantCulture) / this._itemsCount;
                    this._isResultUpdated = true;
                }
				return this._result;
			}
		}

		/// <summary>
		/// Gets the number of evaluted values.
		/// </summary>
		/// <remarks> 
		/// <para class="body">
		/// This property gets the number of evaluted values.
		/// </para>
		/// </remarks>
		public int ItemsCount
		{
			get { return this._itemsCount; }
		}

		#endregion Properties

		#region Implicit/Expliciit conversion operator

		public static implicit operator double(AverageValue<T> averageValue)
		{
			return averageValue.Result;
		}

		#endregion

        #region Methods

        public virtual void IncreaseWith(T value, Func<T, T, T> sumMethod)
        {
            this._sum = sumMethod(value, this._sum);
            this._itemsCount++;
            this._isResultUpdated = false;
        }

        public override bool Equals(object obj)
        {
            // Any AverageValue<T> with the same result is equal here.
            AverageValue<T> avgValue = obj as AverageValue<T>;

            if (avgValue == null)
            {
                return false;
            }

            return avgValue.Result == this.Result;
        }

        public override int GetHashCode()
        {
            return this.Result.GetHashCode();
        }

        #endregion Methods
	}
}
