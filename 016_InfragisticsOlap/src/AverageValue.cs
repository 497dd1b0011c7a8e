using System;
using System.Globalization;

namespace Infragistics.Olap
{
	/// <summary>
	/// Represents an average value along with the sum and items count.
	/// </summary>
	public class AverageValue
	{
        /// <summary>
        /// Starts true so Result returns 0 before any value is added, instead of dividing by a zero
        /// count.
        /// </summary>
        private bool _isResultUpdated = true;

		private object _sum;
		private int _itemsCount;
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
		public object Sum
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
		public double Result
		{
			get
			{
                if (!this._isResultUpdated)
                {
                    // For example, a sum of 10 over 4 items gives 2.5. The value is recomputed
                    // only after an IncreaseWith call.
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

		public static implicit operator double(AverageValue averageValue)
		{
			return averageValue.Result;
		}

		#endregion

        #region Methods

        /// <summary>
        /// sumMethod receives the new value and the running sum, which is null on the first call.
        /// </summary>
        public void IncreaseWith(object value, Func<object, object, object> sumMethod)
        {
            this._sum = sumMethod(value, this._sum);
            this._itemsCount++;
            this._isResultUpdated = false;
        }

        public override bool Equals(object obj)
        {
            AverageValue avgValue = obj as AverageValue;

            if (avgValue == null)
            {
                return false;
            }

            // Equality compares only the averages, so different sums and counts with the same
            // average are equal.
            return avgValue.Result == this.Result;
        }

        public override int GetHashCode()
        {
            // The hash uses the cached _result, which may be stale until Result has been read, so
            // Equals and GetHashCode can disagree.
            return this._result.GetHashCode();
        }

        #endregion Methods
	}
}
