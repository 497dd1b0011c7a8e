/*
 * Builds a fixed 9,999-point series on construction. It has 4,999 points at Close 100, then one
 * point named XXX at Close 800, then a one-minute gap and another 4,999 points at Close 100.
 */
using System;
using System.Collections.Generic;
namespace HighPerformanceScenarios
{
	public class CategoryData : List<CategoryDataPoint>
	{
		public CategoryData()
		{
			DateTime dateTime = DateTime.Now;
			int num;
			for (num = 0; num < 4999; num++)
			{
				// The step grows by num milliseconds each pass, so gaps run 0, 1, 2… ms, and point
				// 3 lies 6 ms after the start.
				dateTime = dateTime.AddMilliseconds(num);
				CategoryDataPoint categoryDataPoint = new CategoryDataPoint();
				categoryDataPoint.Name = num.ToString();
				categoryDataPoint.Close = 100.0;
				categoryDataPoint.Date = dateTime;
				this.Add(categoryDataPoint);
			}
			dateTime = dateTime.AddMilliseconds(1.0);
			CategoryDataPoint categoryDataPoint2 = new CategoryDataPoint();
			categoryDataPoint2.Name = "XXX";
			categoryDataPoint2.Close = 800.0;
			categoryDataPoint2.Date = dateTime;
			this.Add(categoryDataPoint2);
			// The gap separates the two runs in time.
			dateTime = dateTime.AddMinutes(1.0);
			for (num = 0; num < 4999; num++)
			{
				dateTime = dateTime.AddMilliseconds(num);
				CategoryDataPoint categoryDataPoint3 = new CategoryDataPoint();
				// Names restart at "0", so each name repeats across both runs.
				categoryDataPoint3.Name = num.ToString();
				categoryDataPoint3.Close = 100.0;
				categoryDataPoint3.Date = dateTime;
				this.Add(categoryDataPoint3);
			}
		}
	}
}
