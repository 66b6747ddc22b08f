/*
 * Maps rows of the EquipInfoData table, each holding one decimal reading for an item at a
 * timestamp, and offers single-row load, insert, update, delete and list queries. GetDataList
 * builds a wide result with one column per monitored item: it first queries the items (ids from
 * 100 up, joined to Item, with an optional unit name), then assembles a second query that
 * left-joins one filtered subquery per item on the reading time. The item query has to run first,
 * because its rows decide which columns and joins the second query has. The paged variant passes
 * the finished SQL on to DbHelperSQL.GetPageList.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Globalization;
using DBUtility;//Please add references
namespace DBUtility
{
    /// <summary>
    /// EquipInfoData:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class EquipInfoData
    {
        public EquipInfoData()
        { }
        #region Model
        /// <summary>
        /// Backing fields for the Model region; they keep their type defaults (0,
        /// DateTime.MinValue, 0m) until a load or a setter fills them.
        /// </summary>
        private int _ed_id;
        private int _ed_itemid;
        private DateTime _ed_datetime;
        private decimal _ed_data;
        private int _ed_upload;
        public int Ed_ID
        {
            set { _ed_id = value; }
            get { return _ed_id; }
        }
        public int Ed_ItemID
        {
            set { _ed_itemid = value; }
            get { return _ed_itemid; }
        }
        public DateTime Ed_DateTime
        {
            set { _ed_datetime = value; }
            get { return _ed_datetime; }
        }
        public decimal Ed_Data
        {
            set { _ed_data = value; }
            get { return _ed_data; }
        }
        public int Ed_Upload
        {
            set { _ed_upload = value; }
            get { return _ed_upload; }
        }
        #endregion Model
        #region  BasicMethod

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public EquipInfoData(int Ed_ID)
        {
            // Fills this instance from the row with the given Ed_ID; when no row matches, every
            // property keeps its default value rather than the constructor failing.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select Ed_ID,Ed_ItemID,Ed_DateTime,Ed_Data,Ed_Upload ");
            strSql.Append(" FROM [EquipInfoData] ");
            strSql.Append(" where Ed_ID=@Ed_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Ed_ID", SqlDbType.Int,4)			};
            parameters[0].Value = Ed_ID;

            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Each column is copied only when its text is non-empty, so a DBNull value (which
                // prints as an empty string) leaves that property at its default.
                if (ds.Tables[0].Rows[0]["Ed_ID"] != null && ds.Tables[0].Rows[0]["Ed_ID"].ToString() != "")
                {
                    this.Ed_ID = int.Parse(ds.Tables[0].Rows[0]["Ed_ID"].ToString());
                }

                if (ds.Tables[0].Rows[0]["Ed_ItemID"] != null && ds.Tables[0].Rows[0]["Ed_ItemID"].ToString() != "")
                {
                    Ed_ItemID = int.Parse(ds.Tables[0].Rows[0]["Ed_ItemID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Ed_DateTime"] != null && ds.Tables[0].Rows[0]["Ed_DateTime"].ToString() != "")
                {
                    Ed_DateTime = DateTime.Parse(ds.Tables[0].Rows[0]["Ed_DateTime"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Ed_Data"] != null && ds.Tables[0].Rows[0]["Ed_Data"].ToString() != "")
                {
                    // NumberStyles.Float also accepts exponent forms, so text such as "1.5E-05"
                    // still parses into the decimal.
                    Ed_Data = decimal.Parse(ds.Tables[0].Rows[0]["Ed_Data"].ToString(), NumberStyles.Float);
                }
                if (ds.Tables[0].Rows[0]["Ed_Upload"] != null && ds.Tables[0].Rows[0]["Ed_Upload"].ToString() != "")
                {
                    Ed_Upload = int.Parse(ds.Tables[0].Rows[0]["Ed_Upload"].ToString());
                }
            }
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public static bool Exists(int Ed_ID)
        {
            // count(1) on the primary key match yields 0 or 1, which DbHelperSQL.Exists turns into
            // the result.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from [EquipInfoData]");
            strSql.Append(" where Ed_ID=@Ed_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Ed_ID", SqlDbType.Int,4)			};
            parameters[0].Value = Ed_ID;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add()
        {
            // Ed_ID is left out of the insert so the table assigns it; the appended select
            // @@IDENTITY makes GetSingle return that new id in the same round trip.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into [EquipInfoData] (");
            strSql.Append("Ed_ItemID,Ed_DateTime,Ed_Data,Ed_Upload)");
            strSql.Append(" values (");
            strSql.Append("@Ed_ItemID,@Ed_DateTime,@Ed_Data,@Ed_Upload)");
            strSql.Append(";select @@IDENTITY");
            SqlParameter[] parameters = {
					new SqlParameter("@Ed_ItemID", SqlDbType.Int,4),
					new SqlParameter("@Ed_DateTime", SqlDbType.DateTime),
					new SqlParameter("@Ed_Data", SqlDbType.Float,8),
					new SqlParameter("@Ed_Upload", SqlDbType.Int,4)};
            parameters[0].Value = Ed_ItemID;
            parameters[1].Value = Ed_DateTime;
            parameters[2].Value = Ed_Data;
            parameters[3].Value = Ed_Upload;

            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            // A null result is reported as 0. The new id is only returned, not written to Ed_ID,
            // so a caller that calls Update afterwards must set Ed_ID itself.
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update()
        {
            // Overwrites all four data columns of the row matching Ed_ID with this instance's
            // values; it returns false when no row has that id.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [EquipInfoData] set ");
            strSql.Append("Ed_ItemID=@Ed_ItemID,");
            strSql.Append("Ed_DateTime=@Ed_DateTime,");
            strSql.Append("Ed_Data=@Ed_Data,");
            strSql.Append("Ed_Upload=@Ed_Upload");
            strSql.Append(" where Ed_ID=@Ed_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Ed_ItemID", SqlDbType.Int,4),
					new SqlParameter("@Ed_DateTime", SqlDbType.DateTime),
					new SqlParameter("@Ed_Data", SqlDbType.Float,8),
					new SqlParameter("@Ed_Upload", SqlDbType.Int,4),
					new SqlParameter("@Ed_ID", SqlDbType.Int,4)};
            parameters[0].Value = Ed_ItemID;
            parameters[1].Value = Ed_DateTime;
            parameters[2].Value = Ed_Data;
            parameters[3].Value = Ed_Upload;
            parameters[4].Value = Ed_ID;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static bool Delete(int Ed_ID)
        {

            // Returns true when at least one row with the given id was removed, false when none
            // matched.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from [EquipInfoData] ");
            strSql.Append(" where Ed_ID=@Ed_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Ed_ID", SqlDbType.Int,4)			};
            parameters[0].Value = Ed_ID;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public static EquipInfoData GetModel(int Ed_ID)
        {

            // Same loading rules as the id constructor, but into a fresh instance; when no row
            // matches, the defaults-only instance is returned, not null.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select Ed_ID,Ed_ItemID,Ed_DateTime,Ed_Data,Ed_Upload ");
            strSql.Append(" FROM [EquipInfoData] ");
            strSql.Append(" where Ed_ID=@Ed_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Ed_ID", SqlDbType.Int,4)			};
            parameters[0].Value = Ed_ID;

            EquipInfoData model = new EquipInfoData();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["Ed_ID"] != null && ds.Tables[0].Rows[0]["Ed_ID"].ToString() != "")
                {
                    model.Ed_ID = int.Parse(ds.Tables[0].Rows[0]["Ed_ID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Ed_ItemID"] != null && ds.Tables[0].Rows[0]["Ed_ItemID"].ToString() != "")
                {
                    model.Ed_ItemID = int.Parse(ds.Tables[0].Rows[0]["Ed_ItemID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Ed_DateTime"] != null && ds.Tables[0].Rows[0]["Ed_DateTime"].ToString() != "")
                {
                    model.Ed_DateTime = DateTime.Parse(ds.Tables[0].Rows[0]["Ed_DateTime"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Ed_Data"] != null && ds.Tables[0].Rows[0]["Ed_Data"].ToString() != "")
                {
                    model.Ed_Data = decimal.Parse(ds.Tables[0].Rows[0]["Ed_Data"].ToString(), NumberStyles.Float);
                }
                if (ds.Tables[0].Rows[0]["Ed_Upload"] != null && ds.Tables[0].Rows[0]["Ed_Upload"].ToString() != "")
                {
                    model.Ed_Upload = int.Parse(ds.Tables[0].Rows[0]["Ed_Upload"].ToString());
                }
            }
            return model;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public static DataSet GetList(string strWhere)
        {
            // strWhere is appended verbatim after " where "; it must not be null, because Trim is
            // called on it, and an empty or blank string returns every row.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM [EquipInfoData] ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }


        /// <summary>
        /// 获取查询数据列表
        /// </summary>
        public static DataSet GetConfigItemList()
        {
            // Lists items from MonitorItem joined to Item on the item id, keeping ids of 100 and
            // above; iu_name is the unit name from ItemUnit, or an empty string when mi_iuid is
            // NULL.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select item_id,item_name,"
                + "iu_name=(case when mi_iuid is null then '' else (select iu_name from ItemUnit where Iu_ID=mi_iuid) end)");
            strSql.Append(" from ");
            strSql.Append(" MonitorItem,Item where mi_itemid>=100 ");
            strSql.Append(" and mi_itemid=item_id ");
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得分页查询结果列表
        /// </summary>
        /// <param name="sqlwhere">查询条件语句</param>       
        /// <param name="orderField">order by 字段</param>
        /// <param name="pageSize">每页条数</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="orderType">0:倒序</param>
        /// <param name="reCount">记录条数</param>
        public static DataSet GetDataList(string sqlwhere,int[] itemList, string orderField, int pageSize, int pageIndex,bool orderType,ref int reCount)
        {
            // Convenience overload that always asks for the paged result (pageType 1).
            return GetDataList(sqlwhere, 1, itemList, orderField, pageSize, pageIndex,orderType, ref reCount);
        }

        /// <summary>
        /// pageType 0 returns every matching row unpaged; any other value pages through
        /// GetPageList, which also reports the total through reCount.
        /// </summary>
        public static DataSet GetDataList(string sqlwhere, int pageType, int[] itemList, string orderField, int pageSize, int pageIndex, bool orderType, ref int reCount) 
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select item_id,item_name,"
                + "iu_name=(case when mi_iuid is null then '' else (select iu_name from ItemUnit where Iu_ID=mi_iuid) end)");
            strSql.Append(" from ");
            strSql.Append(" MonitorItem,Item where mi_itemid>=100 ");
            strSql.Append(" and mi_itemid=item_id ");
            // A null itemList applies no item filter; for example {101, 105} becomes
            // "in(101,105)".
            if (itemList != null)
            {
                string strIsSelect = "";
                foreach (int item in itemList)
                {
                    strIsSelect += item.ToString() + ",";
                }
                if(strIsSelect!="")
                {
                   strSql.Append(" and item.item_id in(" + strIsSelect.TrimEnd(',') + ")");
                }
                else
                { 
                    // An empty but non-null list filters on -1, which can never pass the
                    // mi_itemid>=100 condition, so no item columns are produced.
                    strSql.Append(" and item.item_id in(-1)");
                }
            }
            DataSet ds = DbHelperSQL.Query(strSql.ToString());
            strSql.Clear();
            // The first output column is the reading time taken from the base table.
            string strSel = " EquipInfoData.ed_datetime as '日期',";
            string strJoin = "";
            foreach (DataRow rw in ds.Tables[0].Rows)
            {
                // A non-empty unit is wrapped in parentheses and appended to the column label, for
                // example item "Flow" with unit "m3/h" gives "Flow(m3/h)".
                string iu_name = rw["iu_name"].ToString() == "" ? "" : "(" + rw["iu_name"].ToString() + ")";
                // The bracket-quoted item name serves as the alias of that item's joined subquery,
                // and its ed_data becomes the column.
                string itemAlias = QuoteName(rw["item_name"].ToString());
                int itemId = Convert.ToInt32(rw["item_id"]);
                // Single quotes in the label are doubled because the label is written inside a
                // quoted SQL literal.
                strSel += itemAlias + ".ed_data as '" + (rw["item_name"].ToString() + iu_name).Replace("'", "''") + "',";
                // Each subquery keeps only that item's readings and joins on an equal ed_datetime,
                // so readings taken at the same moment line up in one output row; an item with no
                // reading at that time gives NULL.
                strJoin += " left join (select ed_datetime,ed_data from EquipInfoData where ed_ItemID=" + itemId.ToString() + ") as " + itemAlias + " on EquipInfoData.ed_datetime=" + itemAlias + ".ed_datetime ";
            }
            // Strips the comma left after the last column; with no items, only the time column
            // remains.
            strSel = strSel.TrimEnd(',');
            // The base table holds one row per item per timestamp, so distinct collapses those
            // copies into one row per timestamp.
            strSql.Append("select distinct ");
            strSql.Append(strSel);
            strSql.Append(" from EquipInfoData ");
            strSql.Append(strJoin);
            // sqlwhere is appended verbatim and may refer to the base table or to the item
            // aliases.
            if (sqlwhere != "") strSql.Append(" where " + sqlwhere);
            if (pageType == 0)
                return DbHelperSQL.Query(strSql.ToString());
            else
                return DbHelperSQL.GetPageList(strSql.ToString(), orderField, pageSize, pageIndex, orderType, ref reCount);
        }

        /// <summary>
        /// Wraps a name in square brackets and doubles any closing bracket, for example "a]b"
        /// becomes "[a]]b]".
        /// </summary>
        private static string QuoteName(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }
        #endregion  BasicMethod
    }
}
