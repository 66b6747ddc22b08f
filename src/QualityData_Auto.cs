/*
 * Represents one reading stored in the QualityData table and moves it in and out of the database.
 * Add inserts the current property values as one row. The two static GetLastQulityData overloads
 * read back the newest row for an item and type, and the second also requires an exact timestamp.
 * CopyToHD passes the same values to QualityData_HD, which mirrors this class against the
 * QualityData_HD table, so readings can be converted in either direction.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace DBUtility
{
    /// <summary>
    /// 系统自动获取数据
    /// </summary>
    public class QualityData_Auto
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
        /// Builds a QualityData_HD from this reading, with every field copied.
        /// </summary>
        public QualityData_HD CopyToHD()
        {
            QualityData_HD hd = new QualityData_HD();
            hd.Rd_ItemID = this.Rd_ItemID;
            hd.ActionToDo = this.ActionToDo;
            hd.Rd_Data = this.Rd_Data;
            hd.MeasureGuid = this.MeasureGuid;
            // Enums and numbers are copied by value and MeasureGuid shares an immutable string, so
            // the two objects can change independently afterwards.
            hd.OrderFrom = OrderFrom;
            hd.Rd_DateTime = this.Rd_DateTime;
            hd.Rd_Standard = this.Rd_Standard;
            hd.Rd_Type = this.Rd_Type;
            hd.UploadFlag = this.UploadFlag;
            return hd;
        }

        private string sqlFormat = "Insert into QualityData([Rd_ItemID],[Rd_DateTime],[Rd_Data],[Rd_Standard],[Rd_Type],[UploadFlag],MeasureGuid,OrderFrom,ActionToDo) values ({0},'{1}','{2}','{3}','{4}','{5}',@MeasureGuid,{7},{8});";
        public bool Add()
        {
           
            // The time is written to the second as yyyy-MM-dd HH:mm:ss; the floats use their
            // default ToString, and the three enums are inserted as their integer values.
            String sql = String.Format(this.sqlFormat, this.Rd_ItemID, this.Rd_DateTime.ToString("yyyy-MM-dd HH:mm:ss"),
                                             this.Rd_Data, this.Rd_Standard, (int)this.Rd_Type, this.UploadFlag, this.MeasureGuid, (int)this.OrderFrom, (int)this.ActionToDo
                                         );
            // A null MeasureGuid is stored as an empty string, not NULL.
            SqlParameter[] parameters = {
                    new SqlParameter("@MeasureGuid", this.MeasureGuid ?? string.Empty)
                    };
            // Succeeds only when exactly one row was inserted.
            return (1 == DBUtility.DbHelperSQL.ExecuteSql(sql, parameters));
        }

        /// <summary>
        /// {0} takes the item ID and {1} the type condition. Ordering by Rd_DateTime descending
        /// with top 1 picks the newest matching row.
        /// </summary>
        private static String sqlSelect = @"Select top 1 [Rd_ID]
                                    ,[Rd_ItemID]
                                    ,[Rd_DateTime]
                                    ,[Rd_Data]
                                    ,[Rd_Standard]
                                    ,[Rd_Type]
                                    ,[UploadFlag],MeasureGuid,OrderFrom,ActionToDo from QualityData where Rd_ItemID={0} and Rd_Type={1} order by Rd_DateTime desc";
        /// <summary>
        /// 获取最新的指标
        /// </summary>
        public static QualityData_Auto GetLastQulityData(int MeasureID,QulityDataType type)
        {
            string sql = string.Format(sqlSelect, MeasureID,(int)type);
            DataSet ds = DBUtility.DbHelperSQL.Query(sql);
            // Needs exactly one table holding one row; when nothing matches, the method returns
            // null.
            if (ds != null && ds.Tables.Count == 1 && ds.Tables[0].Rows.Count == 1)
            {
                QualityData_Auto newdata = new QualityData_Auto();
                newdata.Rd_Data = Convert.ToSingle(ds.Tables[0].Rows[0]["Rd_Data"]);
                newdata.Rd_DateTime = Convert.ToDateTime(ds.Tables[0].Rows[0]["Rd_DateTime"]);
                // Taken from the argument, not the row; the WHERE clause makes them equal.
                newdata.Rd_ItemID = MeasureID;
                newdata.Rd_Standard = Convert.ToSingle(ds.Tables[0].Rows[0]["Rd_Standard"]);
                newdata.Rd_Type =(QulityDataType) Convert.ToInt32(ds.Tables[0].Rows[0]["Rd_Type"]);
                newdata.UploadFlag = Convert.ToInt32(ds.Tables[0].Rows[0]["UploadFlag"]);
                // Convert.ToString turns a NULL column (DBNull) into an empty string.
                newdata.MeasureGuid = Convert.ToString(ds.Tables[0].Rows[0]["MeasureGuid"]);
                newdata.OrderFrom = (OrderFromEn)Convert.ToInt32(ds.Tables[0].Rows[0]["OrderFrom"]);
                newdata.ActionToDo = (ActionToDoEn)Convert.ToInt32(ds.Tables[0].Rows[0]["ActionToDo"]);
                return newdata;
            }
            return null;
        }
        public static QualityData_Auto GetLastQulityData(int MeasureID, QulityDataType type,DateTime dt)
        {
            // Puts an extra condition into the {1} slot, so a type of 2 yields "Rd_Type=2 and
            // Rd_DateTime='<dt as yyyy-MM-dd HH:mm:ss>'". Only a row whose time equals dt to the
            // second, with no fractional part, is found.
            string strWhere = ((int)type).ToString()+" and Rd_DateTime='"+dt.ToString("yyyy-MM-dd HH:mm:ss")+"' ";
            string sql = string.Format(sqlSelect, MeasureID, strWhere);
            DataSet ds = DBUtility.DbHelperSQL.Query(sql);
            if (ds != null && ds.Tables.Count == 1 && ds.Tables[0].Rows.Count == 1)
            {
                QualityData_Auto newdata = new QualityData_Auto();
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
