/*
 * Checks the edge cases that the job tests rest on: empty values for missing rows, value mappings,
 * unit conversion in reports, paging arithmetic, exact-second time matching, settings that update
 * instead of duplicating, null units, and errors from bad SQL. Each case starts from an empty
 * database, so the ids it uses are the ones the library assigns from 1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DBUtility;
using Xunit;

namespace DBUtility.Tests
{
    /// <summary>The rules, branches and error paths that the jobs rest on.</summary>
    public class RuleTests : DbTest
    {
        static readonly DateTime T1 = new DateTime(2026, 3, 1, 8, 0, 0);

        [Fact]
        public void MissingRowsGiveTheDocumentedEmptyValues()
        {
            // Each getter has its own empty value: an empty string, float.MinValue, null, 0, or an
            // object whose id is 0. Callers must check for the one that applies.
            Assert.Equal("", Configs.GetConfig("Port", "Equip1"));
            Assert.Equal(float.MinValue, RealTimeData.GetItemLastValue(1));
            Assert.Null(RealTimeData.GetLastResultByItem(1));
            Assert.Equal(0, Equipment.GetEPMid("none"));
            Assert.Equal(0, EquipItem.GetItemIdByNumber(1, 1));
            Assert.Equal(0, new EquipProtocol(5).Ep_ID);
            Assert.Null(QualityData_Auto.GetLastQulityData(1, QulityDataType.零点校验));
            Assert.Null(RemoteActionLog.GetLastUnExcuteAction());
        }

        [Theory]
        [InlineData("1", SystemState.RestartByHand)]
        [InlineData("0", SystemState.RestatByPowerOff)]
        [InlineData("-1", SystemState.Init)]
        [InlineData("2", SystemState.Normal)]
        [InlineData(null, SystemState.Normal)]
        public void InitStateFollowsIsConfirmedClose(string value, SystemState expected)
        {
            // A null value writes nothing, so a missing IsConfirmedClose gives Normal, just as the
            // unknown value 2 does.
            if (value != null) SystemLogs.SetConfigItem("IsConfirmedClose", value);
            SystemLogs.InitState();
            Assert.Equal(expected, SystemLogs.State);
        }

        [Theory]
        [InlineData("g/l", 0.0025)]
        [InlineData("μg/l", 2500.0)]
        [InlineData("mg/l", 2.5)]
        public void ReportConvertsGramsAndMicrogramsPerLitre(string unit, double shown)
        {
            AddItem(1, "氨氮");
            AddUnit(3, unit, 1);
            AddMonitorItem(1, 3);
            AddReading(1, T1, 2.5);
            // 2.5 is stored. The report shows 0.0025 for g/l, which divides by 1000, and 2500 for
            // μg/l, which multiplies by 1000; mg/l stays 2.5. The column title carries the unit in
            // brackets.
            DataRow row = Assert.Single(RealTimeData.GetDataList("", new[] { 1 }).Tables[0].Rows.Cast<DataRow>());
            Assert.Equal(shown, (double)row["氨氮(" + unit + ")"], 9);
        }

        [Theory]
        [InlineData(false, 2, new[] { 3, 2 })]
        [InlineData(true, 1, new[] { 1, 2 })]
        [InlineData(true, 3, new[] { 5 })]
        public void PageListCountsPagesAndOrders(bool ascending, int pageIndex, int[] expected)
        {
            for (int i = 1; i <= 5; i++) new EquipProtocol { Ep_Name = "P" + i, Ep_Code = i.ToString() }.Add();
            int reCount = 0;
            // Five rows, page size 2: descending order 5,4,3,2,1 puts 3 and 2 on page 2, ascending
            // page 1 is 1 and 2, and page 3 holds only 5. reCount is the total, 5, whatever the
            // page, and the page keeps only the query's own columns.
            DataTable page = DbHelperSQL.GetPageList("select Ep_ID,Ep_Name from EquipProtocol", "Ep_ID", 2, pageIndex, ascending, ref reCount).Tables[0];
            Assert.Equal(5, reCount);
            Assert.Equal(expected, page.Rows.Cast<DataRow>().Select(r => (int)r["Ep_ID"]));
            Assert.Equal(new[] { "Ep_ID", "Ep_Name" }, page.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        }

        [Fact]
        public void DeleteLeavesTheItemsAndDeleteAllRemovesThem()
        {
            int kept = AddEquipment("A", true);
            int gone = AddEquipment("B", true);
            NewEquipItem(kept, 1, 1).Add();
            NewEquipItem(gone, 1, 1).Add();
            NewEquipItem(gone, 2, 2).Add();
            // Delete removes the equipment row but leaves its one item; DeleteAll removes the
            // equipment and both of its items.
            Assert.True(Equipment.Delete(kept));
            Assert.Equal(1, EquipItem.GetEquipItemNumer(kept));
            Assert.True(Equipment.DeleteAll(gone));
            Assert.Equal(0, EquipItem.GetEquipItemNumer(gone));
            // Delete returns false once there is no equipment row left to remove.
            Assert.False(Equipment.Delete(kept));
            NewEquipItem(9, 1, 1).Add();
            // DeleteAll returns true for id 9, which has an item but no equipment row, and false
            // on a second call, when nothing is left.
            Assert.True(Equipment.DeleteAll(9));
            Assert.False(Equipment.DeleteAll(9));
        }

        [Theory]
        [InlineData(1, true, "A", "是")]
        [InlineData(2, false, "B", "否")]
        [InlineData(3, true, "A", "是")]
        public void EquipConfigListNamesChannelAndVisibility(int channel, bool visible, string letter, string shown)
        {
            // The protocol, added afterwards, takes id 1, the protocolId AddEquipment used, and
            // the value r1 matches the remark, so one row is listed whether or not the equipment
            // is visible.
            AddEquipment("仪器", visible, 1, channel, "r1");
            new EquipProtocol { Ep_Name = "Modbus", Ep_Code = "MB" }.Add();
            Configs.SetConfig("Equip", "x", "r1");
            DataRow row = Assert.Single(Equipment.GetEquipConfigList().Tables[0].Rows.Cast<DataRow>());
            // Channels 1 and 3 both show A and channel 2 shows B; visibility shows as 是 or 否.
            Assert.Equal((letter, shown), ((string)row["Eq_ChannelID"], (string)row["Eq_Visible"]));
        }

        [Fact]
        public void PlanItemsNotInItemAreDropped()
        {
            AddItem(1, "pH");
            // No Item row has id 2, so this element has no name.
            Assert.Null(new Element(2).ElementName);
            Assert.True(new MeasurePlan { CycleType = CycleTypeEn.PerDay, MeasurItems = new List<Element> { new Element(1), new Element(2) } }.Add());
            MeasurePlan plan = Assert.Single(MeasurePlan.GetCyclePlan());
            // The plan is added with both elements but reads back with only item 1, and its name
            // string holds only pH.
            Assert.Equal(new[] { 1 }, plan.MeasurItems.Select(e => e.EleID));
            Assert.Equal("pH ", plan.MeaEleString);
        }

        [Fact]
        public void QualityDataAtAnotherSecondIsNotFound()
        {
            new QualityData_HD { Rd_ItemID = 1, Rd_DateTime = T1, Rd_Type = QulityDataType.零点校验, MeasureGuid = "g" }.Add();
            // The time lookup matches to the second, so one second later, another type, or the
            // Auto class each find nothing.
            Assert.NotNull(QualityData_HD.GetLastQulityData(1, QulityDataType.零点校验, T1));
            Assert.Null(QualityData_HD.GetLastQulityData(1, QulityDataType.零点校验, T1.AddSeconds(1)));
            Assert.Null(QualityData_HD.GetLastQulityData(1, QulityDataType.标液核查数据, T1));
            Assert.Null(QualityData_Auto.GetLastQulityData(1, QulityDataType.零点校验, T1));
        }

        [Fact]
        public void ActionResultIsWrittenOnlyWithAResponseTime()
        {
            new RemoteActionLog { ActionTime = T1, ActionCode = "Start" }.AddToDB();
            RemoteActionLog pending = RemoteActionLog.GetLastUnExcuteAction();
            pending.ActionState = En_ActionState.已响应处理;
            // Without a ResponseTime the command is still returned as pending; once ResponseTime
            // is set, the same call leaves nothing pending.
            pending.UpdateActionResult();
            Assert.Equal(pending.AutoID, RemoteActionLog.GetLastUnExcuteAction().AutoID);
            pending.ResponseTime = T1;
            pending.UpdateActionResult();
            Assert.Null(RemoteActionLog.GetLastUnExcuteAction());
        }

        [Fact]
        public void ConfigItemIsUpdatedNotDuplicated()
        {
            SystemLogs.SetConfigItem("A", "1");
            SystemLogs.SetConfigItem("A", "2");
            Assert.Equal("2", SystemLogs.GetConfigItem("A"));
            // Both settings stores keep one row per key after two writes; GetSingle returns the
            // count as an int.
            Assert.Equal(1, (int)DbHelperSQL.GetSingle("select count(*) from SystemConfigItem"));
            Configs.SetConfig("A", "t", "1");
            Configs.SetConfig("A", "t", "2");
            Assert.Equal(1, (int)DbHelperSQL.GetSingle("select count(*) from Configs"));
        }

        [Fact]
        public void EquipItemWithoutAUnitIsSavedAndUpdated()
        {
            AddItem(1, "pH");
            AddUnit(2, "mg/l", 1);
            EquipItem item = NewEquipItem(AddEquipment("pH计", true), 1, 1);
            item.Add();
            // A null Ei_IuID saves and reads back as null. Update(1) keeps item id 1 while setting
            // unit 2, which the config list shows as mg/l, and then clears the unit again.
            Assert.Null(EquipItem.GetModel(1, 1).Ei_IuID);
            item.Ei_IuID = 2;
            Assert.True(item.Update(1));
            Assert.Equal("mg/l", EquipItem.GetItemConfigList("1").Tables[0].Rows[0]["iu_name"]);
            item.Ei_IuID = null;
            Assert.True(item.Update(1));
            Assert.Null(new EquipItem(1, 1).Ei_IuID);
        }

        [Fact]
        public void ReadingAtASecondIgnoresMilliseconds()
        {
            AddReading(1, T1, 1);
            AddReading(1, T1.AddSeconds(1), 2);
            // The lookup by second ignores the 999 ms, so it finds the reading at T1 plus one
            // second. A time with no reading gives a model whose Rd_ID is 0, not null.
            Assert.Equal(2, RealTimeData.GetItemModelByIDAndDate(1, T1.AddSeconds(1).AddMilliseconds(999)).Rd_Data);
            Assert.Equal(0, RealTimeData.GetItemModelByIDAndDate(1, T1.AddSeconds(2)).Rd_ID);
        }

        [Fact]
        public void ErrorsReachTheCallerAsSqlException()
        {
            // An unknown table, bad where-clause text passed through GetList, and an unset
            // required field all reach the caller as SqlException, not as false or an empty
            // result.
            Assert.Throws<SqlException>(() => DbHelperSQL.Query("select * from NoSuchTable"));
            Assert.Throws<SqlException>(() => EquipProtocol.GetList("no such column = 1"));
            SqlException notSupplied = Assert.Throws<SqlException>(() => new EquipProtocol { Ep_Name = "P" }.Add());
            // Leaving Ep_Code unset makes Add fail with error number 8178.
            Assert.Equal(8178, notSupplied.Number);
        }
    }
}
