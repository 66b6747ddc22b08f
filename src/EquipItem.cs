/*
 * Maps rows of the EquipItem table to objects and back; each row links an equipment id and an item
 * id with an address, unit, order number, value range, register settings and protocol version. The
 * two-argument constructor and GetModel read the row for an (Ei_EqID, Ei_ItemID) pair, the
 * item-only constructor reads by item id alone, and Add and Update write the object's current
 * properties back. A typical edit therefore loads a row, changes properties, then calls Update.
 * Exists, Delete and Update also filter on that id pair. Static helpers run counting, lookup and
 * listing queries against EquipItem and the related Equipment, Item and itemunit tables, all
 * through DbHelperSQL.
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
	/// 数据访问类:EquipItem
	/// </summary>
	[Serializable]
	public class EquipItem
	{
		/// <summary>
		/// Leaves every field at its default (zeros and nulls); GetModel starts from such an
		/// instance and fills only the columns that are not NULL.
		/// </summary>
		public EquipItem()
		{}
		#region Model
		private int _ei_eqid;
		private int _ei_itemid;
		private string _ei_addr;
		/// <summary>
		/// Nullable so a row without a unit can be held; Add and Update send DBNull when this has
		/// no value.
		/// </summary>
		private int? _ei_iuid;
		private int _ei_number;
		/// <summary>
		/// Held as decimal here but sent as Float parameters in Add and Update, and read back by
		/// parsing the column's text.
		/// </summary>
		private decimal _ei_minvalue;
		private decimal _ei_maxvalue;
		/// <summary>
		/// Register settings are kept as text, not numbers; Add and Update send them as VarChar
		/// parameters of size 50.
		/// </summary>
		private string _ei_registerup;
		private string _ei_registerlength;
        private int ei_protocalversion;
        /// <summary>
        /// 设备内容
        /// </summary>
        public int Ei_EqID
		{
			set{ _ei_eqid=value;}
			get{return _ei_eqid;}
		}
        /// <summary>
        /// 设备地址
        /// </summary>
        public string Ei_addr
        {
            set { _ei_addr = value; }
            get { return _ei_addr; }
        }
        /// <summary>
        /// 指标id
        /// </summary>
        public int Ei_ItemID
		{
			set{ _ei_itemid=value;}
			get{return _ei_itemid;}
		}
        /// <summary>
        /// Read from the row with Convert.ToInt32 and written as an Int parameter by Add and
        /// Update.
        /// </summary>
        public int Ei_ProtocalVersion
        {
            get { return ei_protocalversion; }
            set { ei_protocalversion = value; }
        }
        /// <summary>
        /// 单位id
        /// </summary>
        public int? Ei_IuID
		{
			set{ _ei_iuid=value;}
			get{return _ei_iuid;}
		}
        /// <summary>
        /// 排序号
        /// </summary>
        public int Ei_Number
		{
			set{ _ei_number=value;}
			get{return _ei_number;}
		}
        /// <summary>
        /// 设备最小值
        /// </summary>
        public decimal Ei_MinValue
		{
			set{ _ei_minvalue=value;}
			get{return _ei_minvalue;}
		}
        /// <summary>
        /// 设备最大值
        /// </summary>
        public decimal Ei_MaxValue
        {
			set{ _ei_maxvalue=value;}
			get{return _ei_maxvalue;}
		}
        /// <summary>
        /// 设备的寄存器地址
        /// </summary>
        public string Ei_RegisterUp
        {
			set{ _ei_registerup=value;}
			get{return _ei_registerup;}
		}
        /// <summary>
        /// 设备指标的读取长度
        /// </summary>
        public string Ei_RegisterLength
        {
			set{ _ei_registerlength=value;}
			get{return _ei_registerlength;}
		}

        /// <summary>
        /// MemberwiseClone makes a shallow copy; every field is a value type, a nullable int or an
        /// immutable string, so changing the copy's properties never changes the original.
        /// </summary>
        public EquipItem Copy()
        {
            return (EquipItem)this.MemberwiseClone();
        }

		#endregion Model

		#region  Method

        /// <summary>
        /// 得到一个对象实体，从EquipItem
        /// </summary>
        public EquipItem(int Ei_EqID, int Ei_ItemID)
        {
            // Loads the row matching both ids into this instance. If no row matches, nothing is
            // assigned and the object keeps its defaults, for example Ei_EqID 0 and Ei_addr null.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select Ei_EqID,Ei_addr,Ei_ItemID,Ei_IuID,Ei_Number,Ei_MinValue,Ei_MaxValue,Ei_RegisterUp,Ei_RegisterLength,Ei_ProtocalVersion ");
			strSql.Append(" FROM [EquipItem] ");
			strSql.Append(" where Ei_EqID=@Ei_EqID and Ei_ItemID=@Ei_ItemID ");
			SqlParameter[] parameters = {
					new SqlParameter("@Ei_EqID", SqlDbType.Int,4),
					new SqlParameter("@Ei_ItemID", SqlDbType.Int,4)			};
            parameters[0].Value = Ei_EqID;
            parameters[1].Value = Ei_ItemID;

			// Only the first row of the first table is read; any further rows are ignored.
			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
                // Each column is copied only when its text is non-empty. A NULL column comes back
                // as DBNull, whose ToString is empty, so that property keeps its default instead
                // of making the parse throw.
                if (ds.Tables[0].Rows[0]["Ei_EqID"] != null && ds.Tables[0].Rows[0]["Ei_EqID"].ToString() != "")
				{
					this.Ei_EqID=int.Parse(ds.Tables[0].Rows[0]["Ei_EqID"].ToString());
				}
                if (ds.Tables[0].Rows[0]["Ei_addr"] != null && ds.Tables[0].Rows[0]["Ei_addr"].ToString() != "")
                {
                    this.Ei_addr = ds.Tables[0].Rows[0]["Ei_addr"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Ei_ItemID"] != null && ds.Tables[0].Rows[0]["Ei_ItemID"].ToString() != "")
                {
                    this.Ei_ItemID = int.Parse(ds.Tables[0].Rows[0]["Ei_ItemID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Ei_IuID"] != null && ds.Tables[0].Rows[0]["Ei_IuID"].ToString() != "")
                {
                    this.Ei_IuID = int.Parse(ds.Tables[0].Rows[0]["Ei_IuID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Ei_Number"] != null && ds.Tables[0].Rows[0]["Ei_Number"].ToString() != "")
                {
                    this.Ei_Number = int.Parse(ds.Tables[0].Rows[0]["Ei_Number"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Ei_MinValue"] != null && ds.Tables[0].Rows[0]["Ei_MinValue"].ToString() != "")
                {
                    // NumberStyles.Float accepts a sign, a decimal point and an exponent, so text
                    // such as "1.5E+2" becomes 150; separators follow the current culture.
                    this.Ei_MinValue = decimal.Parse(ds.Tables[0].Rows[0]["Ei_MinValue"].ToString(), NumberStyles.Float);
                }
                if (ds.Tables[0].Rows[0]["Ei_MaxValue"] != null && ds.Tables[0].Rows[0]["Ei_MaxValue"].ToString() != "")
                {
                    this.Ei_MaxValue = decimal.Parse(ds.Tables[0].Rows[0]["Ei_MaxValue"].ToString(), NumberStyles.Float);
                }
                if (ds.Tables[0].Rows[0]["Ei_RegisterUp"] != null && ds.Tables[0].Rows[0]["Ei_RegisterUp"].ToString() != "")
                {
                    this.Ei_RegisterUp = ds.Tables[0].Rows[0]["Ei_RegisterUp"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Ei_RegisterLength"] != null && ds.Tables[0].Rows[0]["Ei_RegisterLength"].ToString() != "")
                {
                    this.Ei_RegisterLength = ds.Tables[0].Rows[0]["Ei_RegisterLength"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Ei_ProtocalVersion"] != null && ds.Tables[0].Rows[0]["Ei_ProtocalVersion"].ToString() != "")
                {
                    // Convert.ToInt32 on a string parses it like int.Parse, so non-numeric text
                    // still throws here.
                    this.Ei_ProtocalVersion = Convert.ToInt32(ds.Tables[0].Rows[0]["Ei_ProtocalVersion"].ToString());
                }
            }
        }
        /// <summary>
        /// 得到一个对象实体，从EquipItem
        /// </summary>
        public EquipItem(int Ei_ItemID)
        {
            // Same loading as the two-key constructor, but filtered on item id alone. If several
            // equipment rows share the item, only the first row returned is used. The query has no
            // ORDER BY, so which row comes first is not fixed.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select Ei_EqID,Ei_addr,Ei_ItemID,Ei_IuID,Ei_Number,Ei_MinValue,Ei_MaxValue,Ei_RegisterUp,Ei_RegisterLength,Ei_ProtocalVersion ");
            strSql.Append(" FROM [EquipItem] ");
            strSql.Append(" where Ei_ItemID=@Ei_ItemID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Ei_ItemID", SqlDbType.Int,4)			};
            parameters[0].Value = Ei_ItemID;

            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["Ei_EqID"] != null && ds.Tables[0].Rows[0]["Ei_EqID"].ToString() != "")
                {
                    this.Ei_EqID = int.Parse(ds.Tables[0].Rows[0]["Ei_EqID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Ei_addr"] != null && ds.Tables[0].Rows[0]["Ei_addr"].ToString() != "")
                {
                    this.Ei_addr = ds.Tables[0].Rows[0]["Ei_addr"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Ei_ItemID"] != null && ds.Tables[0].Rows[0]["Ei_ItemID"].ToString() != "")
                {
                    this.Ei_ItemID = int.Parse(ds.Tables[0].Rows[0]["Ei_ItemID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Ei_IuID"] != null && ds.Tables[0].Rows[0]["Ei_IuID"].ToString() != "")
                {
                    this.Ei_IuID = int.Parse(ds.Tables[0].Rows[0]["Ei_IuID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Ei_Number"] != null && ds.Tables[0].Rows[0]["Ei_Number"].ToString() != "")
                {
                    this.Ei_Number = int.Parse(ds.Tables[0].Rows[0]["Ei_Number"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Ei_MinValue"] != null && ds.Tables[0].Rows[0]["Ei_MinValue"].ToString() != "")
                {
                    this.Ei_MinValue = decimal.Parse(ds.Tables[0].Rows[0]["Ei_MinValue"].ToString(), NumberStyles.Float);
                }
                if (ds.Tables[0].Rows[0]["Ei_MaxValue"] != null && ds.Tables[0].Rows[0]["Ei_MaxValue"].ToString() != "")
                {
                    this.Ei_MaxValue = decimal.Parse(ds.Tables[0].Rows[0]["Ei_MaxValue"].ToString(), NumberStyles.Float);
                }
                if (ds.Tables[0].Rows[0]["Ei_RegisterUp"] != null && ds.Tables[0].Rows[0]["Ei_RegisterUp"].ToString() != "")
                {
                    this.Ei_RegisterUp = ds.Tables[0].Rows[0]["Ei_RegisterUp"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Ei_RegisterLength"] != null && ds.Tables[0].Rows[0]["Ei_RegisterLength"].ToString() != "")
                {
                    this.Ei_RegisterLength = ds.Tables[0].Rows[0]["Ei_RegisterLength"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Ei_ProtocalVersion"] != null && ds.Tables[0].Rows[0]["Ei_ProtocalVersion"].ToString() != "")
                {
                    this.Ei_ProtocalVersion = Convert.ToInt32(ds.Tables[0].Rows[0]["Ei_ProtocalVersion"].ToString());
                }
            }
        }


		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		// Uses no instance state. It passes column Ei_EqID and table EquipItem to the helper and
		// returns its result unchanged.
		return DbHelperSQL.GetMaxID("Ei_EqID", "EquipItem"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public static bool Exists(int Ei_EqID,int Ei_ItemID)
		{
			// Static, so no instance is needed. The count(1) query is handed to
			// DbHelperSQL.Exists, which turns it into the bool.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from [EquipItem]");
			strSql.Append(" where Ei_EqID=@Ei_EqID and Ei_ItemID=@Ei_ItemID ");
			SqlParameter[] parameters = {
					new SqlParameter("@Ei_EqID", SqlDbType.Int,4),
					new SqlParameter("@Ei_ItemID", SqlDbType.Int,4)			};
			parameters[0].Value = Ei_EqID;
			parameters[1].Value = Ei_ItemID;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add()
		{
			// Inserts all ten properties as one new row. The column list, the value list and the
			// parameter indexes below must stay in the same order, because values are assigned by
			// position in the array.
			StringBuilder strSql=new StringBuilder();
            strSql.Append("insert into [EquipItem] (");
			strSql.Append("Ei_EqID,Ei_addr,Ei_ItemID,Ei_IuID,Ei_Number,Ei_MinValue,Ei_MaxValue,Ei_RegisterUp,Ei_RegisterLength,Ei_ProtocalVersion)");
			strSql.Append(" values (");
			strSql.Append("@Ei_EqID,@Ei_addr,@Ei_ItemID,@Ei_IuID,@Ei_Number,@Ei_MinValue,@Ei_MaxValue,@Ei_RegisterUp,@Ei_RegisterLength,@Ei_ProtocalVersion)");
			SqlParameter[] parameters = {
					new SqlParameter("@Ei_EqID", SqlDbType.Int,4),
                    new SqlParameter("@Ei_addr", SqlDbType.NVarChar,50),
					new SqlParameter("@Ei_ItemID", SqlDbType.Int,4),
					new SqlParameter("@Ei_IuID", SqlDbType.Int,4),
					new SqlParameter("@Ei_Number", SqlDbType.Int,4),
					new SqlParameter("@Ei_MinValue", SqlDbType.Float,8),
					new SqlParameter("@Ei_MaxValue", SqlDbType.Float,8),
					new SqlParameter("@Ei_RegisterUp", SqlDbType.VarChar,50),
					new SqlParameter("@Ei_RegisterLength", SqlDbType.VarChar,50),
                    new SqlParameter("@Ei_ProtocalVersion",SqlDbType.Int,4)};

			parameters[0].Value = Ei_EqID;
            parameters[1].Value = Ei_addr;
            parameters[2].Value = Ei_ItemID;
            // Casting to object first lets ?? swap a null unit id for DBNull.Value. ADO.NET treats
            // a parameter whose Value is plain null as not supplied, while DBNull writes SQL NULL.
            parameters[3].Value = (object)Ei_IuID ?? DBNull.Value;
            parameters[4].Value = Ei_Number;
            parameters[5].Value = Ei_MinValue;
            parameters[6].Value = Ei_MaxValue;
            parameters[7].Value = Ei_RegisterUp;
            parameters[8].Value = Ei_RegisterLength;
            parameters[9].Value = Ei_ProtocalVersion;
			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(int  itemId)
		{
			// Rewrites every column except Ei_EqID for the row keyed by this object's current ids,
			// and can also move the row to a new item id.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [EquipItem] set ");
			strSql.Append("Ei_ItemID=@ItemID,");
            strSql.Append("Ei_addr=@Ei_addr,");
			strSql.Append("Ei_IuID=@Ei_IuID,");
			strSql.Append("Ei_Number=@Ei_Number,");
			strSql.Append("Ei_MinValue=@Ei_MinValue,");
			strSql.Append("Ei_MaxValue=@Ei_MaxValue,");
			strSql.Append("Ei_RegisterUp=@Ei_RegisterUp,");
			strSql.Append("Ei_RegisterLength=@Ei_RegisterLength,");
            strSql.Append("Ei_ProtocalVersion=@Ei_ProtocalVersion");
			// The WHERE clause uses the object's current Ei_EqID and Ei_ItemID, while SET writes
			// itemId into Ei_ItemID. For example, with Ei_EqID 3 and Ei_ItemID 7, Update(9) turns
			// row (3,7) into (3,9). Passing the current Ei_ItemID keeps the key unchanged.
			strSql.Append(" where Ei_EqID=@Ei_EqID and Ei_ItemID=@Ei_ItemID ");
			// SqlClient binds parameters by name, so this order only has to match the index
			// assignments below, not the order in the SQL text.
			SqlParameter[] parameters = {
					new SqlParameter("@ItemID", SqlDbType.Int,4),
					new SqlParameter("@Ei_addr", SqlDbType.NVarChar,50),
					new SqlParameter("@Ei_IuID", SqlDbType.Int,4),
					new SqlParameter("@Ei_Number", SqlDbType.Int,4),
					new SqlParameter("@Ei_MinValue", SqlDbType.Float,8),
					new SqlParameter("@Ei_MaxValue", SqlDbType.Float,8),
					new SqlParameter("@Ei_RegisterUp", SqlDbType.VarChar,50),
					new SqlParameter("@Ei_RegisterLength", SqlDbType.VarChar,50),
                    new SqlParameter("@Ei_EqID", SqlDbType.Int,4),
					new SqlParameter("@Ei_ProtocalVersion", SqlDbType.Int,4),
					new SqlParameter("@Ei_ItemID", SqlDbType.Int,4)};
            parameters[0].Value = itemId;
		    parameters[1].Value = Ei_addr;
			parameters[2].Value = (object)Ei_IuID ?? DBNull.Value;
			parameters[3].Value = Ei_Number;
			parameters[4].Value = Ei_MinValue;
			parameters[5].Value = Ei_MaxValue;
			parameters[6].Value = Ei_RegisterUp;
			parameters[7].Value = Ei_RegisterLength;
            parameters[8].Value = Ei_EqID;
            parameters[9].Value = Ei_ProtocalVersion;
            parameters[10].Value = Ei_ItemID;
            // True when the helper reports at least one affected row. False means no row had this
            // object's id pair, and nothing was written.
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
		/// 删除一条数据
		/// </summary>
		public static bool Delete(int Ei_EqID,int Ei_ItemID)
		{
			
			// Static delete by the id pair. It returns true when at least one row was removed and
			// false when none matched.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from [EquipItem] ");
			strSql.Append(" where Ei_EqID=@Ei_EqID and Ei_ItemID=@Ei_ItemID ");
			SqlParameter[] parameters = {
					new SqlParameter("@Ei_EqID", SqlDbType.Int,4),
					new SqlParameter("@Ei_ItemID", SqlDbType.Int,4)			};
			parameters[0].Value = Ei_EqID;
			parameters[1].Value = Ei_ItemID;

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
		public static DBUtility.EquipItem GetModel(int Ei_EqID,int Ei_ItemID)
		{
			
			// Same query and column-by-column mapping as the two-key constructor, but the result
			// goes into a fresh instance. When no row matches, a default-valued object is
			// returned, not null.
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select Ei_EqID,Ei_addr,Ei_ItemID,Ei_IuID,Ei_Number,Ei_MinValue,Ei_MaxValue,Ei_RegisterUp,Ei_RegisterLength,Ei_ProtocalVersion ");
			strSql.Append(" FROM [EquipItem] ");
			strSql.Append(" where Ei_EqID=@Ei_EqID and Ei_ItemID=@Ei_ItemID ");
			SqlParameter[] parameters = {
					new SqlParameter("@Ei_EqID", SqlDbType.Int,4),
					new SqlParameter("@Ei_ItemID", SqlDbType.Int,4)			};
			parameters[0].Value = Ei_EqID;
			parameters[1].Value = Ei_ItemID;

			DBUtility.EquipItem model=new DBUtility.EquipItem();
			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				if(ds.Tables[0].Rows[0]["Ei_EqID"]!=null && ds.Tables[0].Rows[0]["Ei_EqID"].ToString()!="")
				{
					model.Ei_EqID=int.Parse(ds.Tables[0].Rows[0]["Ei_EqID"].ToString());
				}
                if (ds.Tables[0].Rows[0]["Ei_addr"] != null && ds.Tables[0].Rows[0]["Ei_addr"].ToString() != "")
                {
                    model.Ei_addr = ds.Tables[0].Rows[0]["Ei_addr"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Ei_ItemID"] != null && ds.Tables[0].Rows[0]["Ei_ItemID"].ToString() != "")
                {
                    model.Ei_ItemID = int.Parse(ds.Tables[0].Rows[0]["Ei_ItemID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Ei_IuID"] != null && ds.Tables[0].Rows[0]["Ei_IuID"].ToString() != "")
                {
                    model.Ei_IuID = int.Parse(ds.Tables[0].Rows[0]["Ei_IuID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Ei_Number"] != null && ds.Tables[0].Rows[0]["Ei_Number"].ToString() != "")
                {
                    model.Ei_Number = int.Parse(ds.Tables[0].Rows[0]["Ei_Number"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Ei_MinValue"] != null && ds.Tables[0].Rows[0]["Ei_MinValue"].ToString() != "")
                {
                    model.Ei_MinValue = decimal.Parse(ds.Tables[0].Rows[0]["Ei_MinValue"].ToString(), NumberStyles.Float);
                }
                if (ds.Tables[0].Rows[0]["Ei_MaxValue"] != null && ds.Tables[0].Rows[0]["Ei_MaxValue"].ToString() != "")
                {
                    model.Ei_MaxValue = decimal.Parse(ds.Tables[0].Rows[0]["Ei_MaxValue"].ToString(), NumberStyles.Float);
                }
                if (ds.Tables[0].Rows[0]["Ei_RegisterUp"] != null && ds.Tables[0].Rows[0]["Ei_RegisterUp"].ToString() != "")
                {
                    model.Ei_RegisterUp = ds.Tables[0].Rows[0]["Ei_RegisterUp"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Ei_RegisterLength"] != null && ds.Tables[0].Rows[0]["Ei_RegisterLength"].ToString() != "")
                {
                    model.Ei_RegisterLength = ds.Tables[0].Rows[0]["Ei_RegisterLength"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Ei_ProtocalVersion"] != null && ds.Tables[0].Rows[0]["Ei_ProtocalVersion"].ToString() != "")
                {
                    model.Ei_ProtocalVersion = Convert.ToInt32(ds.Tables[0].Rows[0]["Ei_ProtocalVersion"].ToString());
                }
            }
			return model;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public static DataSet GetList(string strWhere)
		{
			// strWhere is appended verbatim after WHERE, so it must be a complete SQL condition.
			// An empty or whitespace-only string returns every row, and a null string throws on
			// Trim.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM [EquipItem] ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}
		/// <summary>
		/// 获得某设备的指标信息
		/// </summary>
		public static DataSet GetItemConfigList(string eqid)
        {
			StringBuilder strSql=new StringBuilder();
            // Returns one display row per configured item of an equipment, joining Equipment and
            // Item to EquipItem through the two WHERE equalities.
            strSql.Append("select eq_name,ei_addr,item_name,ei_number,ei_minvalue,ei_maxvalue,ei_registerup,ei_registerlength,item_id,");
			// iu_name is an empty string when the row has no unit id; otherwise it is looked up in
			// itemunit by Ei_IuID.
			strSql.Append("iu_name=case when Ei_IuID is null then '' else (select iu_name from itemunit where iu_id=ei_iuid) end,");
            strSql.Append("Ei_ProtocalVersion ");
			strSql.Append(" from Equipment,EquipItem,Item");
			strSql.Append(" where Ei_EqID=Eq_ID and Ei_ItemID=Item_ID ");
            // Sorting by ei_number gives the same item order as GetDeviceItem.
            strSql.Append(" and  Eq_ID=@Eq_ID order by ei_number");
            SqlParameter[] parameters = {
					new SqlParameter("@Eq_ID", SqlDbType.VarChar,50)			};
            // The id is sent as VarChar. A null eqid becomes DBNull, and Eq_ID = NULL is never
            // true in SQL, so that call returns no rows.
            parameters[0].Value = (object)eqid ?? DBNull.Value;
			return DbHelperSQL.Query(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 获得某设备的指标数量
		/// </summary>
		public static int GetEquipItemNumer(int eqid)
		{
			// Counts EquipItem rows for the equipment. The integer id is written straight into the
			// SQL text, and the scalar result is parsed from its string form.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(*) ");
			strSql.Append(" FROM [EquipItem] ");
			strSql.Append(" where ei_eqid="+eqid);
			return int.Parse(DbHelperSQL.GetSingle(strSql.ToString()).ToString());
		}
		/// <summary>
		/// 查询设备某个排序号的itemid
		/// </summary>
		public static int GetItemIdByNumber(int eqid,int number)
		{
			// Looks up the item at a given order position, e.g. eqid 3 and number 2 returns the
			// Ei_ItemID of the row where Ei_Number is 2.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ei_itemid ");
			strSql.Append(" FROM [EquipItem] ");
			strSql.Append(" where ei_eqid="+eqid+" and ei_number="+number);
			// When the helper yields null, treated as no matching row, the method returns 0.
			object obj=DbHelperSQL.GetSingle(strSql.ToString()); 
			if(obj==null)
			{
				return 0;
			}
			else
			{
				// A direct (int) cast only unboxes a boxed Int32, so this relies on ei_itemid
				// coming back as an int column.
				return (int)obj;
			}
		}

		/// <summary>
		/// 查询某个itemunit的unit名
		/// </summary>
		public static string GetItemUnitName(int unitId)
		{
			// Reads iu_name for one unit id as text, by the same lookup GetItemConfigList does in
			// its subquery.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select iu_name ");
			strSql.Append(" FROM [itemunit] ");
			strSql.Append(" where  iu_id="+unitId);
			return DbHelperSQL.GetSingle(strSql.ToString()).ToString();
		}

		/// <summary>
		/// 获得某设备某指标的配置记录
		/// </summary>
		public static DataSet GetEquipItemData(int itemId,int eqid)
		{
			// Returns the raw row for the pair as a DataSet with all columns, where GetModel maps
			// the same row onto an object.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM [EquipItem] ");
			strSql.Append(" where  Ei_ItemID="+itemId);
			strSql.Append(" and Ei_EqID="+eqid);

			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 通过itemid获取itemname
		/// </summary>
		public static string GetItemName(int itemid)
		{
			// Reads item_name from the item table for one id and returns its string form.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select item_name ");
			strSql.Append(" FROM [item] ");
			strSql.Append(" where  item_id="+itemid);
			return DbHelperSQL.GetSingle(strSql.ToString()).ToString();
		}

        /// <summary>
        /// 通过eqid获得设备地址的方法
        /// </summary>
        public static DataSet GetDeviceSiple(int eqid)
        {
            StringBuilder strSql = new StringBuilder();
            // distinct lists each address once, even when several items of the equipment share it.
            strSql.Append("select distinct ei_addr from [EquipItem] where ei_eqid=" + eqid );

            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 通过eqid获得所有指标的方法
        /// </summary>
        public static DataSet GetDeviceItem(int eqid)
        {
            StringBuilder strSql = new StringBuilder();
            // All item rows of one equipment, ordered by their order number.
            strSql.Append("select * from [EquipItem] where ei_eqid=" + eqid+" order by Ei_Number ");

            return DbHelperSQL.Query(strSql.ToString());
        }
        /// <summary>
        /// 获得所有符合条件的记录数
        /// </summary>
        public static int GetDevice_Two(int eqid, string address)
        {
            StringBuilder strSql = new StringBuilder();
            // A null address is treated as empty text, and each apostrophe is doubled so it stays
            // inside the string literal; for example, a'b is sent as 'a''b'.
            strSql.Append("select count([Ei_addr]) from [EquipItem] where ei_eqid=" + eqid + " and ei_addr='" + (address ?? "").Replace("'", "''") + "'" );
            DataSet result = DbHelperSQL.Query(strSql.ToString());
            // The count query runs once as a DataSet to check for a row and again through
            // GetSingle to read the number. A COUNT query returns one row even when nothing
            // matches, in which case the value read is 0.
            if (result.Tables[0].Rows.Count > 0)
            {
                return int.Parse(DbHelperSQL.GetSingle(strSql.ToString()).ToString());
            }
            else
            {
                return -1;
            }
            
        }
		#endregion  Method
	}
}
