/*
 * Gives each test a new database server built from schema.sql and points the library's static
 * connection string at it, then stops that server in Dispose so no rows outlive the test. The
 * static helpers arrange data in two ways: reference tables get plain SQL inserts, and model rows
 * go through the library's own Add methods. The library-created ids they return can then be passed
 * straight into the code under test.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using DBUtility;
using SqlServerStandIn;
using Xunit;

// DbHelperSQL.connectionString is one static setting, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DBUtility.Tests
{
    /// <summary>Each test gets a fresh, empty database: the SQL Server stand-in on a free loopback port.</summary>
    public abstract class DbTest : IDisposable
    {
        readonly StandInServer server;

        protected DbTest()
        {
            // The schema text is read from the test output folder, so schema.sql must be copied
            // there at build time.
            server = new StandInServer(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")));
            // Starting on 0 and then reading server.Port is how the chosen port reaches the
            // connection string below.
            server.Start(0);
            // Pooling is off so that every open makes a new connection to this test's server, and
            // none from an earlier one is reused.
            DbHelperSQL.connectionString = "Data Source=127.0.0.1," + server.Port + ";User ID=sa;Password=x;Encrypt=false;Pooling=false";
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>Reference rows that no class writes: Item, ItemUnit and DimItemUnit.</summary>
        protected static void AddItem(int id, string name)
        {
            DbHelperSQL.ExecuteSql("insert into Item(Item_ID,Item_Name) values (@id,@name)",
                new SqlParameter("@id", (object)id), new SqlParameter("@name", name));
        }

        protected static void AddUnit(int id, string name, int itemId)
        {
            // One call inserts the unit and links it to itemId in DimItemUnit, the link that
            // GetItemUnitList reads when it lists units by item.
            DbHelperSQL.ExecuteSql("insert into ItemUnit(Iu_ID,Iu_Name) values (@id,@name);insert into DimItemUnit(Diu_ItemID,Diu_IuID) values (@item,@id)",
                new SqlParameter("@id", (object)id), new SqlParameter("@name", name), new SqlParameter("@item", (object)itemId));
        }

        protected static int AddMonitorItem(int itemId, int? unitId)
        {
            // Returns the new monitor item's id; a null unitId leaves the item without a unit.
            return new MonitorItem { MI_ItemID = itemId, MI_IuID = unitId, MI_SampleFrom = "水样" }.Add();
        }

        protected static int AddEquipment(string name, bool visible, int protocolId = 1, int channel = 1, string remark = "")
        {
            return new Equipment { Eq_Name = name, Eq_ProtocolID = protocolId, Eq_ChannelID = channel, Eq_ComName = "COM1",
                Eq_ComBaudRate = "9600", Eq_Remark = remark, Eq_Visible = visible }.Add();
        }

        /// <summary>
        /// Builds the object but doesn't save it, so a test can change fields before calling Add;
        /// min 0 and max 100 are fixed.
        /// </summary>
        protected static EquipItem NewEquipItem(int eqId, int itemId, int number, int? unitId = null, string addr = "01")
        {
            return new EquipItem { Ei_EqID = eqId, Ei_ItemID = itemId, Ei_Number = number, Ei_IuID = unitId, Ei_addr = addr,
                Ei_MinValue = 0, Ei_MaxValue = 100, Ei_RegisterUp = "40001", Ei_RegisterLength = "2", Ei_ProtocalVersion = 1 };
        }

        protected static void AddReading(int itemId, DateTime time, double data, string flag = "N")
        {
            new RealTimeData { Rd_ItemID = itemId, Rd_DateTime = time, Rd_Data = data, Rd_Flag = flag, Rd_Channel = "A" }.Add();
        }
    }
}
