/*
 * Keeps a log of remote actions in the RemoteActionLog table: AddToDB inserts a new entry and
 * records its generated id, GetLastUnExcuteAction picks the newest entry whose ActionState is 0,
 * and RefreshResult and UpdateActionResult read or write the state, response time and result of
 * one entry by AutoID. AutoID has to come from AddToDB or GetLastUnExcuteAction before the last
 * two can find their row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace DBUtility
{
    public class RemoteActionLog
    {
        /// <summary>
        /// Set only by AddToDB and GetLastUnExcuteAction; 0 until one of them succeeds.
        /// </summary>
        public int AutoID { get; protected set; }
        public DateTime ActionTime { get; set; }
        public string ActionCode { get; set; }
        public string ActionDevice { get; set; }
        public string ActionParams { get; set; }
        public En_ActionState ActionState { get; set; }
        public DateTime? ResponseTime { get; set; }
        public En_ActionResult ActionResult { get; set; }

        /// <summary>
        /// ResponseTime is always inserted as NULL, whatever the property holds, and ActionTime is
        /// sent as formatted text. Any exception is swallowed and reported as false.
        /// </summary>
        public bool AddToDB()
        {
            try
            {
                string sql = "Insert into RemoteActionLog(ActionTime,ActionCode,ActionDevice,ActionParams,ActionState,ResponseTime,ActionResult)";
                sql += " values (@ActionTime,@ActionCode,@ActionDevice,@ActionParams,@ActionState,null,@ActionResult);select @@IDENTITY";
                SqlParameter[] parameters = {
                    new SqlParameter("@ActionTime", ActionTime.ToString("yyyy-MM-dd HH:mm:ss")),
                    new SqlParameter("@ActionCode", ActionCode ?? string.Empty),
                    new SqlParameter("@ActionDevice", ActionDevice ?? string.Empty),
                    new SqlParameter("@ActionParams", ActionParams ?? string.Empty),
                    new SqlParameter("@ActionState", SqlDbType.Int),
                    new SqlParameter("@ActionResult", SqlDbType.Int)};
                parameters[4].Value = (int)ActionState;
                parameters[5].Value = (int)ActionResult;
                object obj = DbHelperSQL.GetSingle(sql, parameters);
                // The appended select @@IDENTITY returns the new row's id, which becomes AutoID.
                bool result = obj != null;
                if (result)
                {
                    this.AutoID = Convert.ToInt32(obj);
                }
                return result;
            }
            catch { return false; }
        }

        /// <summary>
        /// Any failure is ignored and leaves the properties unchanged; a NULL ResponseTime in the
        /// row does not clear a value already held here.
        /// </summary>
        public void RefreshResult()
        {
            try
            {
                DataSet ds = DbHelperSQL.Query("Select ActionState,ResponseTime,ActionResult From RemoteActionLog Where AutoID=" + this.AutoID);
                if (ds != null && ds.Tables != null && ds.Tables.Count == 1 && ds.Tables[0].Rows.Count == 1)
                {
                    this.ActionState = (En_ActionState)Convert.ToInt32(ds.Tables[0].Rows[0]["ActionState"]);
                    this.ActionResult = (En_ActionResult)Convert.ToInt32(ds.Tables[0].Rows[0]["ActionResult"]);
                    if (!DBNull.Value.Equals(ds.Tables[0].Rows[0]["ResponseTime"]))
                    {
                        this.ResponseTime = Convert.ToDateTime(ds.Tables[0].Rows[0]["ResponseTime"]);
                    }
                }
            }
            catch { }
        }

        public static RemoteActionLog GetLastUnExcuteAction()
        {
            // Of all entries with ActionState 0, only the one with the latest ActionTime is taken.
            string sql = "Select top 1 * From RemoteActionLog where ActionState=0 order by ActionTime desc";
            DataSet ds = DbHelperSQL.Query(sql);
            if (ds != null && ds.Tables != null && ds.Tables.Count == 1 && ds.Tables[0].Rows.Count == 1)
            {
                RemoteActionLog result = new RemoteActionLog();
                result.AutoID = Convert.ToInt32(ds.Tables[0].Rows[0]["AutoID"]);
                result.ActionCode = ds.Tables[0].Rows[0]["ActionCode"].ToString();
                result.ActionDevice = ds.Tables[0].Rows[0]["ActionDevice"].ToString();
                result.ActionParams = ds.Tables[0].Rows[0]["ActionParams"].ToString();
                // State, response time and result are set to fixed starting values instead of
                // being read, and ActionTime is not copied, so it stays at its default.
                result.ActionState = En_ActionState.未处理;
                result.ResponseTime = null;
                result.ActionResult = En_ActionResult.初始化状态;
                return result;
            }
            else
            {
                return null;
            }
        }

        public void UpdateActionResult()
        {
            // Nothing is written until ResponseTime has a value; the count of affected rows is not
            // checked.
            if (this.ResponseTime != null)
            {
                string sql = "Update RemoteActionLog set ActionState='" + (int)this.ActionState + "',ResponseTime='";
                sql += this.ResponseTime.Value.ToString("yyyy-MM-dd HH:mm:ss") + "',ActionResult='";
                sql += (int)this.ActionResult + "' where AutoID=" + this.AutoID;
                DbHelperSQL.ExecuteSql(sql);
            }
        }
    }
}
