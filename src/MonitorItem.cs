/*
 * Maps one row of the MonitorItem table to an object and wraps that table's SQL Server statements,
 * all run through DbHelperSQL. The instance methods Add and Update write the current property
 * values, so a caller fills the properties first, by hand or through the ID constructor, and then
 * calls them. The static methods test existence, delete by ID, load one row or return DataSets.
 * The ID constructor and GetModel parse columns the same way and leave a property at its default
 * when its column is null or empty. Lookup helpers also read the Item, DimItemUnit and itemunit
 * tables.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Globalization;
using DBUtility;

namespace DBUtility
{
	/// <summary>
	/// 数据类型：MonitorItem
	/// </summary>
	[Serializable]
	public class MonitorItem
	{
		/// <summary>
		/// Leaves every property at its default; GetModel starts from such an object and fills in
		/// what the row holds.
		/// </summary>
		public MonitorItem()
		{}
        #region Model
        /// <summary>
        /// Backing fields for the properties below. Only _mi_iuid is nullable, and Add and Update
        /// send DBNull for it when it holds no value.
        /// </summary>
        private int _mi_id;
        private int _mi_itemid;
        private int? _mi_iuid;
        private int _mi_addr;
        private decimal _mi_minarea;
        private decimal _mi_maxarea;
        private decimal _mi_minvalue;
        private decimal _mi_maxvalue;
        private string _mi_sampleFrom;
        public string MI_SampleFrom
        {
            set { _mi_sampleFrom = value; }
            get { return _mi_sampleFrom; }
        }
        public int MI_ID
        {
            set { _mi_id = value; }
            get { return _mi_id; }
        }
        public int MI_ItemID
        {
            set { _mi_itemid = value; }
            get { return _mi_itemid; }
        }
        public int? MI_IuID
        {
            set { _mi_iuid = value; }
            get { return _mi_iuid; }
        }
        public int MI_Addr
        {
            set { _mi_addr = value; }
            get { return _mi_addr; }
        }
        public decimal MI_MinArea
        {
            set { _mi_minarea = value; }
            get { return _mi_minarea; }
        }
        public decimal MI_MaxArea
        {
            set { _mi_maxarea = value; }
            get { return _mi_maxarea; }
        }
        public decimal MI_MinValue
        {
            set { _mi_minvalue = value; }
            get { return _mi_minvalue; }
        }
        public decimal MI_MaxValue
        {
            set { _mi_maxvalue = value; }
            get { return _mi_maxvalue; }
        }
        #endregion Model
        /// <summary>
        /// 根据ID得到一个对象实体
        /// </summary>
        public MonitorItem(int MI_ID)
        {

            // Loads the row with this ID into the new instance. If no row matches, every property
            // keeps its default, and MI_ID stays 0.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select MI_ID,MI_ItemID,MI_IuID,MI_Addr,MI_MinArea,MI_MaxArea,MI_MinValue,MI_MaxValue,MI_SampleFrom ");
            strSql.Append(" FROM [MonitorItem] ");
            strSql.Append(" where MI_ID=@MI_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@MI_ID", SqlDbType.Int,4)			};
            parameters[0].Value = MI_ID;

            // Tables[0] holds the single result set of this select, with at most one row because
            // it filters on MI_ID.
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A column is copied only when it is non-null and its text is non-empty. A
                // database NULL arrives as DBNull, whose ToString is empty, so NULL columns keep
                // their defaults; for example, a NULL MI_IuID leaves the property null.
                if (ds.Tables[0].Rows[0]["MI_ID"] != null && ds.Tables[0].Rows[0]["MI_ID"].ToString() != "")
                {
                    this.MI_ID = int.Parse(ds.Tables[0].Rows[0]["MI_ID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["MI_ItemID"] != null && ds.Tables[0].Rows[0]["MI_ItemID"].ToString() != "")
                {
                    this.MI_ItemID = int.Parse(ds.Tables[0].Rows[0]["MI_ItemID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["MI_IuID"] != null && ds.Tables[0].Rows[0]["MI_IuID"].ToString() != "")
                {
                    this.MI_IuID = int.Parse(ds.Tables[0].Rows[0]["MI_IuID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["MI_Addr"] != null && ds.Tables[0].Rows[0]["MI_Addr"].ToString() != "")
                {
                    this.MI_Addr = int.Parse(ds.Tables[0].Rows[0]["MI_Addr"].ToString());
                }
                if (ds.Tables[0].Rows[0]["MI_MinArea"] != null && ds.Tables[0].Rows[0]["MI_MinArea"].ToString() != "")
                {
                    // NumberStyles.Float lets the parse accept exponent forms such as 1E-05 as
                    // well as plain decimals, read in the current culture.
                    this.MI_MinArea = decimal.Parse(ds.Tables[0].Rows[0]["MI_MinArea"].ToString(), NumberStyles.Float);
                }
                if (ds.Tables[0].Rows[0]["MI_MaxArea"] != null && ds.Tables[0].Rows[0]["MI_MaxArea"].ToString() != "")
                {
                    this.MI_MaxArea = decimal.Parse(ds.Tables[0].Rows[0]["MI_MaxArea"].ToString(), NumberStyles.Float);
                }
                if (ds.Tables[0].Rows[0]["MI_MinValue"] != null && ds.Tables[0].Rows[0]["MI_MinValue"].ToString() != "")
                {
                    this.MI_MinValue = decimal.Parse(ds.Tables[0].Rows[0]["MI_MinValue"].ToString(), NumberStyles.Float);
                }
                if (ds.Tables[0].Rows[0]["MI_MaxValue"] != null && ds.Tables[0].Rows[0]["MI_MaxValue"].ToString() != "")
                {
                    this.MI_MaxValue = decimal.Parse(ds.Tables[0].Rows[0]["MI_MaxValue"].ToString(), NumberStyles.Float);
                }
                if (ds.Tables[0].Rows[0]["MI_SampleFrom"] != null && ds.Tables[0].Rows[0]["MI_SampleFrom"].ToString() != "")
                {
                    // Copied as text. An empty stored string is skipped by the check above, so the
                    // property stays null in that case too.
                    this.MI_SampleFrom = ds.Tables[0].Rows[0]["MI_SampleFrom"].ToString();
                }
            }
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public static bool Exists(int MI_ID)
        {
            // Counts the rows with this ID, and DbHelperSQL.Exists turns that count into the
            // result.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from [MonitorItem]");
            strSql.Append(" where MI_ID=@MI_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@MI_ID", SqlDbType.Int,4)			};
            parameters[0].Value = MI_ID;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add()
		{
			// Inserts every property except MI_ID, which the table generates. The trailing select
			// @@IDENTITY returns that new ID in the same batch.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into [MonitorItem] (");
			strSql.Append("MI_ItemID,MI_IuID,MI_Addr,MI_MinArea,MI_MaxArea,MI_MinValue,MI_MaxValue,MI_SampleFrom)");
			strSql.Append(" values (");
			strSql.Append("@MI_ItemID,@MI_IuID,@MI_Addr,@MI_MinArea,@MI_MaxArea,@MI_MinValue,@MI_MaxValue,@MI_SampleFrom)");
            strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@MI_ItemID", SqlDbType.Int,4),
					new SqlParameter("@MI_IuID", SqlDbType.Int,4),
					new SqlParameter("@MI_Addr", SqlDbType.Int,4),
					new SqlParameter("@MI_MinArea", SqlDbType.Float,8),
					new SqlParameter("@MI_MaxArea", SqlDbType.Float,8),
					new SqlParameter("@MI_MinValue", SqlDbType.Float,8),
					new SqlParameter("@MI_MaxValue", SqlDbType.Float,8),
                    new SqlParameter("@MI_SampleFrom", SqlDbType.NVarChar,50)
                    };
			parameters[0].Value = MI_ItemID;
			// Casting to object turns an empty int? into null so that ?? can substitute
			// DBNull.Value, which writes SQL NULL; a value of 5 is sent as 5.
			parameters[1].Value = (object)MI_IuID ?? DBNull.Value;
			parameters[2].Value = MI_Addr;
			parameters[3].Value = MI_MinArea;
			parameters[4].Value = MI_MaxArea;
			parameters[5].Value = MI_MinValue;
			parameters[6].Value = MI_MaxValue;
            parameters[7].Value = MI_SampleFrom;

            // The scalar returned is the new identity. When it is null Add returns 0; otherwise
            // Convert.ToInt32 turns the numeric identity into an int.
            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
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
			// Overwrites every column of the row whose MI_ID equals this object's MI_ID. The
			// object must therefore already carry a stored ID, from Add's return value or from a
			// loader.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [MonitorItem] set ");
			strSql.Append("MI_ItemID=@MI_ItemID,");
			strSql.Append("MI_IuID=@MI_IuID,");
			strSql.Append("MI_Addr=@MI_Addr,");
			strSql.Append("MI_MinArea=@MI_MinArea,");
			strSql.Append("MI_MaxArea=@MI_MaxArea,");
			strSql.Append("MI_MinValue=@MI_MinValue,");
			strSql.Append("MI_MaxValue=@MI_MaxValue,");
            strSql.Append("MI_SampleFrom=@MI_SampleFrom");
			strSql.Append(" where MI_ID=@MI_ID ");
			// Parameters bind by name, so the array need not follow the SQL order. The index
			// assignments below must still match this array, where @MI_ID is index 7 and
			// @MI_SampleFrom is index 8.
			SqlParameter[] parameters = {
					new SqlParameter("@MI_ItemID", SqlDbType.Int,4),
					new SqlParameter("@MI_IuID", SqlDbType.Int,4),
					new SqlParameter("@MI_Addr", SqlDbType.Int,4),
					new SqlParameter("@MI_MinArea", SqlDbType.Float,8),
					new SqlParameter("@MI_MaxArea", SqlDbType.Float,8),
					new SqlParameter("@MI_MinValue", SqlDbType.Float,8),
					new SqlParameter("@MI_MaxValue", SqlDbType.Float,8),
					new SqlParameter("@MI_ID", SqlDbType.Int,4),
                    new SqlParameter("@MI_SampleFrom", SqlDbType.NVarChar,50)
                    };
			parameters[0].Value = MI_ItemID;
			parameters[1].Value = (object)MI_IuID ?? DBNull.Value;
			parameters[2].Value = MI_Addr;
			parameters[3].Value = MI_MinArea;
			parameters[4].Value = MI_MaxArea;
			parameters[5].Value = MI_MinValue;
			parameters[6].Value = MI_MaxValue;
			parameters[7].Value = MI_ID;
            parameters[8].Value = MI_SampleFrom;


            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
			// Returns true when at least one row changed. An ID that matches nothing gives false.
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
		public static bool Delete(int MI_ID)
		{
			
			// Deletes by ID and reports whether any row was removed. A missing ID gives false, not
			// an exception.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from [MonitorItem] ");
			strSql.Append(" where MI_ID=@MI_ID ");
			SqlParameter[] parameters = {
					new SqlParameter("@MI_ID", SqlDbType.Int,4)			};
			parameters[0].Value = MI_ID;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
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
		public static MonitorItem GetModel(int MI_ID)
		{
			
			// Uses the same query and parsing as the ID constructor but fills a fresh object and
			// returns it. With no matching row the result is a default object with MI_ID 0, never
			// null.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select MI_ID,MI_ItemID,MI_IuID,MI_Addr,MI_MinArea,MI_MaxArea,MI_MinValue,MI_MaxValue,MI_SampleFrom ");
			strSql.Append(" FROM [MonitorItem] ");
			strSql.Append(" where MI_ID=@MI_ID ");
			SqlParameter[] parameters = {
					new SqlParameter("@MI_ID", SqlDbType.Int,4)			};
			parameters[0].Value = MI_ID;

			MonitorItem model=new MonitorItem();
			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				if(ds.Tables[0].Rows[0]["MI_ID"]!=null && ds.Tables[0].Rows[0]["MI_ID"].ToString()!="")
				{
					model.MI_ID=int.Parse(ds.Tables[0].Rows[0]["MI_ID"].ToString());
				}
				if(ds.Tables[0].Rows[0]["MI_ItemID"]!=null && ds.Tables[0].Rows[0]["MI_ItemID"].ToString()!="")
				{
					model.MI_ItemID=int.Parse(ds.Tables[0].Rows[0]["MI_ItemID"].ToString());
				}
				if(ds.Tables[0].Rows[0]["MI_IuID"]!=null && ds.Tables[0].Rows[0]["MI_IuID"].ToString()!="")
				{
					model.MI_IuID=int.Parse(ds.Tables[0].Rows[0]["MI_IuID"].ToString());
				}
				if(ds.Tables[0].Rows[0]["MI_Addr"]!=null && ds.Tables[0].Rows[0]["MI_Addr"].ToString()!="")
				{
					model.MI_Addr=int.Parse(ds.Tables[0].Rows[0]["MI_Addr"].ToString());
				}
				if(ds.Tables[0].Rows[0]["MI_MinArea"]!=null && ds.Tables[0].Rows[0]["MI_MinArea"].ToString()!="")
				{
					model.MI_MinArea=decimal.Parse(ds.Tables[0].Rows[0]["MI_MinArea"].ToString(), NumberStyles.Float);
				}
				if(ds.Tables[0].Rows[0]["MI_MaxArea"]!=null && ds.Tables[0].Rows[0]["MI_MaxArea"].ToString()!="")
				{
					model.MI_MaxArea=decimal.Parse(ds.Tables[0].Rows[0]["MI_MaxArea"].ToString(), NumberStyles.Float);
				}
				if(ds.Tables[0].Rows[0]["MI_MinValue"]!=null && ds.Tables[0].Rows[0]["MI_MinValue"].ToString()!="")
				{
					model.MI_MinValue=decimal.Parse(ds.Tables[0].Rows[0]["MI_MinValue"].ToString(), NumberStyles.Float);
				}
				if(ds.Tables[0].Rows[0]["MI_MaxValue"]!=null && ds.Tables[0].Rows[0]["MI_MaxValue"].ToString()!="")
				{
					model.MI_MaxValue=decimal.Parse(ds.Tables[0].Rows[0]["MI_MaxValue"].ToString(), NumberStyles.Float);
				}
                if (ds.Tables[0].Rows[0]["MI_SampleFrom"] != null && ds.Tables[0].Rows[0]["MI_SampleFrom"].ToString() != "")
                {
                    model.MI_SampleFrom = ds.Tables[0].Rows[0]["MI_SampleFrom"].ToString();
                }
            }
			return model;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public static DataSet GetList(string strWhere)
		{
			// strWhere is appended verbatim after WHERE, so it must be a complete SQL condition. A
			// blank or whitespace-only string returns the whole table, and a null strWhere throws
			// at Trim.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM [MonitorItem] ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

        /// <summary>
		/// 获得检测因子
		/// </summary>
		public static DataSet GetItemList()
        {
            // Returns item_id and item_name for every row of Item.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select item_id,item_name ");
            strSql.Append(" FROM [Item] ");
            return DbHelperSQL.Query(strSql.ToString());
        }
        public static DataSet GetItemList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select item_id,item_name ");
            strSql.Append(" FROM [Item] ");
            // Unlike GetList, this check does not trim, so only an exactly empty string skips the
            // WHERE clause.
            if (strWhere != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
		/// 获得检测因子的计量单位
		/// </summary>
		public static DataSet GetItemUnitList(string itemid)
        {
            // Joins DimItemUnit to itemunit on diu_iuid=iu_id and keeps the links for one item, so
            // the result lists the unit IDs and names tied to that item.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select iu_id,iu_name ");
            strSql.Append(" FROM [DimItemUnit],[itemunit] ");
            strSql.Append(" where diu_itemid=@ItemID and diu_iuid=iu_id");
            // The parameter type is inferred from the string value, and a null itemid is sent as
            // DBNull.
            SqlParameter[] parameters = {
					new SqlParameter("@ItemID", (object)itemid ?? DBNull.Value)
					};
            return DbHelperSQL.Query(strSql.ToString(), parameters);
        }

        /// <summary>
		/// 获得自动监测列表
		/// </summary>
		public static DataSet GetMonitorItemList(int itemid)
        {
            // Returns every MonitorItem column for the rows whose MI_ItemID equals itemid.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from MonitorItem");
            strSql.Append(" where MonitorItem.MI_ItemID=@Item_ID");
            SqlParameter[] parameters = {
					new SqlParameter("@Item_ID", SqlDbType.Int,4)
					};
            parameters[0].Value = itemid;
            return DbHelperSQL.Query(strSql.ToString(), parameters);
        }

	}
}
