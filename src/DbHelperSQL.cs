/*
 * Runs SQL Server commands through static methods that each open a new SqlConnection from
 * connectionString, prepare one text command in PrepareCommand, execute it and dispose both before
 * returning. No connection or transaction spans two calls. GetSingle maps an empty or NULL scalar
 * to null, and GetMaxID, Exists and the count in GetPageList build on it. Query fills a DataSet,
 * and GetPageList wraps a caller's query with row_number to cut out one page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace DBUtility
{
    /// <summary>
    /// 数据访问基础类(基于SQLServer)，每次调用使用一个新连接
    /// </summary>
    public abstract class DbHelperSQL
    {
        /// <summary>
        /// 数据库连接字符串，由调用方设置
        /// </summary>
        public static string connectionString;

        /// <summary>
        /// 得到最大值，空表时为0
        /// </summary>
        public static int GetMaxID(string FieldName, string TableName)
        {
            // The field and table names are spliced into the SQL text rather than passed as
            // parameters. An empty table gives NULL for max, which GetSingle turns into null,
            // hence 0.
            object obj = GetSingle("select max(" + FieldName + ") from " + TableName);
            if (obj == null)
            {
                return 0;
            }
            else
            {
                // Convert.ToInt32 throws OverflowException for a maximum above int.MaxValue, such
                // as a large bigint.
                return Convert.ToInt32(obj);
            }
        }

        /// <summary>
        /// 是否存在(查询结果的计数不为0)
        /// </summary>
        public static bool Exists(string strSql, params SqlParameter[] cmdParms)
        {
            object obj = GetSingle(strSql, cmdParms);
            if (obj == null)
            {
                return false;
            }
            else
            {
                // A first value of 3 gives true and 0 gives false. No row or a NULL also gives
                // false, through the null from GetSingle.
                return Convert.ToInt32(obj) != 0;
            }
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString)
        {
            return ExecuteSql(SQLString, new SqlParameter[0]);
        }

        /// <summary>
        /// 执行带参数的SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand())
            {
                PrepareCommand(cmd, connection, SQLString, cmdParms);
                // Returns the rows affected by the statements; it is -1 when SET NOCOUNT ON hides
                // the counts.
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行一条计算查询结果语句，返回查询结果(object)；无结果或为DBNull时返回null
        /// </summary>
        public static object GetSingle(string SQLString)
        {
            return GetSingle(SQLString, new SqlParameter[0]);
        }

        /// <summary>
        /// 执行一条带参数的计算查询结果语句，返回查询结果(object)；无结果或为DBNull时返回null
        /// </summary>
        public static object GetSingle(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand())
            {
                PrepareCommand(cmd, connection, SQLString, cmdParms);
                object obj = cmd.ExecuteScalar();
                // ExecuteScalar gives null when there is no row and DBNull when the first column
                // is NULL. Both become null, so callers cannot tell them apart.
                if ((Object.Equals(obj, null)) || (Object.Equals(obj, System.DBNull.Value)))
                {
                    return null;
                }
                else
                {
                    return obj;
                }
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString)
        {
            return Query(SQLString, new SqlParameter[0]);
        }

        /// <summary>
        /// 执行带参数的查询语句，返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand())
            {
                PrepareCommand(cmd, connection, SQLString, cmdParms);
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    DataSet ds = new DataSet();
                    da.Fill(ds, "ds");
                    return ds;
                }
            }
        }

        /// <summary>
        /// 分页查询：reCount为总记录数，返回第pageIndex页(从1开始)，每页pageSize条
        /// </summary>
        /// <param name="strSql">查询语句</param>
        /// <param name="orderField">order by 字段</param>
        /// <param name="pageSize">每页条数</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="orderType">false:倒序</param>
        /// <param name="reCount">记录条数</param>
        public static DataSet GetPageList(string strSql, string orderField, int pageSize, int pageIndex, bool orderType, ref int reCount)
        {
            // The total comes from a separate count query on its own connection, with strSql as a
            // derived table. strSql must therefore be valid as a subquery, and reCount may
            // disagree with the page if data changes between the two calls.
            reCount = Convert.ToInt32(GetSingle("select count(*) from (" + strSql + ") as T"));
            StringBuilder strPage = new StringBuilder();
            // orderType true sorts ascending and false descending; orderField is spliced in as
            // text.
            strPage.Append("select * from (select row_number() over (order by " + orderField + (orderType ? " asc" : " desc") + ") as RowNumber,T.* ");
            strPage.Append(" from (" + strSql + ") as T) as P");
            strPage.Append(" where RowNumber between @StartIndex and @EndIndex order by RowNumber");
            SqlParameter[] parameters = {
                    new SqlParameter("@StartIndex", SqlDbType.Int,4),
                    new SqlParameter("@EndIndex", SqlDbType.Int,4)};
            // For pageIndex 3 and pageSize 10 the bounds are 21 and 30. pageIndex 0 gives -9 to 0
            // and so an empty page.
            parameters[0].Value = (pageIndex - 1) * pageSize + 1;
            parameters[1].Value = pageIndex * pageSize;
            DataSet ds = Query(strPage.ToString(), parameters);
            // Dropping the added RowNumber column leaves only strSql's own columns in the result.
            ds.Tables[0].Columns.Remove("RowNumber");
            return ds;
        }

        private static void PrepareCommand(SqlCommand cmd, SqlConnection conn, string cmdText, SqlParameter[] cmdParms)
        {
            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            cmd.CommandType = CommandType.Text;
            if (cmdParms != null)
            {
                foreach (SqlParameter parameter in cmdParms)
                {
                    // Each parameter joins this command's collection, and a SqlParameter already
                    // held by one collection cannot be added to another, so the same parameter
                    // objects cannot be passed to a second call.
                    cmd.Parameters.Add(parameter);
                }
            }
        }
    }
}
