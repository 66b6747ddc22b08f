/*
 * Seeds two measurement items and one unit with direct inserts and registers both items as monitor
 * items. It then writes three hourly readings per item through RealTimeData, prints the report
 * table from RealTimeData.GetDataList, and prints the newest result for item 2.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DBUtility;

namespace Example
{
    /// <summary>
    /// 示例：写入两个监测因子的实时数据，打印实时数据报表和某因子的最新结果
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // args[0] must hold the connection string, and it must be set before any database call
            // because each DbHelperSQL call opens a new connection with it. Running with no
            // argument throws IndexOutOfRangeException.
            DbHelperSQL.connectionString = args[0];

            // Item、ItemUnit 没有数据类写入，直接插入
            DbHelperSQL.ExecuteSql("insert into Item(Item_ID,Item_Name) values (@id,@name)", new SqlParameter("@id", (object)1), new SqlParameter("@name", "pH"));
            DbHelperSQL.ExecuteSql("insert into Item(Item_ID,Item_Name) values (@id,@name)", new SqlParameter("@id", (object)2), new SqlParameter("@name", "氨氮"));
            DbHelperSQL.ExecuteSql("insert into ItemUnit(Iu_ID,Iu_Name) values (@id,@name)", new SqlParameter("@id", (object)1), new SqlParameter("@name", "mg/l"));
            new MonitorItem { MI_ItemID = 1, MI_SampleFrom = "水样" }.Add();
            new MonitorItem { MI_ItemID = 2, MI_IuID = 1, MI_SampleFrom = "水样" }.Add();

            DateTime start = new DateTime(2026, 12, 1, 8, 0, 0);
            // Rows are hours and columns are items, so readings[1, 1] is item 2 at start plus one
            // hour, which is 0.41.
            double[,] readings = { { 7.21, 0.35 }, { 7.18, 0.41 }, { 7.25, 0.38 } };
            for (int hour = 0; hour < 3; hour++)
            {
                for (int item = 1; item <= 2; item++)
                {
                    // Three hours times two items gives six readings in all, each with flag "N"
                    // and channel "A".
                    new RealTimeData { Rd_ItemID = item, Rd_DateTime = start.AddHours(hour), Rd_Data = readings[hour, item - 1], Rd_Flag = "N", Rd_Channel = "A" }.Add();
                }
            }

            DataTable report = RealTimeData.GetDataList("", new[] { 1, 2 }).Tables[0];
            foreach (DataColumn column in report.Columns) Console.Write(column.ColumnName + "\t");
            Console.WriteLine();
            // Only the first three columns of each row are printed, and the first is formatted as
            // a date and time.
            foreach (DataRow row in report.Rows) Console.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm}\t{1}\t{2}", row[0], row[1], row[2]));

            DisplayDataResult last = RealTimeData.GetLastResultByItem(2);
            Console.WriteLine("氨氮 最新: " + last.Data + " mg/l, " + last.DataTime.ToString("yyyy-MM-dd HH:mm") + ", " + last.DataFlag);
        }
    }
}
