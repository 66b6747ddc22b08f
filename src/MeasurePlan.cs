/*
 * Loads and stores measurement plans in the MeasurePlan table, where the CycleType column
 * separates repeating plans (0 and up), one-off plans (-1) and parallel plans (-2). Each loader
 * reads its rows into MeasurePlan objects and turns the comma-separated MeaItems column back into
 * Element objects, keeping only those whose ElementName is non-empty. Add and Update do the
 * reverse, writing MeaEleIDS as that column and choosing which columns to write from whether
 * CycleType is NotCycle. AutoID is filled only by the loaders, so Delete and Update work on loaded
 * plans.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Generic;
using DBUtility;//Please add references
namespace DBUtility
{
    public class MeasurePlan
    {
        public MeasurePlan()
        { }
        /// <summary>
        /// Stays 0 on a newly built plan, because Add does not read back the generated id.
        /// </summary>
        public int AutoID { get; private set; }
        public CycleTypeEn CycleType { get; set; }
        public int CycleDay { get; set; }
        /// <summary>
        /// Both parts start at 0 and feed CycleTime.
        /// </summary>
        private int _StartHour = 0;
        private int _StartMinute = 0;
        /// <summary>
        /// Rebuilt by either time setter as zero-padded hour and minute, for example hour 7 and
        /// minute 5 give "07:05"; it stays null until one of those setters runs.
        /// </summary>
        public string CycleTime { get; private set; }
        public int StartHour { get { return _StartHour; } set { _StartHour = value; CycleTime = _StartHour.ToString().PadLeft(2, '0') + ":" + _StartMinute.ToString().PadLeft(2, '0'); } }
        public int StartMinute { get { return _StartMinute; } set { _StartMinute = value; CycleTime = _StartHour.ToString().PadLeft(2, '0') + ":" + _StartMinute.ToString().PadLeft(2, '0'); } }
        public DateTime StartDate { get; set; }
        public MeasureChannelEn MeasureChannel { get; set; }
        public List<Element> MeasurItems { get; set; }
        /// <summary>
        /// Element names joined with a trailing space after each one, for display; empty when there
        /// are no items.
        /// </summary>
        public string MeaEleString
        {
            get
            {
                if (MeasurItems != null && MeasurItems.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (Element ele in MeasurItems) sb.Append(ele.ElementName + " ");
                    return sb.ToString();
                }
                else return string.Empty;
            }
        }
        /// <summary>
        /// Element ids each followed by a comma, for example ids 3 and 8 give "3,8,"; the loaders
        /// split with RemoveEmptyEntries, so the trailing comma reads back cleanly.
        /// </summary>
        public string MeaEleIDS
        {
            get
            {
                if (MeasurItems != null && MeasurItems.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (Element ele in MeasurItems) sb.Append(ele.EleID + ",");
                    return sb.ToString();
                }
                else return string.Empty;
            }
        }

        public static List<MeasurePlan> GetCyclePlan()
        {
            List<MeasurePlan> plans = new List<MeasurePlan>();
            DataSet rs = DbHelperSQL.Query("Select AutoID,CycleType,CycleDay,StartHour,StartMinute,MeasureChannel,MeaItems from MeasurePlan Where CycleType >=0");
            // Anything other than exactly one table with rows yields an empty list, not null.
            if (rs != null && rs.Tables != null && rs.Tables.Count == 1 && rs.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < rs.Tables[0].Rows.Count; i++)
                {
                    MeasurePlan plan = new MeasurePlan();
                    plan.AutoID = Convert.ToInt32(rs.Tables[0].Rows[i]["AutoID"]);
                    // Enum.ToObject accepts any stored integer, including ones that are not named
                    // members of CycleTypeEn.
                    plan.CycleType = (CycleTypeEn)Enum.ToObject(typeof(CycleTypeEn), rs.Tables[0].Rows[i]["CycleType"]);
                    plan.CycleDay = Convert.ToInt32(rs.Tables[0].Rows[i]["CycleDay"]);
                    // These assignments run through the property setters, so CycleTime is filled
                    // here as well.
                    plan.StartHour = Convert.ToInt32(rs.Tables[0].Rows[i]["StartHour"]);
                    plan.StartMinute = Convert.ToInt32(rs.Tables[0].Rows[i]["StartMinute"]);
                    plan.MeasureChannel = (MeasureChannelEn)Enum.ToObject(typeof(MeasureChannelEn), rs.Tables[0].Rows[i]["MeasureChannel"]);
                    string items = rs.Tables[0].Rows[i]["MeaItems"].ToString();
                    // "3,8," splits to "3" and "8"; int.Parse throws on any non-numeric entry,
                    // which aborts the whole load.
                    string[] itemIds = items.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    plan.MeasurItems = new List<Element>();
                    foreach (string itemId in itemIds)
                    {
                        Element ele = new Element(int.Parse(itemId));
                        // Ids whose Element comes back with no name are dropped, so MeasurItems
                        // can be shorter than the stored list.
                        if (!string.IsNullOrEmpty(ele.ElementName)) plan.MeasurItems.Add(ele);
                    }
                    plans.Add(plan);
                }
            }
            return plans;
        }

        public static List<MeasurePlan> GetUnCyclePlan()
        {
            List<MeasurePlan> plans = new List<MeasurePlan>();
            DataSet rs = DbHelperSQL.Query("Select AutoID,StartDate,MeasureChannel,MeaItems from MeasurePlan Where CycleType=-1");
            if (rs != null && rs.Tables != null && rs.Tables.Count == 1 && rs.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < rs.Tables[0].Rows.Count; i++)
                {
                    MeasurePlan plan = new MeasurePlan();
                    plan.AutoID = Convert.ToInt32(rs.Tables[0].Rows[i]["AutoID"]);
                    // One-off rows carry only a start date, so the cycle fields keep their
                    // defaults.
                    plan.CycleType = CycleTypeEn.NotCycle;
                    plan.StartDate = Convert.ToDateTime(rs.Tables[0].Rows[i]["StartDate"]);
                    plan.MeasureChannel = (MeasureChannelEn)Enum.ToObject(typeof(MeasureChannelEn), rs.Tables[0].Rows[i]["MeasureChannel"]);
                    string items = rs.Tables[0].Rows[i]["MeaItems"].ToString();
                    string[] itemIds = items.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    plan.MeasurItems = new List<Element>();
                    foreach (string itemId in itemIds)
                    {
                        Element ele = new Element(int.Parse(itemId));
                        if (!string.IsNullOrEmpty(ele.ElementName)) plan.MeasurItems.Add(ele);
                    }
                    plans.Add(plan);
                }
            }
            return plans;
        }

        public static List<MeasurePlan> GetParallelCyclePlan()
        {
            List<MeasurePlan> plans = new List<MeasurePlan>();
            DataSet rs = DbHelperSQL.Query("Select AutoID,StartDate,MeasureChannel,MeaItems from MeasurePlan Where CycleType=-2");
            if (rs != null && rs.Tables != null && rs.Tables.Count == 1 && rs.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < rs.Tables[0].Rows.Count; i++)
                {
                    MeasurePlan plan = new MeasurePlan();
                    plan.AutoID = Convert.ToInt32(rs.Tables[0].Rows[i]["AutoID"]);
                    // Parallel plans are also marked NotCycle, so Update on one takes the NotCycle
                    // branch, which does not touch the stored CycleType column.
                    plan.CycleType = CycleTypeEn.NotCycle;
                    plan.StartDate = Convert.ToDateTime(rs.Tables[0].Rows[i]["StartDate"]);
                    plan.MeasureChannel = (MeasureChannelEn)Enum.ToObject(typeof(MeasureChannelEn), rs.Tables[0].Rows[i]["MeasureChannel"]);
                    string items = rs.Tables[0].Rows[i]["MeaItems"].ToString();
                    string[] itemIds = items.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    plan.MeasurItems = new List<Element>();
                    foreach (string itemId in itemIds)
                    {
                        Element ele = new Element(int.Parse(itemId));
                        if (!string.IsNullOrEmpty(ele.ElementName)) plan.MeasurItems.Add(ele);
                    }
                    plans.Add(plan);
                }
            }
            return plans;
        }

        public bool Add()
        {
            // The NotCycle branch stores StartDate and leaves the cycle columns out; the other
            // branch stores the cycle columns and leaves StartDate out. Values are built straight
            // into the SQL text, and success means exactly one row was inserted.
            if (CycleType == CycleTypeEn.NotCycle)
            {
                return 1 == DbHelperSQL.ExecuteSql("Insert into MeasurePlan(StartDate,MeasureChannel,MeaItems) values ('" + StartDate.ToString("yyyy-MM-dd HH:mm:ss") + "'," + (int)MeasureChannel + ",'" + MeaEleIDS + "');");
            }
            else
            {
                return 1 == DbHelperSQL.ExecuteSql("Insert into MeasurePlan(CycleType,CycleDay,StartHour,StartMinute,MeasureChannel,MeaItems) values ('" + (int)CycleType + "','" + CycleDay + "','" + StartHour + "','" + StartMinute + "'," + (int)MeasureChannel + ",'" + MeaEleIDS + "');");
            }
        }

        public bool Delete()
        {
            // Removes the row with this plan's AutoID; true only when exactly one row was deleted.
            return 1 == DbHelperSQL.ExecuteSql("Delete from MeasurePlan Where AutoID=" + AutoID);
        }

        public bool Update()
        {
            // Uses the same column split as Add and matches the row by AutoID; a plan that was
            // never loaded has AutoID 0 and updates nothing.
            if (CycleType == CycleTypeEn.NotCycle)
            {
                return 1 == DbHelperSQL.ExecuteSql("update MeasurePlan set StartDate='" + StartDate.ToString("yyyy-MM-dd HH:mm:ss") + "', MeasureChannel='" + (int)MeasureChannel + "',MeaItems='" + MeaEleIDS + "' Where AutoID= " + AutoID);
            }
            else
            {
                return 1 == DbHelperSQL.ExecuteSql("update MeasurePlan set CycleType=" + (int)CycleType + ",CycleDay=" + CycleDay + ",StartHour=" + StartHour + ",StartMinute=" + StartMinute + ",MeasureChannel=" + (int)MeasureChannel + ",MeaItems='" + MeaEleIDS + "' Where AutoID= " + AutoID);
            }
        }
    }
}
