/*
 * Runs each library job end to end against the per-test database, the way a caller would use it.
 * Each test arranges rows through the DbTest helpers or the models' Add methods, then reads them
 * back through getters, list queries and constructors, so a write path and its read path are
 * checked together. Ids are asserted as 1, 2 and so on because every test starts from an empty
 * database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBUtility;
using Xunit;

namespace DBUtility.Tests
{
    /// <summary>One test for each job the library offers, through the library as a caller uses it.</summary>
    public class JobTests : DbTest
    {
        /// <summary>
        /// T1 and T2 are an hour apart, so newest-first lookups and time ordering have one clear
        /// answer.
        /// </summary>
        static readonly DateTime T1 = new DateTime(2026, 3, 1, 8, 0, 0);
        static readonly DateTime T2 = new DateTime(2026, 3, 1, 9, 0, 0);

        [Fact]
        public void TaggedSettings()
        {
            // SetConfig keys on both the first and second argument: Equip1 and Equip2 share the
            // first and make two rows, and the second Equip1 call replaces COM1 with COM3 instead
            // of adding a row, giving 2 rows in all.
            Assert.True(Configs.SetConfig("Port", "Equip1", "COM1"));
            Assert.True(Configs.SetConfig("Port", "Equip2", "COM2"));
            Assert.True(Configs.SetConfig("Port", "Equip1", "COM3"));
            Assert.Equal("COM3", Configs.GetConfig("Port", "Equip1"));
            Assert.Equal("COM2", Configs.GetConfig("Port", "Equip2"));
            Assert.Equal(2, DbHelperSQL.Query("select * from Configs").Tables[0].Rows.Count);
        }

        [Fact]
        public void ConfigItemsAndStartUpState()
        {
            // Setting IsConfirmedClose twice keeps only the last value, 1, which InitState reads
            // to set State to RestartByHand.
            Assert.True(SystemLogs.SetConfigItem("StationName", "一号站"));
            Assert.True(SystemLogs.SetConfigItem("IsConfirmedClose", "0"));
            Assert.True(SystemLogs.SetConfigItem("IsConfirmedClose", "1"));
            Assert.Equal("一号站", SystemLogs.GetConfigItem("StationName"));
            SystemLogs.InitState();
            Assert.Equal(SystemState.RestartByHand, SystemLogs.State);
            // A missing config item reads as null, unlike Configs.GetConfig, which gives an empty
            // string for a missing row.
            Assert.Null(SystemLogs.GetConfigItem("Missing"));
        }

        [Fact]
        public void SystemLog()
        {
            SystemLogs.AddLog("系统启动");
            SystemLogs.AddLog("second");
            // Ordering by message fixes the row order for the assert; AddLog isn't given a time,
            // so the check below only bounds LogTime near now.
            DataTable log = DbHelperSQL.Query("select LogTime,LogMessage from SystemLog order by LogMessage").Tables[0];
            Assert.Equal(new[] { "second", "系统启动" }, log.Rows.Cast<DataRow>().Select(r => (string)r["LogMessage"]));
            Assert.InRange((DateTime)log.Rows[0]["LogTime"], DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void EquipmentProtocols()
        {
            int modbus = new EquipProtocol { Ep_Name = "Modbus协议", Ep_Code = "MB" }.Add();
            int hj212 = new EquipProtocol { Ep_Name = "HJ212", Ep_Code = "212" }.Add();
            // Protocol ids start at 1 because the database is new for each test.
            Assert.Equal(new[] { 1, 2 }, new[] { modbus, hj212 });
            EquipProtocol loaded = new EquipProtocol(modbus);
            Assert.Equal(("Modbus协议", "MB"), (loaded.Ep_Name, loaded.Ep_Code));
            loaded.Ep_Code = "MB2";
            Assert.True(loaded.Update());
            Assert.Equal("MB2", EquipProtocol.GetModel(modbus).Ep_Code);
            Assert.True(EquipProtocol.Exists(hj212));
            // GetList takes raw where-clause text; an empty string lists every row, which is how
            // the last assert counts the one protocol left.
            Assert.Single(EquipProtocol.GetList("Ep_Code='212'").Tables[0].Rows);
            Assert.True(EquipProtocol.Delete(hj212));
            Assert.False(EquipProtocol.Exists(hj212));
            Assert.Single(EquipProtocol.GetList("").Tables[0].Rows);
        }

        [Fact]
        public void Equipments()
        {
            int protocol = new EquipProtocol { Ep_Name = "Modbus协议", Ep_Code = "MB" }.Add();
            int cod = AddEquipment("COD分析仪", true, protocol, 2, "equip-cod");
            int nh3 = AddEquipment("氨氮分析仪", false, protocol, 1, "equip-nh3");
            // The value equip-cod equals cod's remark, and that match is what lists cod in
            // GetEquipConfigList below, with EquipCOD, the first argument, in its ConfigItem
            // column.
            Configs.SetConfig("EquipCOD", "Equip", "equip-cod");
            Assert.True(Equipment.Exists(cod));
            Assert.Equal(nh3, Equipment.GetEPMid("氨氮分析仪"));
            Equipment loaded = new Equipment(cod);
            Assert.Equal(("COD分析仪", 2, true), (loaded.Eq_Name, loaded.Eq_ChannelID, loaded.Eq_Visible));
            loaded.Eq_ComName = "COM7";
            Assert.True(loaded.Update());
            Assert.Equal("COM7", Equipment.GetModel(cod).Eq_ComName);
            Assert.Equal(2, Equipment.GetList("").Tables[0].Rows.Count);
            // GetEquipmentList leaves out nh3, which was added with visible false, while GetList
            // above counts both.
            Assert.Equal(new[] { cod }, Equipment.GetEquipmentList().Select(e => e.Eq_ID));

            // Only one row comes back because no Configs value equals nh3's remark; channel 2
            // shows as B and visible true as 是, the mapping RuleTests checks case by case.
            DataRow config = Assert.Single(Equipment.GetEquipConfigList().Tables[0].Rows.Cast<DataRow>());
            Assert.Equal(("COD分析仪", "Modbus协议", "B", "是", "EquipCOD"),
                ((string)config["Eq_Name"], (string)config["Ep_Name"], (string)config["Eq_ChannelID"], (string)config["Eq_Visible"], (string)config["ConfigItem"]));

            Assert.True(Equipment.Delete(nh3));
            // Delete removes only the equipment row, while DeleteAll also removes its equip items,
            // as RuleTests shows.
            Assert.True(Equipment.DeleteAll(cod));
            Assert.Empty(Equipment.GetList("").Tables[0].Rows);
        }

        [Fact]
        public void EquipmentItems()
        {
            AddItem(1, "pH");
            AddItem(2, "溶解氧");
            AddItem(3, "电导率");
            AddUnit(7, "mg/l", 2);
            int eq = AddEquipment("五参数", true);
            // Item 1 is saved without a unit and item 2 with unit 7, so the config list below
            // shows an empty unit name for the first; item 3 exists in Item but gets no equip
            // item.
            NewEquipItem(eq, 1, 1, null, "01").Add();
            NewEquipItem(eq, 2, 2, 7, "02").Add();
            Assert.True(EquipItem.Exists(eq, 2));
            // The two-argument constructor loads by equipment id and item id.
            Assert.Equal((eq, 7, "02"), (new EquipItem(eq, 2).Ei_EqID, new EquipItem(eq, 2).Ei_IuID.Value, new EquipItem(2).Ei_addr));
            Assert.Equal(2, new EquipItem(eq, 2).Copy().Ei_ItemID);
            Assert.Equal(eq, new EquipItem().GetMaxId());

            // The equipment id is passed here as a string.
            DataTable config = EquipItem.GetItemConfigList(eq.ToString()).Tables[0];
            Assert.Equal(new[] { "pH", "溶解氧" }, config.Rows.Cast<DataRow>().Select(r => (string)r["item_name"]));
            Assert.Equal(new[] { "", "mg/l" }, config.Rows.Cast<DataRow>().Select(r => (string)r["iu_name"]));
            // GetEquipItemNumer counts the equipment's items, 2, and GetItemIdByNumber maps
            // Ei_Number 2 back to item 2.
            Assert.Equal(2, EquipItem.GetEquipItemNumer(eq));
            Assert.Equal(2, EquipItem.GetItemIdByNumber(eq, 2));
            Assert.Equal("mg/l", EquipItem.GetItemUnitName(7));
            Assert.Equal("溶解氧", EquipItem.GetItemName(2));
            Assert.Single(EquipItem.GetEquipItemData(2, eq).Tables[0].Rows);
            Assert.Equal(2, EquipItem.GetDeviceSiple(eq).Tables[0].Rows.Count);
            // The assert fixes the row order as item 1, then item 2.
            Assert.Equal(new[] { 1, 2 }, EquipItem.GetDeviceItem(eq).Tables[0].Rows.Cast<DataRow>().Select(r => (int)r["Ei_ItemID"]));
            Assert.Equal(1, EquipItem.GetDevice_Two(eq, "02"));

            EquipItem ph = EquipItem.GetModel(eq, 1);
            ph.Ei_Number = 5;
            ph.Ei_addr = "COM3-01";
            ph.Ei_MinValue = 0.00001m;
            // The argument is the new item id: the row keyed (eq, 1) becomes (eq, 3) with the new
            // number, address and minimum, so Exists(eq, 1) turns false. 0.00001 comes back
            // exactly through both GetModel and the constructor, so the stored value keeps five
            // decimal places.
            Assert.True(ph.Update(3));
            Assert.False(EquipItem.Exists(eq, 1));
            EquipItem updated = EquipItem.GetModel(eq, 3);
            Assert.Equal((5, "COM3-01", 0.00001m), (updated.Ei_Number, updated.Ei_addr, updated.Ei_MinValue));
            Assert.Equal(0.00001m, new EquipItem(eq, 3).Ei_MinValue);
            Assert.True(EquipItem.Delete(eq, 3));
            // One of the two items is left after item 3 is deleted.
            Assert.Single(EquipItem.GetList("").Tables[0].Rows);
        }

        [Fact]
        public void MonitorItems()
        {
            AddItem(1, "pH");
            AddItem(2, "溶解氧");
            AddUnit(7, "mg/l", 2);
            AddUnit(8, "μg/l", 2);
            int ph = AddMonitorItem(1, null);
            int doId = AddMonitorItem(2, 7);
            Assert.Equal(new[] { 1, 2 }, new[] { ph, doId });
            // A monitor item added with no unit reads back with a null MI_IuID.
            Assert.Null(new MonitorItem(ph).MI_IuID);
            MonitorItem model = MonitorItem.GetModel(doId);
            Assert.Equal((2, 7), (model.MI_ItemID, model.MI_IuID.Value));
            model.MI_MaxValue = 20.5m;
            model.MI_MinValue = 0.00001m;
            model.MI_IuID = null;
            // Update writes the null unit along with the new limits; both GetModel and the
            // constructor are checked, so each read path must keep the five-decimal minimum.
            Assert.True(model.Update());
            Assert.Equal((20.5m, 0.00001m), (MonitorItem.GetModel(doId).MI_MaxValue, MonitorItem.GetModel(doId).MI_MinValue));
            Assert.Equal(0.00001m, new MonitorItem(doId).MI_MinValue);
            Assert.Null(MonitorItem.GetModel(doId).MI_IuID);
            Assert.True(MonitorItem.Exists(ph));
            Assert.Equal(2, MonitorItem.GetList("").Tables[0].Rows.Count);
            Assert.Equal(2, MonitorItem.GetItemList().Tables[0].Rows.Count);
            // GetItemList takes an optional where clause; item_id=2 narrows the two rows to one.
            Assert.Equal("溶解氧", Assert.Single(MonitorItem.GetItemList("item_id=2").Tables[0].Rows.Cast<DataRow>())["item_name"]);
            // AddUnit linked both units to item 2; they are sorted here because the query's own
            // row order isn't asserted.
            Assert.Equal(new[] { "mg/l", "μg/l" }, MonitorItem.GetItemUnitList("2").Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["iu_name"]).OrderBy(s => s));
            Assert.Single(MonitorItem.GetMonitorItemList(2).Tables[0].Rows);
            Assert.True(MonitorItem.Delete(ph));
            Assert.False(MonitorItem.Exists(ph));
        }

        [Fact]
        public void EquipmentStatusData()
        {
            // Item 101 has the unit ℃, so its report column is titled with the unit in brackets;
            // status data is added only for 101 and 102.
            AddItem(101, "温度");
            AddItem(102, "压力");
            AddItem(5, "pH");
            AddUnit(9, "℃", 101);
            AddMonitorItem(101, 9);
            AddMonitorItem(102, null);
            AddMonitorItem(5, null);
            // Add returns the new row id, which the constructor, GetModel, Exists and Delete take
            // below.
            int first = new EquipInfoData { Ed_ItemID = 101, Ed_DateTime = T1, Ed_Data = 21.5m }.Add();
            new EquipInfoData { Ed_ItemID = 102, Ed_DateTime = T1, Ed_Data = 3m }.Add();
            int last = new EquipInfoData { Ed_ItemID = 101, Ed_DateTime = T2, Ed_Data = 22m }.Add();
            Assert.Equal((101, T1, 21.5m), (new EquipInfoData(first).Ed_ItemID, new EquipInfoData(first).Ed_DateTime, new EquipInfoData(first).Ed_Data));
            EquipInfoData model = EquipInfoData.GetModel(last);
            model.Ed_Upload = 1;
            model.Ed_Data = 0.00001m;
            Assert.True(model.Update());
            Assert.Equal((1, 0.00001m), (EquipInfoData.GetModel(last).Ed_Upload, EquipInfoData.GetModel(last).Ed_Data));
            Assert.Equal(0.00001m, new EquipInfoData(last).Ed_Data);
            Assert.True(EquipInfoData.Exists(last));
            Assert.Equal(3, EquipInfoData.GetList("").Tables[0].Rows.Count);

            DataTable items = EquipInfoData.GetConfigItemList().Tables[0];
            // Only two rows come back although three monitor items exist: item 5 is absent.
            // Ordered by item id, 101 shows ℃ and 102 an empty unit name.
            Assert.Equal(new[] { "℃", "" }, items.Rows.Cast<DataRow>().OrderBy(r => (int)r["item_id"]).Select(r => (string)r["iu_name"]));

            int reCount = 0;
            // After the item list come the order column, page size 1, page index 2 and descending
            // order. Two distinct times make reCount 2. Newest first puts T2 on page 1, so page 2
            // is the T1 row, which holds both items side by side as doubles: 21.5 under 温度(℃) and
            // 3 under 压力.
            DataTable page = EquipInfoData.GetDataList("", new[] { 101, 102 }, "日期", 1, 2, false, ref reCount).Tables[0];
            Assert.Equal(2, reCount);
            DataRow row = Assert.Single(page.Rows.Cast<DataRow>());
            Assert.Equal((T1, 21.5, 3.0), ((DateTime)row["日期"], (double)row["温度(℃)"], (double)row["压力"]));
            // This overload returns every row: the two times for item 101, with only the date
            // column and that one item's titled column.
            DataTable whole = EquipInfoData.GetDataList("", 0, new[] { 101 }, "", 0, 0, true, ref reCount).Tables[0];
            Assert.Equal(new[] { "日期", "温度(℃)" }, whole.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(2, whole.Rows.Count);
            Assert.True(EquipInfoData.Delete(first));
            Assert.False(EquipInfoData.Exists(first));
        }

        [Fact]
        public void RealTimeReadings()
        {
            // MeasureGuid, OrderFrom and ActionToDo are saved with the reading and come back
            // through the constructor below.
            RealTimeData reading = new RealTimeData { Rd_ItemID = 1, Rd_DateTime = T1, Rd_Data = 7.2, Rd_Flag = "N", Rd_Channel = "A",
                MeasureGuid = "0123456789abcdef0123456789abcdef", OrderFrom = OrderFromEn.Remote, ActionToDo = ActionToDoEn.CheckLine };
            // The same object is added twice with a new time, value and flag, which gives two
            // rows, first and second.
            int first = reading.Add();
            reading.Rd_DateTime = T2;
            reading.Rd_Data = 7.4;
            reading.Rd_Flag = "cz";
            int second = reading.Add();
            // AddMinData writes the object's current values, those of the second reading, into
            // RealTimeData_Min; the assert expects 1.
            Assert.Equal(1, reading.AddMinData());
            Assert.Single(DbHelperSQL.Query("select * from RealTimeData_Min").Tables[0].Rows);

            RealTimeData loaded = new RealTimeData(first);
            Assert.Equal((1, T1, 7.2, "N", OrderFromEn.Remote, ActionToDoEn.CheckLine),
                (loaded.Rd_ItemID, loaded.Rd_DateTime, loaded.Rd_Data, loaded.Rd_Flag, loaded.OrderFrom, loaded.ActionToDo));
            // GetItemLastValue returns the newest value as a float, 7.4f from the T2 reading, not
            // the double that was stored.
            Assert.Equal(7.4f, RealTimeData.GetItemLastValue(1));
            Assert.Equal(second, RealTimeData.GetItemLastModel(1).Rd_ID);
            // The lookup matches to the second, so 400 ms past T1 still finds the first reading.
            Assert.Equal(first, RealTimeData.GetItemModelByIDAndDate(1, T1.AddMilliseconds(400)).Rd_ID);
            DisplayDataResult last = RealTimeData.GetLastResultByItem(1);
            // The stored flag text cz comes back as EN_DataFlag.cz.
            Assert.Equal((7.4f, T2, EN_DataFlag.cz, OrderFromEn.Remote), (last.Data, last.DataTime, last.DataFlag, last.OrderFrom));

            loaded.Rd_Data = 6.9;
            Assert.True(loaded.Update());
            Assert.Equal(6.9, RealTimeData.GetModel(first).Rd_Data);
            Assert.True(RealTimeData.Exists(first));
            // The second reading's flag is cz, so only the first one matches N.
            Assert.Single(RealTimeData.GetList("Rd_Flag='N'").Tables[0].Rows);
            Assert.True(RealTimeData.Delete(first));
            Assert.False(RealTimeData.Exists(first));
        }

        [Fact]
        public void RealTimeReport()
        {
            AddItem(1, "pH");
            AddItem(2, "总磷");
            AddUnit(7, "g/l", 2);
            AddMonitorItem(1, null);
            int eq = AddEquipment("总磷分析仪", true);
            NewEquipItem(eq, 2, 1, 7).Add();
            AddReading(1, T1, 7.1);
            AddReading(2, T1, 2000);
            AddReading(1, T2, 7.3);

            DataTable items = RealTimeData.GetConfigItemList().Tables[0];
            Assert.Equal(new[] { "", "g/l" }, items.Rows.Cast<DataRow>().OrderBy(r => (int)r["item_id"]).Select(r => (string)r["iu_name"]));
            DataTable report = RealTimeData.GetDataList("", new[] { 1, 2 }).Tables[0];
            Assert.Equal(new[] { "日期", "pH", "总磷(g/l)" }, report.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            DataRow first = report.Rows.Cast<DataRow>().Single(r => (DateTime)r["日期"] == T1);
            Assert.Equal((7.1, 2.0), ((double)first["pH"], (double)first["总磷(g/l)"]));

            int reCount = 0;
            DataTable page = RealTimeData.GetDataList("rd_itemid=1", "日期", 1, 1, false, ref reCount).Tables[0];
            Assert.Equal(2, reCount);
            Assert.Equal(T2, (DateTime)Assert.Single(page.Rows.Cast<DataRow>())["日期"]);
        }

        [Fact]
        public void QualityControlData()
        {
            QualityData_Auto span = new QualityData_Auto { Rd_ItemID = 3, Rd_DateTime = T1, Rd_Data = 9.5f, Rd_Standard = 10f,
                Rd_Type = QulityDataType.跨度数据, MeasureGuid = "g1", ActionToDo = ActionToDoEn.CheckLine };
            Assert.True(span.Add());
            span.Rd_DateTime = T2;
            span.Rd_Data = 9.8f;
            Assert.True(span.Add());
            // With no time given it returns the newest row, the T2 one; with a time it returns the
            // row at that second, 9.5 at T1.
            QualityData_Auto newest = QualityData_Auto.GetLastQulityData(3, QulityDataType.跨度数据);
            Assert.Equal((9.8f, T2, 10f), (newest.Rd_Data, newest.Rd_DateTime, newest.Rd_Standard));
            Assert.Equal(9.5f, QualityData_Auto.GetLastQulityData(3, QulityDataType.跨度数据, T1).Rd_Data);

            // CopyToHD carries the values into a QualityData_HD, which is saved and read back
            // apart from the Auto rows; RuleTests shows an HD row isn't found through
            // QualityData_Auto.
            QualityData_HD hd = newest.CopyToHD();
            Assert.True(hd.Add());
            QualityData_HD hdBack = QualityData_HD.GetLastQulityData(3, QulityDataType.跨度数据);
            Assert.Equal((9.8f, ActionToDoEn.CheckLine, "g1"), (hdBack.Rd_Data, hdBack.ActionToDo, hdBack.MeasureGuid));
            Assert.Equal(T2, QualityData_HD.GetLastQulityData(3, QulityDataType.跨度数据, T2).Rd_DateTime);

            // Moving the time an hour past T2 makes this the newest Auto row, so the assert sees
            // ActionToDo survive the trip from Auto to HD and back to Auto.
            QualityData_Auto auto = hdBack.CopyToAuto();
            auto.Rd_DateTime = T2.AddHours(1);
            Assert.True(auto.Add());
            Assert.Equal(ActionToDoEn.CheckLine, QualityData_Auto.GetLastQulityData(3, QulityDataType.跨度数据).ActionToDo);
        }

        [Fact]
        public void RemoteCommands()
        {
            RemoteActionLog start = new RemoteActionLog { ActionTime = T1, ActionCode = "Start", ActionDevice = "COD", ActionParams = "" };
            RemoteActionLog stop = new RemoteActionLog { ActionTime = T2, ActionCode = "Stop", ActionDevice = "COD", ActionParams = "p=1" };
            // AddToDB sets AutoID on the object, which is 1 and 2 here because the database is
            // new.
            Assert.True(start.AddToDB());
            Assert.True(stop.AddToDB());
            Assert.Equal((1, 2), (start.AutoID, stop.AutoID));

            // With both commands unanswered, the later one, stop, is returned.
            RemoteActionLog pending = RemoteActionLog.GetLastUnExcuteAction();
            Assert.Equal((stop.AutoID, "Stop", "p=1"), (pending.AutoID, pending.ActionCode, pending.ActionParams));
            pending.ActionState = En_ActionState.已回复处理结果;
            pending.ActionResult = En_ActionResult.执行成功;
            pending.ResponseTime = T2.AddMinutes(1);
            // ResponseTime is set because RuleTests shows UpdateActionResult needs it before the
            // command stops counting as pending; after this call, start is the only pending
            // command.
            pending.UpdateActionResult();

            // RefreshResult reloads the state, result and response time from the database into the
            // original stop object.
            stop.RefreshResult();
            Assert.Equal((En_ActionState.已回复处理结果, En_ActionResult.执行成功, (DateTime?)T2.AddMinutes(1)),
                (stop.ActionState, stop.ActionResult, stop.ResponseTime));
            Assert.Equal("Start", RemoteActionLog.GetLastUnExcuteAction().ActionCode);
        }

        [Fact]
        public void MeasurePlans()
        {
            AddItem(1, "pH");
            AddItem(2, "浊度");
            List<Element> both = new List<Element> { new Element(1), new Element(2) };
            // The three plans are of three kinds, and each getter below returns only its own kind,
            // one plan each.
            Assert.True(new MeasurePlan { CycleType = CycleTypeEn.NotCycle, StartDate = T1, MeasureChannel = MeasureChannelEn.N, MeasurItems = both }.Add());
            Assert.True(new MeasurePlan { CycleType = CycleTypeEn.PerWeek, CycleDay = 3, StartHour = 8, StartMinute = 30,
                MeasureChannel = MeasureChannelEn.cs, MeasurItems = both }.Add());
            Assert.True(new MeasurePlan { CycleType = CycleTypeEn.ParallelPlan, MeasureChannel = MeasureChannelEn.N2,
                MeasurItems = new List<Element> { new Element(2) } }.Add());

            MeasurePlan cycle = Assert.Single(MeasurePlan.GetCyclePlan());
            // CycleTime is built from StartHour and StartMinute with two digits each, so 8 and 30
            // give 08:30. MeaEleIDS lists the item ids, each followed by a comma, and MeaEleString
            // lists the item names, each followed by a space.
            Assert.Equal((CycleTypeEn.PerWeek, 3, "08:30", MeasureChannelEn.cs, "1,2,", "pH 浊度 "),
                (cycle.CycleType, cycle.CycleDay, cycle.CycleTime, cycle.MeasureChannel, cycle.MeaEleIDS, cycle.MeaEleString));
            MeasurePlan once = Assert.Single(MeasurePlan.GetUnCyclePlan());
            Assert.Equal((T1, "1,2,"), (once.StartDate, once.MeaEleIDS));
            MeasurePlan parallel = Assert.Single(MeasurePlan.GetParallelCyclePlan());
            Assert.Equal("浊度 ", parallel.MeaEleString);
            // The parallel plan was added without a StartDate, yet it reads back near the current
            // time.
            Assert.InRange(parallel.StartDate, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));

            once.StartDate = T2;
            once.MeasurItems = new List<Element> { new Element(2) };
            // Update rewrites the date and the item list, so the ids string becomes 2, for the
            // single item.
            Assert.True(once.Update());
            Assert.Equal((T2, "2,"), (MeasurePlan.GetUnCyclePlan()[0].StartDate, MeasurePlan.GetUnCyclePlan()[0].MeaEleIDS));
            cycle.StartHour = 9;
            Assert.True(cycle.Update());
            // StartHour 9 gives 09:30 once Update has saved it.
            Assert.Equal("09:30", MeasurePlan.GetCyclePlan()[0].CycleTime);
            Assert.True(cycle.Delete());
            Assert.Empty(MeasurePlan.GetCyclePlan());
        }

        [Fact]
        public void ListsAndNamesForScreens()
        {
            // The assert fixes both the channel values and their order.
            Assert.Equal(new object[] { MeasureChannelEn.N, MeasureChannelEn.cz, MeasureChannelEn.cs, MeasureChannelEn.sc, MeasureChannelEn.ReMe, MeasureChannelEn.N2 },
                CommonDataSource.MeasureChannelSource.Select(k => k.ValueMember));
            Assert.Equal("每天", CommonDataSource.CycleTypeSource[0].DisplayMember);
            Assert.Equal(6, CommonDataSource.CycleTypeSource.Count);
            Assert.Equal("定时", CommonDataSource.GetCycleTypeName(CycleTypeEn.NotCycle));
            Assert.Equal("每季度", CommonDataSource.GetCycleTypeName(CycleTypeEn.PerSeason));
            Assert.Equal("平行样测试", CommonDataSource.GetMeaChannelName(MeasureChannelEn.N2));

            DisplayDataResult source = new DisplayDataResult { ItemID = 4, Data = 1.5f, DataTime = T1, DataFlag = EN_DataFlag.MeRe, MeasureGuid = "g",
                OrderFrom = OrderFromEn.CtrlHand, ActionToDo = ActionToDoEn.CheckLine, FactorValue = 2f, LineK = 3f, LineB = 4f };
            // Copy returns a separate object whose ten checked fields all equal the source's.
            DisplayDataResult copy = source.Copy();
            Assert.NotSame(source, copy);
            Assert.Equal((4, 1.5f, T1, EN_DataFlag.MeRe, "g", OrderFromEn.CtrlHand, ActionToDoEn.CheckLine, 2f, 3f, 4f),
                (copy.ItemID, copy.Data, copy.DataTime, copy.DataFlag, copy.MeasureGuid, copy.OrderFrom, copy.ActionToDo, copy.FactorValue, copy.LineK, copy.LineB));
        }
    }
}
