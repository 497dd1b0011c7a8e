/*
 * Builds rows of random order data for a grid that is updated on every tick, and decides on each
 * assignment whether the change is announced. Initialize fills the five order fields through their
 * setters. Each of the 78 price fields gets its random value from a field initializer, so
 * construction itself never goes through Set. Every setter funnels into Set, which stores the
 * value and raises PropertyChanged only when the shared static flag is on. RaisePropertyChanged
 * can also be called from outside to announce changes in bulk. The flag and the Random are static,
 * so one switch and one random sequence serve every order.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace XamDataGridTickingPerformance
{
    /// <summary>
    /// One order row of the ticking grid: size, fill state, buy/sell type and 78 price columns
    /// (ColumnA to ColumnBZ). The setters raise PropertyChanged only while the "Property events" mode
    /// has set IsPropertyChangedActivated; the throttle mode calls RaisePropertyChanged(string.Empty)
    /// once per order instead, and the collection mode tells the grid through the buffer's Reset.
    /// </summary>
    public class Order : INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so it applies to every order; read on each assignment.
        /// </summary>
        public static bool IsPropertyChangedActivated = false;

        /// <summary>
        /// One Random for every order, so orders made in a tight loop don't share a seed.
        /// </summary>
        static Random rand = new Random();

        /// <summary>
        /// Indexed by RandomType, whose random index is bounded by this array's length, so adding a
        /// third type needs no other change.
        /// </summary>
        static readonly string[] types = { "Buy", "Sell" };

        /// <summary>
        /// A new order: Size 100 to 1000 in hundreds, nothing filled, 1 to 100 left to fill (one is
        /// filled per tick), and every price column between 0.00 and 100.00.
        /// </summary>
        public static Order Initialize()
        {
            // Field initializers have already run at this point, so all 78 columns hold prices
            // before any setter below is called.
            Order order = new Order();
            // Next(1, 11) returns 1 to 10, so Size is a whole hundred: a draw of 7 gives 700.
            order.Size = rand.Next(1, 11) * 100;
            // Already 0 by default; assigning it still passes through Set like the other fields.
            order.Filled = 0;
            // Drawn independently of Size, so a Size of 100 can come with a Remain of 100 or of 1.
            order.Remain = rand.Next(1, 101);
            // These setters raise events if the flag is on, but a fresh order has no subscribers
            // yet, so the null check in RaisePropertyChanged turns each call into a no-op.
            order.Status = "New";
            order.Type = RandomType();
            // Returned with Filled at 0 and Status "New"; the prices keep whatever the
            // initializers drew.
            return order;
        }

        public static string RandomType()
        {
            // Next(2) returns 0 or 1, so Buy and Sell are equally likely.
            return types[rand.Next(types.Length)];
        }

        /// <summary>
        /// Static because field initializers cannot call instance members.
        /// </summary>
        static decimal RandomPrice()
        {
            // NextDouble lies in [0, 1), so the product lies in [0, 100). Math.Round to two
            // decimals uses banker's rounding by default: 12.3456 becomes 12.35, 12.345 becomes
            // 12.34, and values just under 100 can round up to 100.00.
            return Math.Round((decimal)rand.NextDouble() * 100, 2);
        }

        /// <summary>
        /// The five order fields start at 0 or null and get values only through Initialize or later
        /// assignments.
        /// </summary>
        int size;
        /// <summary>
        /// Each setter hands its backing field by reference to Set, which gets the property name
        /// from the calling setter.
        /// </summary>
        public int Size { get { return size; } set { Set(ref size, value); } }
        int filled;
        public int Filled { get { return filled; } set { Set(ref filled, value); } }
        int remain;
        /// <summary>
        /// Filled and Remain are separate fields; nothing here keeps Filled plus Remain equal to
        /// Size or to any other total.
        /// </summary>
        public int Remain { get { return remain; } set { Set(ref remain, value); } }
        string status;
        public string Status { get { return status; } set { Set(ref status, value); } }
        string type;
        public string Type { get { return type; } set { Set(ref type, value); } }

        /// <summary>
        /// Each price field calls RandomPrice once per order, in declaration order, before the
        /// constructor body runs. Direct field writes raise no PropertyChanged even when the flag
        /// is on.
        /// </summary>
        decimal columnA = RandomPrice();
        public decimal ColumnA { get { return columnA; } set { Set(ref columnA, value); } }
        decimal columnB = RandomPrice();
        public decimal ColumnB { get { return columnB; } set { Set(ref columnB, value); } }
        decimal columnC = RandomPrice();
        public decimal ColumnC { get { return columnC; } set { Set(ref columnC, value); } }
        decimal columnD = RandomPrice();
        public decimal ColumnD { get { return columnD; } set { Set(ref columnD, value); } }
        decimal columnE = RandomPrice();
        public decimal ColumnE { get { return columnE; } set { Set(ref columnE, value); } }
        decimal columnF = RandomPrice();
        public decimal ColumnF { get { return columnF; } set { Set(ref columnF, value); } }
        decimal columnG = RandomPrice();
        public decimal ColumnG { get { return columnG; } set { Set(ref columnG, value); } }
        decimal columnH = RandomPrice();
        public decimal ColumnH { get { return columnH; } set { Set(ref columnH, value); } }
        decimal columnI = RandomPrice();
        public decimal ColumnI { get { return columnI; } set { Set(ref columnI, value); } }
        decimal columnJ = RandomPrice();
        public decimal ColumnJ { get { return columnJ; } set { Set(ref columnJ, value); } }
        decimal columnK = RandomPrice();
        public decimal ColumnK { get { return columnK; } set { Set(ref columnK, value); } }
        decimal columnL = RandomPrice();
        public decimal ColumnL { get { return columnL; } set { Set(ref columnL, value); } }
        decimal columnM = RandomPrice();
        public decimal ColumnM { get { return columnM; } set { Set(ref columnM, value); } }
        decimal columnN = RandomPrice();
        public decimal ColumnN { get { return columnN; } set { Set(ref columnN, value); } }
        decimal columnO = RandomPrice();
        public decimal ColumnO { get { return columnO; } set { Set(ref columnO, value); } }
        decimal columnP = RandomPrice();
        public decimal ColumnP { get { return columnP; } set { Set(ref columnP, value); } }
        decimal columnQ = RandomPrice();
        public decimal ColumnQ { get { return columnQ; } set { Set(ref columnQ, value); } }
        decimal columnR = RandomPrice();
        public decimal ColumnR { get { return columnR; } set { Set(ref columnR, value); } }
        decimal columnS = RandomPrice();
        public decimal ColumnS { get { return columnS; } set { Set(ref columnS, value); } }
        decimal columnT = RandomPrice();
        public decimal ColumnT { get { return columnT; } set { Set(ref columnT, value); } }
        decimal columnU = RandomPrice();
        public decimal ColumnU { get { return columnU; } set { Set(ref columnU, value); } }
        decimal columnV = RandomPrice();
        public decimal ColumnV { get { return columnV; } set { Set(ref columnV, value); } }
        decimal columnW = RandomPrice();
        public decimal ColumnW { get { return columnW; } set { Set(ref columnW, value); } }
        decimal columnX = RandomPrice();
        public decimal ColumnX { get { return columnX; } set { Set(ref columnX, value); } }
        decimal columnY = RandomPrice();
        public decimal ColumnY { get { return columnY; } set { Set(ref columnY, value); } }
        decimal columnZ = RandomPrice();
        public decimal ColumnZ { get { return columnZ; } set { Set(ref columnZ, value); } }
        /// <summary>
        /// After Z the columns continue with AA to AZ and then BA to BZ: 26 + 26 + 26 = 78 columns.
        /// </summary>
        decimal columnAA = RandomPrice();
        public decimal ColumnAA { get { return columnAA; } set { Set(ref columnAA, value); } }
        decimal columnAB = RandomPrice();
        public decimal ColumnAB { get { return columnAB; } set { Set(ref columnAB, value); } }
        decimal columnAC = RandomPrice();
        public decimal ColumnAC { get { return columnAC; } set { Set(ref columnAC, value); } }
        decimal columnAD = RandomPrice();
        public decimal ColumnAD { get { return columnAD; } set { Set(ref columnAD, value); } }
        decimal columnAE = RandomPrice();
        public decimal ColumnAE { get { return columnAE; } set { Set(ref columnAE, value); } }
        decimal columnAF = RandomPrice();
        public decimal ColumnAF { get { return columnAF; } set { Set(ref columnAF, value); } }
        decimal columnAG = RandomPrice();
        public decimal ColumnAG { get { return columnAG; } set { Set(ref columnAG, value); } }
        decimal columnAH = RandomPrice();
        public decimal ColumnAH { get { return columnAH; } set { Set(ref columnAH, value); } }
        decimal columnAI = RandomPrice();
        public decimal ColumnAI { get { return columnAI; } set { Set(ref columnAI, value); } }
        decimal columnAJ = RandomPrice();
        public decimal ColumnAJ { get { return columnAJ; } set { Set(ref columnAJ, value); } }
        decimal columnAK = RandomPrice();
        public decimal ColumnAK { get { return columnAK; } set { Set(ref columnAK, value); } }
        decimal columnAL = RandomPrice();
        public decimal ColumnAL { get { return columnAL; } set { Set(ref columnAL, value); } }
        decimal columnAM = RandomPrice();
        public decimal ColumnAM { get { return columnAM; } set { Set(ref columnAM, value); } }
        decimal columnAN = RandomPrice();
        public decimal ColumnAN { get { return columnAN; } set { Set(ref columnAN, value); } }
        decimal columnAO = RandomPrice();
        public decimal ColumnAO { get { return columnAO; } set { Set(ref columnAO, value); } }
        decimal columnAP = RandomPrice();
        public decimal ColumnAP { get { return columnAP; } set { Set(ref columnAP, value); } }
        decimal columnAQ = RandomPrice();
        public decimal ColumnAQ { get { return columnAQ; } set { Set(ref columnAQ, value); } }
        decimal columnAR = RandomPrice();
        public decimal ColumnAR { get { return columnAR; } set { Set(ref columnAR, value); } }
        decimal columnAS = RandomPrice();
        public decimal ColumnAS { get { return columnAS; } set { Set(ref columnAS, value); } }
        decimal columnAT = RandomPrice();
        public decimal ColumnAT { get { return columnAT; } set { Set(ref columnAT, value); } }
        decimal columnAU = RandomPrice();
        public decimal ColumnAU { get { return columnAU; } set { Set(ref columnAU, value); } }
        decimal columnAV = RandomPrice();
        public decimal ColumnAV { get { return columnAV; } set { Set(ref columnAV, value); } }
        decimal columnAW = RandomPrice();
        public decimal ColumnAW { get { return columnAW; } set { Set(ref columnAW, value); } }
        decimal columnAX = RandomPrice();
        public decimal ColumnAX { get { return columnAX; } set { Set(ref columnAX, value); } }
        decimal columnAY = RandomPrice();
        public decimal ColumnAY { get { return columnAY; } set { Set(ref columnAY, value); } }
        decimal columnAZ = RandomPrice();
        public decimal ColumnAZ { get { return columnAZ; } set { Set(ref columnAZ, value); } }
        decimal columnBA = RandomPrice();
        public decimal ColumnBA { get { return columnBA; } set { Set(ref columnBA, value); } }
        decimal columnBB = RandomPrice();
        public decimal ColumnBB { get { return columnBB; } set { Set(ref columnBB, value); } }
        decimal columnBC = RandomPrice();
        public decimal ColumnBC { get { return columnBC; } set { Set(ref columnBC, value); } }
        decimal columnBD = RandomPrice();
        public decimal ColumnBD { get { return columnBD; } set { Set(ref columnBD, value); } }
        decimal columnBE = RandomPrice();
        public decimal ColumnBE { get { return columnBE; } set { Set(ref columnBE, value); } }
        decimal columnBF = RandomPrice();
        public decimal ColumnBF { get { return columnBF; } set { Set(ref columnBF, value); } }
        decimal columnBG = RandomPrice();
        public decimal ColumnBG { get { return columnBG; } set { Set(ref columnBG, value); } }
        decimal columnBH = RandomPrice();
        public decimal ColumnBH { get { return columnBH; } set { Set(ref columnBH, value); } }
        decimal columnBI = RandomPrice();
        public decimal ColumnBI { get { return columnBI; } set { Set(ref columnBI, value); } }
        decimal columnBJ = RandomPrice();
        public decimal ColumnBJ { get { return columnBJ; } set { Set(ref columnBJ, value); } }
        decimal columnBK = RandomPrice();
        public decimal ColumnBK { get { return columnBK; } set { Set(ref columnBK, value); } }
        decimal columnBL = RandomPrice();
        public decimal ColumnBL { get { return columnBL; } set { Set(ref columnBL, value); } }
        decimal columnBM = RandomPrice();
        public decimal ColumnBM { get { return columnBM; } set { Set(ref columnBM, value); } }
        decimal columnBN = RandomPrice();
        public decimal ColumnBN { get { return columnBN; } set { Set(ref columnBN, value); } }
        decimal columnBO = RandomPrice();
        public decimal ColumnBO { get { return columnBO; } set { Set(ref columnBO, value); } }
        decimal columnBP = RandomPrice();
        public decimal ColumnBP { get { return columnBP; } set { Set(ref columnBP, value); } }
        decimal columnBQ = RandomPrice();
        public decimal ColumnBQ { get { return columnBQ; } set { Set(ref columnBQ, value); } }
        decimal columnBR = RandomPrice();
        public decimal ColumnBR { get { return columnBR; } set { Set(ref columnBR, value); } }
        decimal columnBS = RandomPrice();
        public decimal ColumnBS { get { return columnBS; } set { Set(ref columnBS, value); } }
        decimal columnBT = RandomPrice();
        public decimal ColumnBT { get { return columnBT; } set { Set(ref columnBT, value); } }
        decimal columnBU = RandomPrice();
        public decimal ColumnBU { get { return columnBU; } set { Set(ref columnBU, value); } }
        decimal columnBV = RandomPrice();
        public decimal ColumnBV { get { return columnBV; } set { Set(ref columnBV, value); } }
        decimal columnBW = RandomPrice();
        public decimal ColumnBW { get { return columnBW; } set { Set(ref columnBW, value); } }
        decimal columnBX = RandomPrice();
        public decimal ColumnBX { get { return columnBX; } set { Set(ref columnBX, value); } }
        decimal columnBY = RandomPrice();
        public decimal ColumnBY { get { return columnBY; } set { Set(ref columnBY, value); } }
        /// <summary>
        /// Last price column. A new column needs both a field and a property that calls Set, since
        /// the reported name is the setter's own property name.
        /// </summary>
        decimal columnBZ = RandomPrice();
        public decimal ColumnBZ { get { return columnBZ; } set { Set(ref columnBZ, value); } }

        /// <summary>
        /// CallerMemberName supplies the name of the calling property, so ColumnQ's setter reports
        /// "ColumnQ"; passing a name explicitly overrides it.
        /// </summary>
        void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Stored with no equality check, so with the flag on even assigning the same value
            // raises an event. The field is written first so that handlers read the new value.
            field = value;
            // Read on every call, so flipping the static flag takes effect on the next assignment
            // to any order, without touching existing instances.
            if (IsPropertyChangedActivated)
                RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// Stays null until someone subscribes; Set and RaisePropertyChanged both rely on that null
        /// to skip the work.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises unconditionally; an empty name tells listeners that every property changed.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            // With no subscriber nothing is allocated. Otherwise each call makes a new
            // PropertyChangedEventArgs, which means one per assignment while the flag is on.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
