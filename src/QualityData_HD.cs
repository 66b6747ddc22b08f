/*
 * Represents one row of the QualityData_HD table and carries the same fields as QualityData_Auto.
 * Add writes the current properties as a new row. Each GetLastQulityData overload reads back the
 * newest row for an item and type, and one also requires a given timestamp. CopyToAuto returns an
 * equivalent QualityData_Auto, so a reading can be stored in either table.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace DBUtility
{
    /// <summary>
    /// 质控表
    /// </summary>
    public class QualityData_HD
    {
        /// <summary>
        /// 与Item表关联
        /// </summary>
        public int Rd_ItemID { get; set; }
        public DateTime Rd_DateTime { get; set; }
        public float Rd_Data { get; set; }
        public float Rd_Standard { get; set; }
        public QulityDataType Rd_Type { get; set; }
        /// <summary>
        /// 该数据是否需要上传至服务器
        /// </summary>
        public int UploadFlag { get; set; }
        /// <summary>
        /// 测试标识
        /// </summary>
        public string MeasureGuid { get; set; }
        public ActionToDoEn ActionToDo { get; set; }
        /// <summary>
        /// 系统自动 或者 使用者手工录入
        /// </summary>
        public OrderFromEn OrderFrom { get; set; }

        /// <summary>
        /// Builds a QualityData_Auto from this reading, with every field copied.
        /// </summary>
        public QualityData_Auto CopyToAuto()
        {
            QualityData_Auto auto = new QualityData_Auto();
            auto.Rd_ItemID = this.Rd_ItemID;
            auto.ActionToDo = this.ActionToDo;
            auto.Rd_Data = this.Rd_Data;
            auto.MeasureGuid = this.MeasureGuid;
            // Values are copied as they stand; the string GUID is shared but immutable, so the new
            // object and this one change independently.
            auto.OrderFrom = OrderFrom;
            auto.Rd_DateTime = this.Rd_DateTime;
            auto.Rd_Standard = this.Rd_Standard;
            auto.Rd_Type = this.Rd_Type;
            auto.UploadFlag = this.UploadFlag;
            return auto;
        }

        private string sqlFormat = "Insert into QualityData_HD([Rd_ItemID],[Rd_DateTime],[Rd_Data],[Rd_Standard],[Rd_Type],[UploadFlag],MeasureGuid,OrderFrom,ActionToDo) values ({0},'{1}','{2}','{3}','{4}','{5}',@MeasureGuid,{7},{8});";
        public bool Add()
        {
            
            // The timestamp is formatted to whole seconds; Rd_Type, OrderFrom and ActionToDo are
            // cast to int before formatting.
            String sql = String.Format(this.sqlFormat, this.Rd_ItemID, this.Rd_DateTime.ToString("yyyy-MM-dd HH:mm:ss"),
                                             this.Rd_Data, this.Rd_Standard, (int)this.Rd_Type, this.UploadFlag, this.MeasureGuid, (int)this.OrderFrom,(int)this.ActionToDo
                                         );
            // When MeasureGuid is null, an empty string is written in its place.
            SqlParameter[] parameters = {
                    new SqlParameter("@MeasureGuid", this.MeasureGuid ?? string.Empty)
                    };
            // Returns true only if ExecuteSql reports exactly one affected row.
            return (1 == DBUtility.DbHelperSQL.ExecuteSql(sql, parameters));
        }

        /// <summary>
        /// Slot {0} receives the item ID and slot {1} the type condition; sorting by Rd_DateTime
        /// descending with top 1 returns the latest row.
        /// </summary>
        private static String sqlSelect = @"Select top 1 [Rd_ID]
                                    ,[Rd_ItemID]
                                    ,[Rd_DateTime]
                                    ,[Rd_Data]
                                    ,[Rd_Standard]
                                    ,[Rd_Type]
                                    ,[UploadFlag],MeasureGuid,OrderFrom,ActionToDo from QualityData_HD where Rd_ItemID={0} and Rd_Type={1} order by Rd_DateTime desc";
        /// <summary>
        /// 获取最新的指标
        /// </summary>
        public static QualityData_HD GetLastQulityData(int MeasureID, QulityDataType type)
        {
            string sql = string.Format(sqlSelect, MeasureID, (int)type);
            DataSet ds = DBUtility.DbHelperSQL.Query(sql);
            // Any result other than one table with one row, including an empty one, produces null.
            if (ds != null && ds.Tables.Count == 1 && ds.Tables[0].Rows.Count == 1)
            {
                QualityData_HD newdata = new QualityData_HD();
                newdata.Rd_Data = Convert.ToSingle(ds.Tables[0].Rows[0]["Rd_Data"]);
                newdata.Rd_DateTime = Convert.ToDateTime(ds.Tables[0].Rows[0]["Rd_DateTime"]);
                // The WHERE clause already fixes Rd_ItemID, so the argument is used instead of
                // reading the column.
                newdata.Rd_ItemID = MeasureID;
                newdata.Rd_Standard = Convert.ToSingle(ds.Tables[0].Rows[0]["Rd_Standard"]);
                newdata.Rd_Type = (QulityDataType)Convert.ToInt32(ds.Tables[0].Rows[0]["Rd_Type"]);
                newdata.UploadFlag = Convert.ToInt32(ds.Tables[0].Rows[0]["UploadFlag"]);
                // A NULL GUID column comes back as an empty string through Convert.ToString.
                newdata.MeasureGuid = Convert.ToString(ds.Tables[0].Rows[0]["MeasureGuid"]);
                newdata.OrderFrom = (OrderFromEn)Convert.ToInt32(ds.Tables[0].Rows[0]["OrderFrom"]);
                newdata.ActionToDo = (ActionToDoEn)Convert.ToInt32(ds.Tables[0].Rows[0]["ActionToDo"]);
                return newdata;
            }
            return null;
        }
        public static QualityData_HD GetLastQulityData(int MeasureID, QulityDataType type, DateTime dt)
        {
            // The type slot is widened with a time test, so a type of 3 gives "Rd_Type=3 and
            // Rd_DateTime='<dt as yyyy-MM-dd HH:mm:ss>'". Any milliseconds in dt are dropped, and
            // only a stored time equal to that text matches.
            string strWhere = ((int)type).ToString() + " and Rd_DateTime='" + dt.ToString("yyyy-MM-dd HH:mm:ss") + "' ";
            string sql = string.Format(sqlSelect, MeasureID, strWhere);
            DataSet ds = DBUtility.DbHelperSQL.Query(sql);
            if (ds != null && ds.Tables.Count == 1 && ds.Tables[0].Rows.Count == 1)
            {
                QualityData_HD newdata = new QualityData_HD();
                newdata.Rd_Data = Convert.ToSingle(ds.Tables[0].Rows[0]["Rd_Data"]);
                newdata.Rd_DateTime = Convert.ToDateTime(ds.Tables[0].Rows[0]["Rd_DateTime"]);
                newdata.Rd_ItemID = MeasureID;
                newdata.Rd_Standard = Convert.ToSingle(ds.Tables[0].Rows[0]["Rd_Standard"]);
                newdata.Rd_Type = (QulityDataType)Convert.ToInt32(ds.Tables[0].Rows[0]["Rd_Type"]);
                newdata.UploadFlag = Convert.ToInt32(ds.Tables[0].Rows[0]["UploadFlag"]);
                newdata.MeasureGuid = Convert.ToString(ds.Tables[0].Rows[0]["MeasureGuid"]);
                newdata.OrderFrom = (OrderFromEn)Convert.ToInt32(ds.Tables[0].Rows[0]["OrderFrom"]);
                newdata.ActionToDo = (ActionToDoEn)Convert.ToInt32(ds.Tables[0].Rows[0]["ActionToDo"]);
                return newdata;
            }
            return null;
        }
    }
}
