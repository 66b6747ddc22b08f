/*
 * Provides static helpers for a system log table and a name/value configuration table, and holds a
 * process-wide startup State. InitState reads the "IsConfirmedClose" item through GetConfigItem
 * and maps its value to a SystemState. SetConfigItem either updates an existing item or inserts a
 * new one.
 */
using System;
using System.Data.SqlClient;
using DBUtility;

namespace DBUtility
{
    public class SystemLogs
    {
        /// <summary>
        /// Shared by all callers and left at the enum's default until InitState runs.
        /// </summary>
        public static SystemState State { get; set; }
        public static void InitState()
        {
            // For example "1" gives RestartByHand and "-1" gives Init, while a null result or any
            // other text falls through to Normal.
            string s=GetConfigItem("IsConfirmedClose");
            if ("1".Equals(s))
            {
                State = SystemState.RestartByHand;
            }
            else if("0".Equals(s))
            {
                State = SystemState.RestatByPowerOff;
            }
            else if ("-1".Equals(s))
            {
                State = SystemState.Init;
            }
            else
            {
                State = SystemState.Normal;
            }
        }
        public static void AddLog(string logMessage)
        {
            // getdate() stamps the row with the database server's clock, and a null message is
            // stored as an empty string.
            DbHelperSQL.ExecuteSql("Insert into SystemLog(logtime,logmessage) values (getdate(),@logmessage)",
                new SqlParameter("@logmessage", logMessage ?? ""));
        }
        /// <summary>
        /// 设置配置项目
        /// </summary>
        /// <param name="itemName"></param>
        /// <param name="itemValue"></param>
        /// <returns></returns>
        public static bool SetConfigItem(string itemName,string itemValue)
        {
            // The existence check and the write that follows are two separate statements, and
            // their result decides between update and insert.
            int count = Convert.ToInt32(DbHelperSQL.GetSingle("Select Count(*) From SystemConfigItem Where ItemName=@ItemName",
                new SqlParameter("@ItemName", itemName ?? "")));
            if (count > 0)
            {
                return DbHelperSQL.ExecuteSql("Update SystemConfigItem set ItemValue=@ItemValue where ItemName=@ItemName",
                    new SqlParameter("@ItemValue", itemValue ?? ""),
                    new SqlParameter("@ItemName", itemName ?? "")) > 0;
            }
            else
            {
                // The insert counts as success only when exactly one row is affected, whereas the
                // update above succeeds when any row changes.
                return DbHelperSQL.ExecuteSql("Insert into SystemConfigItem(ItemName,itemValue) values (@ItemName,@ItemValue);",
                    new SqlParameter("@ItemName", itemName ?? ""),
                    new SqlParameter("@ItemValue", itemValue ?? "")) == 1;
            }
        }
        /// <summary>
        /// 获取配置信息
        /// </summary>
        /// <param name="itemName"></param>
        /// <returns></returns>
        public static string GetConfigItem(string itemName)
        {
            object o = DbHelperSQL.GetSingle("Select itemValue From SystemConfigItem Where itemName=@ItemName",
                new SqlParameter("@ItemName", itemName ?? ""));
            // A null result is passed back unchanged, and InitState treats it as Normal.
            if (o != null)
            {
                return o.ToString();
            }
            else
            {
                return null;
            }
        }
    }
}
