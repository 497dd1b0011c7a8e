/*
 * Holds one sample: a text label, a closing value and a timestamp.
 */
using System;
namespace HighPerformanceScenarios
{
	public class CategoryDataPoint
	{
		public string Name
		{
			get;
			set;
		}
		public double Close
		{
			get;
			set;
		}
		public DateTime Date
		{
			get;
			set;
		}
	}
}
