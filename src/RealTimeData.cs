/*
 * Maps rows of the RealTimeData table, keyed by the integer Rd_ID, to objects and back, and reads
 * a few related views of the same data. Instance state is plain fields behind properties. The
 * loading constructor, GetModel, GetItemLastModel and GetItemModelByIDAndDate each run a
 * parameterised select and copy the first row's non-empty columns onto an object. Add, AddMinData
 * and Update send the current property values as parameters, and every query goes through the
 * static DbHelperSQL helper. The GetDataList overloads first read the configured item list, then
 * build a pivot query that turns one row per item reading into one row per timestamp with a column
 * per item, and either run it whole or hand it to the helper's paging.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;

namespace DBUtility
{
    /// <summary>
    /// 实时数据表
    /// </summary>
    [Serializable]
    public class RealTimeData
    {
        /// <summary>
        /// Primary key of the row. The loaders set it and Update's where clause uses it, but Add
        /// neither sends it nor writes the returned identity back into it.
        /// </summary>
        private int _rd_id;
        private int _rd_itemid;
        private DateTime _rd_datetime;
        /// <summary>
        /// Held as double and sent as SqlDbType.Float; GetLastResultByItem and GetItemLastValue
        /// narrow the same column to float when reading.
        /// </summary>
        private double _rd_data;
        /// <summary>
        /// Sent as a VarChar parameter declared with size 2; GetLastResultByItem parses this text
        /// by name or number into EN_DataFlag.
        /// </summary>
        private string _rd_flag;
        /// <summary>
        /// Written to both tables as an int; this class only copies it to and from the row.
        /// </summary>
        private int _rd_upload;
        /// <summary>
        /// Declared as a two-character VarChar parameter, like the flag.
        /// </summary>
        private string _rd_channel;
        /// <summary>
        /// Starts as a 32-character string matching the VarChar(32) parameter, so Add and Update
        /// have a value to send when nobody sets it. The loaders overwrite it only when the column
        /// is non-empty.
        /// </summary>
        private string _measureGuid = "00000000000000000000000000000000";
        /// <summary>
        /// Both enums are stored as ints. Add and Update cast them with (int), and the loaders
        /// convert the column with Convert.ToInt32 and cast back, so any int round-trips even if it
        /// names no enum member.
        /// </summary>
        private DBUtility.OrderFromEn _orderFrom;
        private DBUtility.ActionToDoEn _actionTodo;

        /// <summary>
        /// Leaves every field at its default so the static loaders can fill it, or callers can set
        /// properties before Add.
        /// </summary>
        public RealTimeData()
        { }

        /// <summary>
        /// 监测过程ID
        /// </summary>
        public string MeasureGuid
        {
            get
            {
                return this._measureGuid;
            }
            set
            {
                this._measureGuid = value;
            }
        }

        /// <summary>
        /// 数据来源
        /// </summary>
        public OrderFromEn OrderFrom
        {
            get
            {
                return this._orderFrom;
            }

            set
            {
                this._orderFrom = value;
            }
        }

        /// <summary>
        /// 用户操作
        /// </summary>
        public ActionToDoEn ActionToDo
        {
            get
            {
                return this._actionTodo;
            }

            set
            {
                this._actionTodo = value;
            }
        }

        public int Rd_ID
        {
            set { _rd_id = value; }
            get { return _rd_id; }
        }

        /// <summary>
        /// 参数ID
        /// </summary>
        public int Rd_ItemID
        {
            set { _rd_itemid = value; }
            get { return _rd_itemid; }
        }

        /// <summary>
        /// 检测时间
        /// </summary>
        public DateTime Rd_DateTime
        {
            set { _rd_datetime = value; }
            get { return _rd_datetime; }
        }

        /// <summary>
        /// 参数数据
        /// </summary>
        public double Rd_Data
        {
            set { _rd_data = value; }
            get { return _rd_data; }
        }

        /// <summary>
        /// 质控标识
        /// </summary>
        public string Rd_Flag
        {
            set { _rd_flag = value; }
            get { return _rd_flag; }
        }

        public int Rd_Upload
        {
            set { _rd_upload = value; }
            get { return _rd_upload; }
        }

        /// <summary>
        /// 采集通道
        /// </summary>
        public string Rd_Channel
        {
            set { _rd_channel = value; }
            get { return _rd_channel; }
        }

        /// <summary>
        /// Loads the record with the given key into this new instance. When no row matches, nothing
        /// is set and the object keeps its defaults rather than throwing.
        /// </summary>
        public RealTimeData(int Rd_ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select Rd_ID,Rd_ItemID,Rd_DateTime,Rd_Data,Rd_Flag,Rd_Upload,Rd_Channel,MeasureGuid,OrderFrom,ActionToDo ");
            strSql.Append(" FROM [RealTimeData] ");
            strSql.Append(" where Rd_ID=@Rd_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Rd_ID", SqlDbType.Int,4)			};
            parameters[0].Value = Rd_ID;

            // Indexes Tables[0] without a check, so it relies on the helper returning a DataSet
            // that holds one table.
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A SQL NULL arrives as DBNull, whose ToString() is empty, so the empty-string
                // test is what skips null columns. Every column below follows this pattern,
                // parsing the text form back into the property type.
                if (ds.Tables[0].Rows[0]["Rd_ID"] != null && ds.Tables[0].Rows[0]["Rd_ID"].ToString() != "")
                {
                    this.Rd_ID = int.Parse(ds.Tables[0].Rows[0]["Rd_ID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Rd_ItemID"] != null && ds.Tables[0].Rows[0]["Rd_ItemID"].ToString() != "")
                {
                    this.Rd_ItemID = int.Parse(ds.Tables[0].Rows[0]["Rd_ItemID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Rd_DateTime"] != null && ds.Tables[0].Rows[0]["Rd_DateTime"].ToString() != "")
                {
                    // DateTime.Parse reads back the text that ToString produced, so formatting and
                    // parsing both use the current culture.
                    this.Rd_DateTime = DateTime.Parse(ds.Tables[0].Rows[0]["Rd_DateTime"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Rd_Data"] != null && ds.Tables[0].Rows[0]["Rd_Data"].ToString() != "")
                {
                    // The double round-trips through culture-formatted text, just like the date
                    // above.
                    this.Rd_Data = double.Parse(ds.Tables[0].Rows[0]["Rd_Data"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Rd_Flag"] != null && ds.Tables[0].Rows[0]["Rd_Flag"].ToString() != "")
                {
                    this.Rd_Flag = ds.Tables[0].Rows[0]["Rd_Flag"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Rd_Upload"] != null && ds.Tables[0].Rows[0]["Rd_Upload"].ToString() != "")
                {
                    this.Rd_Upload = int.Parse(ds.Tables[0].Rows[0]["Rd_Upload"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Rd_Channel"] != null && ds.Tables[0].Rows[0]["Rd_Channel"].ToString() != "")
                {
                    this.Rd_Channel = ds.Tables[0].Rows[0]["Rd_Channel"].ToString();
                }
                if (ds.Tables[0].Rows[0]["MeasureGuid"] != null && ds.Tables[0].Rows[0]["MeasureGuid"].ToString() != "")
                {
                    this.MeasureGuid = ds.Tables[0].Rows[0]["MeasureGuid"].ToString();
                }
                if (ds.Tables[0].Rows[0]["OrderFrom"] != null && ds.Tables[0].Rows[0]["OrderFrom"].ToString() != "")
                {
                    // Converts the column value directly instead of parsing its text, then casts
                    // the int to the enum.
                    this.OrderFrom = (OrderFromEn)Convert.ToInt32(ds.Tables[0].Rows[0]["OrderFrom"]);
                }
                if (ds.Tables[0].Rows[0]["ActionToDo"] != null && ds.Tables[0].Rows[0]["ActionToDo"].ToString() != "")
                {
                    this.ActionToDo = (ActionToDoEn)Convert.ToInt32(ds.Tables[0].Rows[0]["ActionToDo"]);
                }
            }
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public static bool Exists(int Rd_ID)
        {
            // Counts rows matching the key and leaves the true/false decision to
            // DbHelperSQL.Exists.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from [RealTimeData]");
            strSql.Append(" where Rd_ID=@Rd_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Rd_ID", SqlDbType.Int,4)			};
            parameters[0].Value = Rd_ID;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 根据参数获取最后检测数据
        /// </summary>
        public static DisplayDataResult GetLastResultByItem(int itemid)
        {
            // Returns null both when the item has no reading and when anything in the block
            // throws. Examples are a flag string that names no EN_DataFlag member, or a NULL
            // numeric column that Convert cannot turn into a number.
            try
            {
                SqlParameter[] parameters = {
					new SqlParameter("@Rd_ItemID", SqlDbType.Int,4)			};
                parameters[0].Value = itemid;
                // Selects the newest row by Rd_DateTime for the item. Rd_Upload and Rd_Channel are
                // not selected because the result object is not given them here.
                DataSet ds = DbHelperSQL.Query("Select top 1 Rd_DateTime,Rd_Data,Rd_Flag,MeasureGuid,OrderFrom,ActionToDo from RealTimeData where Rd_ItemID=@Rd_ItemID order by Rd_DateTime desc", parameters);
                // Requires exactly one table and one row; with top 1, zero rows is the only other
                // outcome.
                if (ds != null && ds.Tables.Count == 1 && ds.Tables[0].Rows.Count == 1)
                {
                    DisplayDataResult result = new DisplayDataResult();
                    result.ItemID = itemid;
                    // Narrows the stored double to float, so digits beyond about seven significant
                    // places are lost; for example, 1.23456789 becomes about 1.234568.
                    result.Data = Convert.ToSingle(ds.Tables[0].Rows[0]["Rd_Data"]);
                    result.DataTime = Convert.ToDateTime(ds.Tables[0].Rows[0]["Rd_DateTime"]);
                    string dataFlag = Convert.ToString(ds.Tables[0].Rows[0]["Rd_Flag"]);
                    // Enum.Parse accepts a member name or a numeric string and throws on anything
                    // else, including an empty string from a NULL flag; the exception lands in the
                    // catch.
                    result.DataFlag = (EN_DataFlag)Enum.Parse(typeof(EN_DataFlag), dataFlag);
                    result.MeasureGuid = Convert.ToString(ds.Tables[0].Rows[0]["MeasureGuid"]);
                    result.ActionToDo = (ActionToDoEn)Convert.ToInt32(ds.Tables[0].Rows[0]["ActionToDo"]);
                    result.OrderFrom = (OrderFromEn)Convert.ToInt32(ds.Tables[0].Rows[0]["OrderFrom"]);
                    return result;
                }
                else
                    return null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add()
        {
            // Inserts every column except the identity key, and appends select @@IDENTITY so the
            // same batch returns the new key.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into [RealTimeData] (");
            strSql.Append("Rd_ItemID,Rd_DateTime,Rd_Data,Rd_Flag,Rd_Upload,Rd_Channel,MeasureGuid,OrderFrom,ActionToDo)");
            strSql.Append(" values (");
            strSql.Append("@Rd_ItemID,@Rd_DateTime,@Rd_Data,@Rd_Flag,@Rd_Upload,@Rd_Channel,@MeasureGuid,@OrderFrom,@ActionToDo)");
            // @@IDENTITY is the last identity value created in the session, so an identity insert
            // done by a trigger would change what comes back.
            strSql.Append(";select @@IDENTITY");
            SqlParameter[] parameters = {
					new SqlParameter("@Rd_ItemID", SqlDbType.Int,4),
					new SqlParameter("@Rd_DateTime", SqlDbType.DateTime),
					new SqlParameter("@Rd_Data", SqlDbType.Float,8),
					new SqlParameter("@Rd_Flag", SqlDbType.VarChar,2),
					new SqlParameter("@Rd_Upload", SqlDbType.Int,4),
					new SqlParameter("@Rd_Channel", SqlDbType.VarChar,2),
                    new SqlParameter("@MeasureGuid",SqlDbType.VarChar,32),
                    new SqlParameter("@OrderFrom",SqlDbType.Int,4),
                    new SqlParameter("@ActionToDo",SqlDbType.Int,4)
                                        };
            // The index assignments must stay aligned with the array above, which lists the
            // parameters in the same order as the column list.
            parameters[0].Value = Rd_ItemID;
            parameters[1].Value = Rd_DateTime;
            parameters[2].Value = Rd_Data;
            parameters[3].Value = Rd_Flag;
            parameters[4].Value = Rd_Upload;
            parameters[5].Value = Rd_Channel;
            parameters[6].Value = MeasureGuid;
            // The enums are cast to int so their values bind to the Int parameters.
            parameters[7].Value = (int)OrderFrom;
            parameters[8].Value = (int)ActionToDo;

            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            // A null result gives 0; otherwise the identity is converted to int and returned, but
            // not stored in Rd_ID.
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
        /// 增加一条分钟数据,表名不为RealTimeData,为RealTimeData_Min
        /// </summary>
        public int AddMinData()
        {
            // Writes the same six measurement columns to RealTimeData_Min. MeasureGuid, OrderFrom
            // and ActionToDo are not stored there, so this insert ignores those properties.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into [RealTimeData_Min] (");
            strSql.Append("Rd_ItemID,Rd_DateTime,Rd_Data,Rd_Flag,Rd_Upload,Rd_Channel)");
            strSql.Append(" values (");
            strSql.Append("@Rd_ItemID,@Rd_DateTime,@Rd_Data,@Rd_Flag,@Rd_Upload,@Rd_Channel)");
            strSql.Append(";select @@IDENTITY");
            SqlParameter[] parameters = {
					new SqlParameter("@Rd_ItemID", SqlDbType.Int,4),
					new SqlParameter("@Rd_DateTime", SqlDbType.DateTime),
					new SqlParameter("@Rd_Data", SqlDbType.Float,8),
					new SqlParameter("@Rd_Flag", SqlDbType.VarChar,2),
					new SqlParameter("@Rd_Upload", SqlDbType.Int,4),
					new SqlParameter("@Rd_Channel", SqlDbType.VarChar,2)};
            parameters[0].Value = Rd_ItemID;
            parameters[1].Value = Rd_DateTime;
            parameters[2].Value = Rd_Data;
            parameters[3].Value = Rd_Flag;
            parameters[4].Value = Rd_Upload;
            parameters[5].Value = Rd_Channel;

            // Uses the same rule as Add: 0 when the helper returns null, otherwise the converted
            // identity.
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
            // Overwrites every column of the row whose key equals Rd_ID with the current property
            // values. The object must therefore be loaded, or have all its properties set, before
            // the call; otherwise those columns receive default values.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [RealTimeData] set ");
            strSql.Append("Rd_ItemID=@Rd_ItemID,");
            strSql.Append("Rd_DateTime=@Rd_DateTime,");
            strSql.Append("Rd_Data=@Rd_Data,");
            strSql.Append("Rd_Flag=@Rd_Flag,");
            strSql.Append("Rd_Upload=@Rd_Upload,");
            strSql.Append("Rd_Channel=@Rd_Channel,");
            strSql.Append("MeasureGuid=@MeasureGuid,");
            strSql.Append("OrderFrom=@OrderFrom,");
            strSql.Append("ActionToDo=@ActionToDo");
            strSql.Append(" where Rd_ID=@Rd_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Rd_ItemID", SqlDbType.Int,4),
					new SqlParameter("@Rd_DateTime", SqlDbType.DateTime),
					new SqlParameter("@Rd_Data", SqlDbType.Float,8),
					new SqlParameter("@Rd_Flag", SqlDbType.VarChar,2),
					new SqlParameter("@Rd_Upload", SqlDbType.Int,4),
					new SqlParameter("@Rd_Channel", SqlDbType.VarChar,2),
                    new SqlParameter("@MeasureGuid", SqlDbType.VarChar,32),
                    new SqlParameter("@OrderFrom",SqlDbType.Int,4),
                    new SqlParameter("@ActionToDo",SqlDbType.Int,4),
					new SqlParameter("@Rd_ID", SqlDbType.Int,4)};
            parameters[0].Value = Rd_ItemID;
            parameters[1].Value = Rd_DateTime;
            parameters[2].Value = Rd_Data;
            parameters[3].Value = Rd_Flag;
            parameters[4].Value = Rd_Upload;
            parameters[5].Value = Rd_Channel;
            parameters[6].Value = MeasureGuid;
            parameters[7].Value = (int)OrderFrom;
            parameters[8].Value = (int)ActionToDo;
            // The key is bound last for the where clause; parameters match by name, so their array
            // position only has to agree with these index assignments.
            parameters[9].Value = Rd_ID;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            // Returns true when at least one row changed, which happens only if a row with this
            // Rd_ID exists.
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
        public static bool Delete(int Rd_ID)
        {
            // Deletes by key and returns false when no row had that key.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from [RealTimeData] ");
            strSql.Append(" where Rd_ID=@Rd_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Rd_ID", SqlDbType.Int,4)			};
            parameters[0].Value = Rd_ID;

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
        /// 获取参数最新值（不判断状态）
        /// </summary>
        public static float GetItemLastValue(int itemid)
        {
            // Fetches the latest rd_data for the item by Rd_DateTime, whatever its flag.
            string sql = "Select top 1 rd_data from RealTimeData where Rd_ItemID=@Rd_ItemID order by Rd_DateTime desc";
            SqlParameter[] parameters = {
					new SqlParameter("@Rd_ItemID", SqlDbType.Int,4)			};
            parameters[0].Value = itemid;
            object obj = DbHelperSQL.GetSingle(sql, parameters);
            // When the helper gives back null, the method returns float.MinValue as a sentinel, so
            // callers must test against that value rather than 0.
            if (obj != null)
            {
                return Convert.ToSingle(obj);
            }
            else
                return float.MinValue;
        }

        /// <summary>
        /// 获取指定ItemID最近一条RealTimeData.
        /// </summary>
        public static RealTimeData GetItemLastModel(int ItemID)
        {
            // Copies columns exactly as GetModel does but picks the newest row for the item. When
            // the item has no rows it returns a default-valued object, never null.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select top 1 Rd_ID,Rd_ItemID,Rd_DateTime,Rd_Data,Rd_Flag,Rd_Upload,Rd_Channel,MeasureGuid,OrderFrom,ActionToDo ");
            strSql.Append(" FROM [RealTimeData] ");
            strSql.Append(" where Rd_ItemID=@Rd_ItemID order by  Rd_DateTime desc ");
            SqlParameter[] parameters = {
					new SqlParameter("@Rd_ItemID", SqlDbType.Int,4)			};
            parameters[0].Value = ItemID;

            RealTimeData model = new RealTimeData();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["Rd_ID"] != null && ds.Tables[0].Rows[0]["Rd_ID"].ToString() != "")
                {
                    model.Rd_ID = int.Parse(ds.Tables[0].Rows[0]["Rd_ID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Rd_ItemID"] != null && ds.Tables[0].Rows[0]["Rd_ItemID"].ToString() != "")
                {
                    model.Rd_ItemID = int.Parse(ds.Tables[0].Rows[0]["Rd_ItemID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Rd_DateTime"] != null && ds.Tables[0].Rows[0]["Rd_DateTime"].ToString() != "")
                {
                    model.Rd_DateTime = DateTime.Parse(ds.Tables[0].Rows[0]["Rd_DateTime"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Rd_Data"] != null && ds.Tables[0].Rows[0]["Rd_Data"].ToString() != "")
                {
                    model.Rd_Data = double.Parse(ds.Tables[0].Rows[0]["Rd_Data"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Rd_Flag"] != null && ds.Tables[0].Rows[0]["Rd_Flag"].ToString() != "")
                {
                    model.Rd_Flag = ds.Tables[0].Rows[0]["Rd_Flag"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Rd_Upload"] != null && ds.Tables[0].Rows[0]["Rd_Upload"].ToString() != "")
                {
                    model.Rd_Upload = int.Parse(ds.Tables[0].Rows[0]["Rd_Upload"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Rd_Channel"] != null && ds.Tables[0].Rows[0]["Rd_Channel"].ToString() != "")
                {
                    model.Rd_Channel = ds.Tables[0].Rows[0]["Rd_Channel"].ToString();
                }
                if (ds.Tables[0].Rows[0]["MeasureGuid"] != null && ds.Tables[0].Rows[0]["MeasureGuid"].ToString() != "")
                {
                    model.MeasureGuid = ds.Tables[0].Rows[0]["MeasureGuid"].ToString();
                }
                if (ds.Tables[0].Rows[0]["OrderFrom"] != null && ds.Tables[0].Rows[0]["OrderFrom"].ToString() != "")
                {
                    model.OrderFrom = (OrderFromEn)Convert.ToInt32(ds.Tables[0].Rows[0]["OrderFrom"]);
                }
                if (ds.Tables[0].Rows[0]["ActionToDo"] != null && ds.Tables[0].Rows[0]["ActionToDo"].ToString() != "")
                {
                    model.ActionToDo = (ActionToDoEn)Convert.ToInt32(ds.Tables[0].Rows[0]["ActionToDo"]);
                }
            }
            return model;
        }

        /// <summary>
        /// 获取指定ItemID在指定时间的一条RealTimeData.
        /// </summary>
        public static RealTimeData GetItemModelByIDAndDate(int ItemID,DateTime dt)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select top 1 Rd_ID,Rd_ItemID,Rd_DateTime,Rd_Data,Rd_Flag,Rd_Upload,Rd_Channel,MeasureGuid,OrderFrom,ActionToDo ");
            strSql.Append(" FROM [RealTimeData] ");
            strSql.Append(" where Rd_ItemID=@Rd_ItemID and rd_datetime = @Rd_DateTime order by  Rd_DateTime desc ");
            SqlParameter[] parameters = {
					new SqlParameter("@Rd_ItemID", SqlDbType.Int,4),
					new SqlParameter("@Rd_DateTime", SqlDbType.DateTime)			};
            parameters[0].Value = ItemID;
            // Drops the sub-second part of the time so the equality test can match a value stored
            // at whole seconds; for example, 10:15:30.742 becomes 10:15:30.000. A stored value
            // that keeps milliseconds will not match.
            parameters[1].Value = dt.AddTicks(-(dt.Ticks % TimeSpan.TicksPerSecond));

            // Returns a default-valued object, never null, when no row has that item and time.
            RealTimeData model = new RealTimeData();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["Rd_ID"] != null && ds.Tables[0].Rows[0]["Rd_ID"].ToString() != "")
                {
                    model.Rd_ID = int.Parse(ds.Tables[0].Rows[0]["Rd_ID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Rd_ItemID"] != null && ds.Tables[0].Rows[0]["Rd_ItemID"].ToString() != "")
                {
                    model.Rd_ItemID = int.Parse(ds.Tables[0].Rows[0]["Rd_ItemID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Rd_DateTime"] != null && ds.Tables[0].Rows[0]["Rd_DateTime"].ToString() != "")
                {
                    model.Rd_DateTime = DateTime.Parse(ds.Tables[0].Rows[0]["Rd_DateTime"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Rd_Data"] != null && ds.Tables[0].Rows[0]["Rd_Data"].ToString() != "")
                {
                    model.Rd_Data = double.Parse(ds.Tables[0].Rows[0]["Rd_Data"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Rd_Flag"] != null && ds.Tables[0].Rows[0]["Rd_Flag"].ToString() != "")
                {
                    model.Rd_Flag = ds.Tables[0].Rows[0]["Rd_Flag"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Rd_Upload"] != null && ds.Tables[0].Rows[0]["Rd_Upload"].ToString() != "")
                {
                    model.Rd_Upload = int.Parse(ds.Tables[0].Rows[0]["Rd_Upload"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Rd_Channel"] != null && ds.Tables[0].Rows[0]["Rd_Channel"].ToString() != "")
                {
                    model.Rd_Channel = ds.Tables[0].Rows[0]["Rd_Channel"].ToString();
                }
                if (ds.Tables[0].Rows[0]["MeasureGuid"] != null && ds.Tables[0].Rows[0]["MeasureGuid"].ToString() != "")
                {
                    model.MeasureGuid = ds.Tables[0].Rows[0]["MeasureGuid"].ToString();
                }
                if (ds.Tables[0].Rows[0]["OrderFrom"] != null && ds.Tables[0].Rows[0]["OrderFrom"].ToString() != "")
                {
                    model.OrderFrom = (OrderFromEn)Convert.ToInt32(ds.Tables[0].Rows[0]["OrderFrom"]);
                }
                if (ds.Tables[0].Rows[0]["ActionToDo"] != null && ds.Tables[0].Rows[0]["ActionToDo"].ToString() != "")
                {
                    model.ActionToDo = (ActionToDoEn)Convert.ToInt32(ds.Tables[0].Rows[0]["ActionToDo"]);
                }
            }
            return model;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public static RealTimeData GetModel(int Rd_ID)
        {

            // Builds a new instance the same way the key-loading constructor fills this one; a
            // missing key gives a default object instead of null.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select Rd_ID,Rd_ItemID,Rd_DateTime,Rd_Data,Rd_Flag,Rd_Upload,Rd_Channel,MeasureGuid,OrderFrom,ActionToDo ");
            strSql.Append(" FROM [RealTimeData] ");
            strSql.Append(" where Rd_ID=@Rd_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Rd_ID", SqlDbType.Int,4)			};
            parameters[0].Value = Rd_ID;

            RealTimeData model = new RealTimeData();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["Rd_ID"] != null && ds.Tables[0].Rows[0]["Rd_ID"].ToString() != "")
                {
                    model.Rd_ID = int.Parse(ds.Tables[0].Rows[0]["Rd_ID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Rd_ItemID"] != null && ds.Tables[0].Rows[0]["Rd_ItemID"].ToString() != "")
                {
                    model.Rd_ItemID = int.Parse(ds.Tables[0].Rows[0]["Rd_ItemID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Rd_DateTime"] != null && ds.Tables[0].Rows[0]["Rd_DateTime"].ToString() != "")
                {
                    model.Rd_DateTime = DateTime.Parse(ds.Tables[0].Rows[0]["Rd_DateTime"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Rd_Data"] != null && ds.Tables[0].Rows[0]["Rd_Data"].ToString() != "")
                {
                    model.Rd_Data = double.Parse(ds.Tables[0].Rows[0]["Rd_Data"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Rd_Flag"] != null && ds.Tables[0].Rows[0]["Rd_Flag"].ToString() != "")
                {
                    model.Rd_Flag = ds.Tables[0].Rows[0]["Rd_Flag"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Rd_Upload"] != null && ds.Tables[0].Rows[0]["Rd_Upload"].ToString() != "")
                {
                    model.Rd_Upload = int.Parse(ds.Tables[0].Rows[0]["Rd_Upload"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Rd_Channel"] != null && ds.Tables[0].Rows[0]["Rd_Channel"].ToString() != "")
                {
                    model.Rd_Channel = ds.Tables[0].Rows[0]["Rd_Channel"].ToString();
                }
                if (ds.Tables[0].Rows[0]["MeasureGuid"] != null && ds.Tables[0].Rows[0]["MeasureGuid"].ToString() != "")
                {
                    model.MeasureGuid = ds.Tables[0].Rows[0]["MeasureGuid"].ToString();
                }
                if (ds.Tables[0].Rows[0]["OrderFrom"] != null && ds.Tables[0].Rows[0]["OrderFrom"].ToString() != "")
                {
                    model.OrderFrom = (OrderFromEn)Convert.ToInt32(ds.Tables[0].Rows[0]["OrderFrom"]);
                }
                if (ds.Tables[0].Rows[0]["ActionToDo"] != null && ds.Tables[0].Rows[0]["ActionToDo"].ToString() != "")
                {
                    model.ActionToDo = (ActionToDoEn)Convert.ToInt32(ds.Tables[0].Rows[0]["ActionToDo"]);
                }
            }
            return model;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public static DataSet GetList(string strWhere)
        {
            // Appends strWhere verbatim after where, so the caller supplies a complete SQL
            // condition. A blank or whitespace string returns all rows, and a null string throws
            // on Trim.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM [RealTimeData] ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获取实时数据表配置参数信息
        /// </summary>
        public static DataSet GetConfigItemList()
        {
            // Lists item id, name and unit name for every id found in MonitorItem with mi_itemid
            // below 100 or in EquipItem, joined to Item. The union removes duplicate id-and-unit
            // pairs, and an item with no unit gets an empty iu_name.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"select item_id,item_name,");
            strSql.Append("iu_name=(case when a.iuid is null then '' else (select iu_name from ItemUnit where Iu_ID=a.iuid) end)");
            strSql.Append(" from ");
            strSql.Append(" (select MI_ItemID as itemid,mi_iuid as iuid from MonitorItem where mi_itemid<100 ");
            strSql.Append(" union select ei_itemid,ei_iuid from EquipItem) as a,Item");
            strSql.Append(" where a.itemid=item.item_id ");
            
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获取实时数据表.
        /// </summary>
        /// <param name="sqlwhere"></param>
        /// <param name="itemList"></param>
        public static DataSet GetDataList(string sqlwhere, int[] itemList)
        {
            // Time-range form: pageType 0 with the given items and no ordering or paging; the ref
            // count is a throwaway local.
            int reCount = 0;
            return GetDataList(sqlwhere, 0, itemList, "", 0, 0, true, ref reCount);
        }

        /// <summary>
        ///  获取实时数据表.
        /// </summary>
        public static DataSet GetDataList(string sqlwhere, string orderField, int pageSize, int pageIndex, bool orderType, ref int reCount)
        {
            // Paged form: pageType 1 with a null item list, so every configured item becomes a
            // column; ordering, paging and the total count go to the helper.
            return GetDataList(sqlwhere, 1, null, orderField, pageSize, pageIndex, orderType, ref reCount);
        }

        /// <summary>
        ///  获取实时数据表.
        ///  0: 得到一定时间段的数据
        ///  1: 通过日期分页得到数据
        /// </summary>
        private static DataSet GetDataList(string sqlwhere, int pageType, int[] itemList, string orderField, int pageSize, int pageIndex, bool orderType, ref int reCount)
        {
            #region get the useful item id
            // Runs the same item query as GetConfigItemList, narrowed by itemList when one is
            // given.
            StringBuilder strSqlItem = new StringBuilder();
            strSqlItem.Append(@"select item_id,item_name,");
            strSqlItem.Append("iu_name=(case when a.iuid is null then '' else (select iu_name from ItemUnit where Iu_ID=a.iuid) end)");
            strSqlItem.Append(" from ");
            strSqlItem.Append(" (select MI_ItemID as itemid,mi_iuid as iuid from MonitorItem where mi_itemid<100 ");
            strSqlItem.Append(" union select ei_itemid,ei_iuid from EquipItem) as a,Item");
            strSqlItem.Append(" where a.itemid=item.item_id ");

            // A null list means no narrowing, while an empty array still adds a filter, in(-1).
            // For example, {3, 7} becomes " and item.item_id in(3,7)".
            if (itemList != null)
            {
                string itemidlist = "";
                foreach (int itemid in itemList)
                {
                    itemidlist += itemid.ToString() + ",";
                }
                if (itemidlist != "")
                {
                    itemidlist = itemidlist.TrimEnd(',');

                    strSqlItem.Append(" and item.item_id in(" + itemidlist + ")");
                }
                else
                    strSqlItem.Append(" and item.item_id in(-1)");

            }
            DataSet ds = DbHelperSQL.Query(strSqlItem.ToString());
            #endregion

            StringBuilder strSql = new StringBuilder();
            // Starts the select list with the timestamp under a fixed alias, then adds one
            // aggregate column for each item row.
            string displaySql = " RealTimeData.rd_datetime as '日期',";
            // The placeholders are {0} item id, {1} value expression, {2} item name and {3} unit
            // suffix. Within a timestamp group, the case yields the value on that item's row and
            // null on the others, and max keeps that value, turning rows into columns.
            string format = @"max((case rd_itemid when '{0}' then {1} else null end)) as '{2}{3}',";
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // The suffix is the unit in parentheses, or nothing when the unit is empty. For
                // example, item A with unit mg/l gives the column A(mg/l), and item B with no unit
                // gives just B.
                string unit = dr["iu_name"].ToString() == "" ? "" : "(" + dr["iu_name"].ToString() + ")";
                if (dr["iu_name"].ToString() == "g/l")//单位转换
                {
                    // For g/l, the stored value is divided by 1000 before aggregation, so 2500
                    // shows as 2.5; the μg/l branch multiplies instead, so 0.4 shows as 400.
                    displaySql += string.Format(format, dr["item_id"].ToString(),"rd_data/1000", dr["item_name"].ToString(), unit);
                }
                else if (dr["iu_name"].ToString() == "μg/l")
                {
                    displaySql += string.Format(format, dr["item_id"].ToString(),"rd_data*1000", dr["item_name"].ToString(), unit);
                }
                else
                {
                    displaySql += string.Format(format, dr["item_id"].ToString(), "rd_data", dr["item_name"].ToString(), unit);
                }
            }
            // Strips the trailing comma; if no item rows came back, only the timestamp column
            // remains.
            displaySql = displaySql.TrimEnd(',');
            strSql.Append("select distinct ");
            strSql.Append(displaySql);
            strSql.Append(" from RealTimeData ");
            // Appends sqlwhere as-is as the where condition, and an empty string means no filter.
            if (sqlwhere != "")
            {
                strSql.Append(" where " + sqlwhere);
            }
            // Grouping by timestamp collapses all item readings taken at the same instant into one
            // output row, and several readings of one item at that instant reduce to their
            // maximum.
            strSql.Append(" group by [Rd_DateTime] ");

            // pageType 0 runs the whole pivot. Any other value pages it through GetPageList,
            // passing the caller's order field, page size, page index, direction flag and ref
            // count.
            if (pageType == 0)
            {
                //得到数据
                return DbHelperSQL.Query(strSql.ToString());
            }
            else
            {
                //得到数据
                return DbHelperSQL.GetPageList(strSql.ToString(), orderField, pageSize, pageIndex, orderType, ref reCount);
            }

        }
    }
}
