/*
 * Models a record of generated order data in which every public property raises PropertyChanged
 * when assigned, so a bound view can follow each change. GetRandomFXOrder builds a new instance
 * and fills part of its properties from a shared static Random. UpdateFXOrder overwrites the
 * rates, amounts, currency strings and all forty LastUpdated values of an existing instance in
 * place. Both static methods draw from the same Random, so what one returns depends on how many
 * draws came before it. A freshly built instance has no handlers yet, so notifications only reach
 * listeners that subscribe before UpdateFXOrder runs on it.
 */
using System;
using System.ComponentModel;

namespace HighPerformanceScenarios
{
    /// <summary>
    /// Implements INotifyPropertyChanged by hand: each property setter stores its value in a
    /// private field and then calls OnPropertyChanged with its own name.
    /// </summary>
    class FXOrder : INotifyPropertyChanged
    {
        #region Members
        /// <summary>
        /// Each field backs exactly one public property below, and the property is the only writer
        /// shown. Assigning a field directly would skip the change notification, so a bound view
        /// would not refresh.
        /// </summary>
        private string orderId;
        private string ccy;
        private int amount;
        /// <summary>
        /// Amount1 through Amount5 follow the same rule as amount: they are whole numbers, chosen
        /// on creation as multiples of 5 and overwritten on update with any non-negative int.
        /// </summary>
        private int amount1;
        private int amount2;
        private int amount3;
        private int amount4;
        private int amount5;
        private string clientId;
        private double rate;
        private double rate1;
        private double rate2;
        private double rate3;
        private double rate4;
        private double rate5;
        /// <summary>
        /// There are forty timestamp fields, lastUpdated plus lastUpdated1 to lastUpdated39.
        /// Creation fills only lastUpdated through lastUpdated19, so fields 20 to 39 hold
        /// default(DateTime), DateTime.MinValue, until UpdateFXOrder runs.
        /// </summary>
        private DateTime lastUpdated;
        private DateTime lastUpdated1;
        private DateTime lastUpdated2;
        private DateTime lastUpdated3;
        private DateTime lastUpdated4;
        private string orderId1;
        private string ccy1;
        private string clientId1;
        private DateTime lastUpdated5;
        private DateTime lastUpdated6;
        private DateTime lastUpdated7;
        private DateTime lastUpdated8;
        private DateTime lastUpdated9;
        private DateTime lastUpdated10;
        private DateTime lastUpdated11;
        private DateTime lastUpdated12;
        private DateTime lastUpdated13;
        private DateTime lastUpdated14;
        private DateTime lastUpdated15;
        private DateTime lastUpdated16;
        private DateTime lastUpdated17;
        private DateTime lastUpdated18;
        private DateTime lastUpdated19;
        private DateTime lastUpdated20;
        private DateTime lastUpdated21;
        private DateTime lastUpdated22;
        private DateTime lastUpdated23;
        private DateTime lastUpdated24;
        private DateTime lastUpdated25;
        private DateTime lastUpdated26;
        private DateTime lastUpdated27;
        private DateTime lastUpdated28;
        private DateTime lastUpdated29;
        private DateTime lastUpdated30;
        private DateTime lastUpdated31;
        private DateTime lastUpdated32;
        private DateTime lastUpdated33;
        private DateTime lastUpdated34;
        private DateTime lastUpdated35;
        private DateTime lastUpdated36;
        private DateTime lastUpdated37;
        private DateTime lastUpdated38;
        private DateTime lastUpdated39;
        private string lastUpdatedBy;
        #endregion

        /// <summary>
        /// Every setter raises PropertyChanged on every assignment, even when the new value equals
        /// the old one, since nothing compares them. The name string passed must match the property
        /// name exactly, or listeners that filter by name will miss the change.
        /// </summary>
        public string OrderId1 { get { return orderId1; } set { orderId1 = value; OnPropertyChanged("OrderId1"); } }
        public string Ccy1 { get { return ccy1; } set { ccy1 = value; OnPropertyChanged("Ccy1"); } }
        public string ClientId1 { get { return clientId1; } set { clientId1 = value; OnPropertyChanged("ClientId1"); } }
        public DateTime LastUpdated1 { get { return lastUpdated1; } set { lastUpdated1 = value; OnPropertyChanged("LastUpdated1"); } }
        public DateTime LastUpdated2 { get { return lastUpdated2; } set { lastUpdated2 = value; OnPropertyChanged("LastUpdated2"); } }
        public DateTime LastUpdated3 { get { return lastUpdated3; } set { lastUpdated3 = value; OnPropertyChanged("LastUpdated3"); } }
        public DateTime LastUpdated4 { get { return lastUpdated4; } set { lastUpdated4 = value; OnPropertyChanged("LastUpdated4"); } }
        public DateTime LastUpdated5 { get { return lastUpdated5; } set { lastUpdated5 = value; OnPropertyChanged("LastUpdated5"); } }
        public DateTime LastUpdated6 { get { return lastUpdated6; } set { lastUpdated6 = value; OnPropertyChanged("LastUpdated6"); } }
        public DateTime LastUpdated7 { get { return lastUpdated7; } set { lastUpdated7 = value; OnPropertyChanged("LastUpdated7"); } }
        public DateTime LastUpdated8 { get { return lastUpdated8; } set { lastUpdated8 = value; OnPropertyChanged("LastUpdated8"); } }
        public DateTime LastUpdated9 { get { return lastUpdated9; } set { lastUpdated9 = value; OnPropertyChanged("LastUpdated9"); } }
        public DateTime LastUpdated10 { get { return lastUpdated10; } set { lastUpdated10 = value; OnPropertyChanged("LastUpdated10"); } }
        public DateTime LastUpdated11 { get { return lastUpdated11; } set { lastUpdated11 = value; OnPropertyChanged("LastUpdated11"); } }
        public DateTime LastUpdated12 { get { return lastUpdated12; } set { lastUpdated12 = value; OnPropertyChanged("LastUpdated12"); } }
        public DateTime LastUpdated13 { get { return lastUpdated13; } set { lastUpdated13 = value; OnPropertyChanged("LastUpdated13"); } }
        public DateTime LastUpdated14 { get { return lastUpdated14; } set { lastUpdated14 = value; OnPropertyChanged("LastUpdated14"); } }
        public DateTime LastUpdated15 { get { return lastUpdated15; } set { lastUpdated15 = value; OnPropertyChanged("LastUpdated15"); } }
        public DateTime LastUpdated16 { get { return lastUpdated16; } set { lastUpdated16 = value; OnPropertyChanged("LastUpdated16"); } }
        public DateTime LastUpdated17 { get { return lastUpdated17; } set { lastUpdated17 = value; OnPropertyChanged("LastUpdated17"); } }
        public DateTime LastUpdated18 { get { return lastUpdated18; } set { lastUpdated18 = value; OnPropertyChanged("LastUpdated18"); } }
        public DateTime LastUpdated19 { get { return lastUpdated19; } set { lastUpdated19 = value; OnPropertyChanged("LastUpdated19"); } }
        public DateTime LastUpdated20 { get { return lastUpdated20; } set { lastUpdated20 = value; OnPropertyChanged("LastUpdated20"); } }
        public DateTime LastUpdated21 { get { return lastUpdated21; } set { lastUpdated21 = value; OnPropertyChanged("LastUpdated21"); } }
        public DateTime LastUpdated22 { get { return lastUpdated22; } set { lastUpdated22 = value; OnPropertyChanged("LastUpdated22"); } }
        public DateTime LastUpdated23 { get { return lastUpdated23; } set { lastUpdated23 = value; OnPropertyChanged("LastUpdated23"); } }
        public DateTime LastUpdated24 { get { return lastUpdated24; } set { lastUpdated24 = value; OnPropertyChanged("LastUpdated24"); } }
        public DateTime LastUpdated25 { get { return lastUpdated25; } set { lastUpdated25 = value; OnPropertyChanged("LastUpdated25"); } }
        public DateTime LastUpdated26 { get { return lastUpdated26; } set { lastUpdated26 = value; OnPropertyChanged("LastUpdated26"); } }
        public DateTime LastUpdated27 { get { return lastUpdated27; } set { lastUpdated27 = value; OnPropertyChanged("LastUpdated27"); } }
        public DateTime LastUpdated28 { get { return lastUpdated28; } set { lastUpdated28 = value; OnPropertyChanged("LastUpdated28"); } }
        public DateTime LastUpdated29 { get { return lastUpdated29; } set { lastUpdated29 = value; OnPropertyChanged("LastUpdated29"); } }
        public DateTime LastUpdated30 { get { return lastUpdated30; } set { lastUpdated30 = value; OnPropertyChanged("LastUpdated30"); } }
        public DateTime LastUpdated31 { get { return lastUpdated31; } set { lastUpdated31 = value; OnPropertyChanged("LastUpdated31"); } }
        public DateTime LastUpdated32 { get { return lastUpdated32; } set { lastUpdated32 = value; OnPropertyChanged("LastUpdated32"); } }
        public DateTime LastUpdated33 { get { return lastUpdated33; } set { lastUpdated33 = value; OnPropertyChanged("LastUpdated33"); } }
        public DateTime LastUpdated34 { get { return lastUpdated34; } set { lastUpdated34 = value; OnPropertyChanged("LastUpdated34"); } }
        public DateTime LastUpdated35 { get { return lastUpdated35; } set { lastUpdated35 = value; OnPropertyChanged("LastUpdated35"); } }
        public DateTime LastUpdated36 { get { return lastUpdated36; } set { lastUpdated36 = value; OnPropertyChanged("LastUpdated36"); } }
        public DateTime LastUpdated37 { get { return lastUpdated37; } set { lastUpdated37 = value; OnPropertyChanged("LastUpdated37"); } }
        public DateTime LastUpdated38 { get { return lastUpdated38; } set { lastUpdated38 = value; OnPropertyChanged("LastUpdated38"); } }
        /// <summary>
        /// LastUpdated20 to LastUpdated39 are set only by UpdateFXOrder, which gives each a date 0
        /// to 99 days in the past.
        /// </summary>
        public DateTime LastUpdated39 { get { return lastUpdated39; } set { lastUpdated39 = value; OnPropertyChanged("LastUpdated39"); } }
        public string OrderId { get { return orderId; } set { orderId = value; OnPropertyChanged("OrderId"); } }
        public string Ccy { get { return ccy; } set { ccy = value; OnPropertyChanged("Ccy"); } }
        /// <summary>
        /// Amount holds a multiple of 5 from 5 to 195 after creation, but UpdateFXOrder replaces it
        /// with a value from 0 up to int.MaxValue minus 1, so code reading it must not assume the
        /// smaller range.
        /// </summary>
        public int Amount { get { return amount; } set { amount = value; OnPropertyChanged("Amount"); } }
        public int Amount1 { get { return amount1; } set { amount1 = value; OnPropertyChanged("Amount1"); } }
        public int Amount2 { get { return amount2; } set { amount2 = value; OnPropertyChanged("Amount2"); } }
        public int Amount3 { get { return amount3; } set { amount3 = value; OnPropertyChanged("Amount3"); } }
        public int Amount4 { get { return amount4; } set { amount4 = value; OnPropertyChanged("Amount4"); } }
        public int Amount5 { get { return amount5; } set { amount5 = value; OnPropertyChanged("Amount5"); } }


        public string ClientId { get { return clientId; } set { clientId = value; OnPropertyChanged("ClientId"); } }
        /// <summary>
        /// Rate is rounded to four decimals and lies in [0, 1] on creation. After UpdateFXOrder it
        /// is unrounded and can be as large as about 2.1 billion.
        /// </summary>
        public double Rate { get { return rate; } set { rate = value; OnPropertyChanged("Rate"); } }
        public double Rate1 { get { return rate1; } set { rate1 = value; OnPropertyChanged("Rate1"); } }
        public double Rate2 { get { return rate2; } set { rate2 = value; OnPropertyChanged("Rate2"); } }
        public double Rate3 { get { return rate3; } set { rate3 = value; OnPropertyChanged("Rate3"); } }
        public double Rate4 { get { return rate4; } set { rate4 = value; OnPropertyChanged("Rate4"); } }
        public double Rate5 { get { return rate5; } set { rate5 = value; OnPropertyChanged("Rate5"); } }

        public DateTime LastUpdated { get { return lastUpdated; } set { lastUpdated = value; OnPropertyChanged("LastUpdated"); } }

        public string LastUpdatedBy { get { return lastUpdatedBy; } set { lastUpdatedBy = value; OnPropertyChanged("LastUpdatedBy"); } }

        /// <summary>
        /// Stays null until a handler is attached, so every setter's notification is dropped while
        /// no one listens.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Checks for subscribers before invoking, because invoking a null delegate would throw
        /// NullReferenceException. With one or more handlers, each receives this instance as sender
        /// and a new PropertyChangedEventArgs holding the given name.
        /// </summary>
        protected void OnPropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        /// <summary>
        /// Shared by both static methods and every caller, so each draw moves one common sequence
        /// forward. Seeding it with a fixed number would make runs repeat.
        /// </summary>
        static Random rnd = new Random();
        /// <summary>
        /// Builds a new order through the public setters, not the fields, but no handler can be
        /// attached yet, so all 39 assignments raise nothing. LastUpdatedBy is a fixed string and
        /// LastUpdated20 to LastUpdated39 are left unset.
        /// </summary>
        public static FXOrder GetRandomFXOrder()
        {
            FXOrder order = new FXOrder();
            // Next(1000, 5000) excludes its upper bound, so ids run from "ordr_1000" to
            // "ordr_4999". Duplicates across orders are possible, since nothing checks earlier
            // ids.
            order.OrderId = "ordr_" + rnd.Next(1000, 5000);
            order.OrderId1 = "ordr1_" + rnd.Next(1000, 5000);

            // Next(5) yields 0 to 4, which is cast to the Ccy type and stored as its ToString
            // text. For an enum value with no named member, ToString gives the digits instead of a
            // name.
            order.Ccy = ((Ccy)rnd.Next(5)).ToString();
            order.Ccy1 = ((Ccy)rnd.Next(5)).ToString();

            // Next(1, 40) yields 1 to 39, and times 5 gives 5 to 195 in steps of 5. For example, a
            // draw of 7 stores 35.
            order.Amount = rnd.Next(1, 40) * 5;
            order.Amount1 = rnd.Next(1, 40) * 5;
            order.Amount2 = rnd.Next(1, 40) * 5;
            order.Amount3 = rnd.Next(1, 40) * 5;
            order.Amount4 = rnd.Next(1, 40) * 5;
            order.Amount5 = rnd.Next(1, 40) * 5;

            // NextDouble gives [0, 1), which is rounded to four places: 0.123456 becomes 0.1235. A
            // draw of 0.99996 or higher rounds up to exactly 1.
            order.Rate = Math.Round(rnd.NextDouble(), 4);
            order.Rate1 = Math.Round(rnd.NextDouble(), 4);
            order.Rate2 = Math.Round(rnd.NextDouble(), 4);
            order.Rate3 = Math.Round(rnd.NextDouble(), 4);
            order.Rate4 = Math.Round(rnd.NextDouble(), 4);
            order.Rate5 = Math.Round(rnd.NextDouble(), 4);

            // Appends a digit 0 to 4, giving "A fund0" to "A fund4". ClientId1 appends to "A
            // fund1", so a draw of 2 yields "A fund12".
            order.ClientId = "A fund" + rnd.Next(5).ToString();
            order.ClientId1 = "A fund1" + rnd.Next(5).ToString();

            // Each line reads DateTime.Now again, so the stamps differ by a little elapsed time as
            // well as by the whole-minute offset of 0 to 9 minutes back.
            order.LastUpdated = DateTime.Now.AddMinutes(-1 * rnd.Next(10));
            order.LastUpdated1 = DateTime.Now.AddMinutes(-1 * rnd.Next(10));
            order.LastUpdated2 = DateTime.Now.AddMinutes(-1 * rnd.Next(10));
            order.LastUpdated3 = DateTime.Now.AddMinutes(-1 * rnd.Next(10));
            order.LastUpdated4 = DateTime.Now.AddMinutes(-1 * rnd.Next(10));
            order.LastUpdated5 = DateTime.Now.AddMinutes(-1 * rnd.Next(10));
            order.LastUpdated6 = DateTime.Now.AddMinutes(-1 * rnd.Next(10));
            order.LastUpdated7 = DateTime.Now.AddMinutes(-1 * rnd.Next(10));
            order.LastUpdated8 = DateTime.Now.AddMinutes(-1 * rnd.Next(10));
            order.LastUpdated9 = DateTime.Now.AddMinutes(-1 * rnd.Next(10));
            order.LastUpdated10 = DateTime.Now.AddMinutes(-1 * rnd.Next(10));
            order.LastUpdated11 = DateTime.Now.AddMinutes(-1 * rnd.Next(10));
            order.LastUpdated12 = DateTime.Now.AddMinutes(-1 * rnd.Next(10));
            order.LastUpdated13 = DateTime.Now.AddMinutes(-1 * rnd.Next(10));
            order.LastUpdated14 = DateTime.Now.AddMinutes(-1 * rnd.Next(10));
            order.LastUpdated15 = DateTime.Now.AddMinutes(-1 * rnd.Next(10));
            order.LastUpdated16 = DateTime.Now.AddMinutes(-1 * rnd.Next(10));
            order.LastUpdated17 = DateTime.Now.AddMinutes(-1 * rnd.Next(10));
            order.LastUpdated18 = DateTime.Now.AddMinutes(-1 * rnd.Next(10));
            order.LastUpdated19 = DateTime.Now.AddMinutes(-1 * rnd.Next(10));

            order.LastUpdatedBy = "UserName";

            return order;
        }

        /// <summary>
        /// Changes the passed object in place through its setters, so every bound listener gets one
        /// notification per assignment: 6 rates, 6 amounts, 2 currencies and 40 timestamps, 54
        /// events per call. Ids, client ids and LastUpdatedBy keep their values. The method never
        /// assigns the parameter itself, so the caller's reference still points to the same object
        /// afterwards. A null argument throws on the first setter call.
        /// </summary>
        public static void UpdateFXOrder(ref FXOrder fxOrder)
        {
            // Multiplies a fraction in [0, 1) by an int in [0, int.MaxValue), so a rate can land
            // anywhere from 0 to about 2.1 billion. It is not rounded as it is on creation, and a
            // zero from either draw gives 0.
            fxOrder.Rate = rnd.NextDouble() * rnd.Next();
            fxOrder.Rate1 = rnd.NextDouble() * rnd.Next();
            fxOrder.Rate2 = rnd.NextDouble() * rnd.Next();
            fxOrder.Rate3 = rnd.NextDouble() * rnd.Next();
            fxOrder.Rate4 = rnd.NextDouble() * rnd.Next();
            fxOrder.Rate5 = rnd.NextDouble() * rnd.Next();

            // Next() with no argument returns 0 to int.MaxValue minus 1. The result can therefore
            // be 0, and it is no longer a multiple of 5.
            fxOrder.Amount = rnd.Next();
            fxOrder.Amount1 = rnd.Next();
            fxOrder.Amount2 = rnd.Next();
            fxOrder.Amount3 = rnd.Next();
            fxOrder.Amount4 = rnd.Next();
            fxOrder.Amount5 = rnd.Next();

            // Uses the same 0 to 4 cast as creation, so the currency text can come out unchanged
            // while still raising a notification.
            fxOrder.Ccy = ((Ccy)rnd.Next(5)).ToString();
            fxOrder.Ccy1 = ((Ccy)rnd.Next(5)).ToString();

            // Subtracts 0 to 99 whole days from the current time, a far wider spread than the 0 to
            // 9 minutes used on creation. A draw of 30 gives a time exactly 30 days before this
            // line ran.
            fxOrder.LastUpdated = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated1 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated2 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated3 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated4 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated5 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated6 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated7 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated8 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated9 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated10 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated11 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated12 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated13 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated14 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated15 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated16 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated17 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated18 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated19 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated20 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated21 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated22 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated23 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated24 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated25 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated26 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated27 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated28 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated29 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated30 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated31 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated32 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated33 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated34 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated35 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated36 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated37 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            fxOrder.LastUpdated38 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
            // After this line all forty timestamps hold real dates, including LastUpdated20 to
            // LastUpdated39, which held DateTime.MinValue since creation.
            fxOrder.LastUpdated39 = DateTime.Now.Subtract(TimeSpan.FromDays(rnd.Next(100)));
        }

    }
}
