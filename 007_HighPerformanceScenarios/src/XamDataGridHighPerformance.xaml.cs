using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;

namespace HighPerformanceScenarios
{
	/// <summary>
	/// User control that benchmarks a XamDataGrid with a real-time feed and a high-volume load.
	/// </summary>
	public partial class XamDataGridHighPerformance : UserControl
	{
		/// <summary>
		/// totalModifiedRowCount - total number of rows whose data changed over time.
		/// </summary>
		private int removedRowCount = 0, totalModifiedRowCount = 0;
		/// <summary>
		/// Bound to the grid on Loaded; every timer and the bulk load mutate this one instance, so
		/// the binding stays live.
		/// </summary>
		readonly ObservableCollection<FXOrder> ordersList = new ObservableCollection<FXOrder>();

		/// <summary>
		/// If you want to add or remove rows to\from a grid over time - use DispatcherTimers for this purpose.
		/// </summary>
		DispatcherTimer dAddRemoveTimer;
		/// <summary>
		/// If you want to update rows to\from a grid over time - use DispatcherTimers for this purpose.
		/// </summary>
		DispatcherTimer dUpdateTimer;
		/// <summary>
		/// If you want your output to be generated over time - use DispatcherTimers for this purpose.
		/// </summary>
		DispatcherTimer dStatsTimer;
		/// <summary>
		/// Start time of the current measurement.
		/// </summary>
		long ticks = 0;
		/// <summary>
		/// Random number generator.
		/// </summary>
		Random rnd = new Random();
		/// <summary>
		/// PerformanceMonitor for monitoring grid layout updating.
		/// </summary>
		PerformanceMonitor layoutMonitor = new PerformanceMonitor();
		/// <summary>
		/// PerformanceMonitor for monitoring grid binding updating.
		/// </summary>
		PerformanceMonitor bindingMonitor = new PerformanceMonitor();
		/// <summary>
		/// Are timers running or not?
		/// </summary>
		bool areTimersRunning = false;
		/// <summary>
		/// How much rows do we add?
		/// </summary>
		static int addedRowsCount;
		/// <summary>
		/// Standard constructor attaches the Loaded handler.
		/// </summary>
		public XamDataGridHighPerformance()
		{
			this.InitializeComponent();
			this.Loaded += new RoutedEventHandler(XamDataGridHighPerformance1_Loaded);

			
		}
		/// <summary>
		/// Binds the grid to the orders list.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void XamDataGridHighPerformance1_Loaded(object sender, RoutedEventArgs e)
		{
			xamDataGrid1.DataSource = ordersList;

		}
		/// <summary>
		/// If we press the start button we start all the timers to add, update and layout rows to\from the grid.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button1_Click(object sender, RoutedEventArgs e)
		{

			if (!areTimersRunning)
			{
				// Static count, reset on each start so the Added figure covers only the current
				// run.
				addedRowsCount = 0;
				totalModifiedRowCount = 0;
				ordersList.Clear();

				areTimersRunning = true;
				this.button1.Content = "Stop Real-Time Feed";
				// Start of the run; all elapsed times and per-second rates are measured from here.
				ticks = DateTime.Now.Ticks;
				dAddRemoveTimer = new DispatcherTimer();
				// Adds one row per 100 ms, about 10 rows per second while running.
				dAddRemoveTimer.Interval = TimeSpan.FromMilliseconds(100);
				dAddRemoveTimer.Tick += new EventHandler(dAddRemoveTimer_Tick);
				dAddRemoveTimer.Start();
				dUpdateTimer = new DispatcherTimer();
				// Every 500 ms each bound row is updated, so modified counts grow with the row
				// count.
				dUpdateTimer.Interval = TimeSpan.FromMilliseconds(500);
				dUpdateTimer.Tick += new EventHandler(dUpdateTimer_Tick);
				dUpdateTimer.Start();
				dStatsTimer = new DispatcherTimer();
				dStatsTimer.Interval = TimeSpan.FromSeconds(1);
				dStatsTimer.Tick += new EventHandler(dStatsTimer_Tick);
				dStatsTimer.Start();
			}
			else
			{
				// Stopping keeps the rows and counters; only the next start clears them.
				areTimersRunning = false;
				this.button1.Content = "Start Real-Time Feed";

				dAddRemoveTimer.Stop();
				dUpdateTimer.Stop();
				dStatsTimer.Stop();
			}
			
		}
		/// <summary>
		/// Set up of Stats Timer. It defines what to run each time interval has passed. 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dStatsTimer_Tick(object sender, EventArgs e)
		{
			UpdateStats();
		}
		/// <summary>
		/// Set up of Update Timer. It defines what to run each time interval has passed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dUpdateTimer_Tick(object sender, EventArgs e)
		{
			UpdateRows();
		}
		/// <summary>
		/// Set up of Add\Remove Timer. It defines what to run each time interval has passed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void dAddRemoveTimer_Tick(object sender, EventArgs e)
		{
			AddRemoveRows();
		}
		/// <summary>
		/// MAIN method of Stats Timer. Updates Stats info: added rows, removed rows and modified rows.
		/// </summary>
		private void UpdateStats()
		{

			// Rates divide by seconds since start, e.g. 50 rows after 5 s gives 10 rows/sec.
			this.outputTb.Text = "Added: " + addedRowsCount.ToString()
			+ " Removed: " + removedRowCount.ToString()
			+ " Modified: " + totalModifiedRowCount.ToString()
			+ " in " + Math.Round(TimeSpan.FromTicks(DateTime.Now.Ticks - ticks).TotalSeconds, 2) + " sec."
			+ " Rows bound to the grid: " + ordersList.Count.ToString()
			+ " Rows added/sec: " + Convert.ToString(Math.Round((ordersList.Count / TimeSpan.FromTicks(DateTime.Now.Ticks - ticks).TotalSeconds), 2))
			+ " Rows modified/sec: " + Convert.ToString(Math.Round((totalModifiedRowCount / TimeSpan.FromTicks(DateTime.Now.Ticks - ticks).TotalSeconds), 2)) + "";


		}

		/// <summary>
		/// MAIN method of Update Timer. Goes through FXOrders and updates their columns with either random or time-dependent values.
		/// </summary>
		private void UpdateRows()
		{

			int updatedRowCounter = 0;



			for (int i = 0; i < ordersList.Count; i++)
			{
				// Copied to a local because the update method takes its argument by ref.
				var setTheOrder = ordersList[i];

				FXOrder.UpdateFXOrder(ref setTheOrder);
				updatedRowCounter++;
				// Cumulative across ticks: 10 rows over 3 ticks adds 30.
				totalModifiedRowCount++;
			}


		}
		/// <summary>
		/// MAIN Method of add\remove timer. It adds rows to the grid.
		/// </summary>
		private void AddRemoveRows()
		{
			ordersList.Add(FXOrder.GetRandomFXOrder());
			addedRowsCount++;
		}

		private void highVolumeBtn_Click(object sender, RoutedEventArgs e)
		{
			// Clearing and adding happen while the grid is still bound, so each change notifies
			// the grid.
			ordersList.Clear();
			ticks = DateTime.Now.Ticks;
			for (int i = 0; i < 20000; i++)
			{
				ordersList.Add(FXOrder.GetRandomFXOrder());
			}
			// Generation time includes the grid's handling of each Add, since the source is still
			// bound.
			var timeToGenerate = Math.Round(TimeSpan.FromTicks(DateTime.Now.Ticks - ticks).TotalSeconds, 2);
			// Unbinding first makes the next assignment a full rebind, so the binding monitor
			// times a fresh bind of all 20000 rows.
			xamDataGrid1.DataSource = null;
			bindingMonitor.StartMonitor();
			xamDataGrid1.DataSource = ordersList;
			bindingMonitor.StopMonitor();
			this.outputTb.Text = "Generation: " + this.ordersList.Count.ToString()
			+ " records: " + timeToGenerate + " sec."
			+ " Binding:" + bindingMonitor.getInfoUserFriendly();
			// Layout is timed from here until the first LayoutUpdated after the rebind.
			layoutMonitor.StartMonitor();
			// Subscribed per click; the handler removes itself so only the first layout pass is
			// recorded.
			xamDataGrid1.LayoutUpdated += new EventHandler(xamDataGrid1_LayoutUpdated);
		}

		void xamDataGrid1_LayoutUpdated(object sender, EventArgs e)
		{
			layoutMonitor.StopMonitor();
			this.outputTb.Text += " Layout:" + layoutMonitor.getInfoUserFriendly();
			// A new delegate of the same method still unsubscribes, since delegates compare by
			// target and method.
			xamDataGrid1.LayoutUpdated -= new EventHandler(xamDataGrid1_LayoutUpdated);
		}
	}
}
