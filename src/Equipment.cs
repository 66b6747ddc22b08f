/*
 * Reads and writes rows of the Equipment table, one row per device with its name, protocol and
 * channel ids, serial port name, baud rate, remark and visibility flag. Each instance mirrors one
 * row. The id constructor or GetModel fills it from a parameterised select, Add inserts its
 * properties and returns the new identity, and Update writes them back keyed on Eq_ID, so Eq_ID
 * must hold the stored id before Update is called. Static helpers test whether a row exists,
 * delete one row or a row together with its EquipItem children, look up an id by name, and return
 * filtered or joined result sets. All database work goes through DbHelperSQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.SqlClient;

namespace DBUtility
{
    /// <summary>
    /// 数据访问类:Equipment
    /// </summary>
    [Serializable]
    public class Equipment
    {
        #region 构造函数
        /// <summary>
        /// Leaves every field at its default (0, null, false). GetModel starts from this before
        /// copying column values in, and a caller can also set the properties and then call Add.
        /// </summary>
        public Equipment()
        {
        }
        #endregion

        #region 公共属性

        /// <summary>
        /// 序列号
        /// </summary>
        private int _eq_id;
        /// <summary>
        /// Key of the row: filled in when a row is loaded, and used only as the match key by
        /// Update.
        /// </summary>
        public int Eq_ID
        {
            get { return _eq_id; }
            set { _eq_id = value; }
        }
        /// <summary>
        /// 设备名称
        /// </summary>
        private string _eq_name;
        public string Eq_Name
        {
            get { return _eq_name; }
            set { _eq_name = value; }
        }
        /// <summary>
        /// 协议ID(code:equipprotocol;edittype:cb)
        /// </summary>
        private int _eq_protocolid;
        public int Eq_ProtocolID
        {
            get { return _eq_protocolid; }
            set { _eq_protocolid = value; }
        }
        /// <summary>
        /// 通道ID(code:equipprannel;edittype:cb)
        /// </summary>
        private int _eq_channelid;
        /// <summary>
        /// GetEquipConfigList shows 1 as A and 2 as B.
        /// </summary>
        public int Eq_ChannelID
        {
            get { return _eq_channelid; }
            set { _eq_channelid = value; }
        }
        /// <summary>
        /// 通讯端口
        /// </summary>
        private string _eq_comname;
        public string Eq_ComName
        {
            get { return _eq_comname; }
            set { _eq_comname = value; }
        }
        /// <summary>
        /// 波特率
        /// </summary>
        private string _eq_combaudrate;
        public string Eq_ComBaudRate
        {
            get { return _eq_combaudrate; }
            set { _eq_combaudrate = value; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        private string _eq_remark;
        public string Eq_Remark
        {
            get { return _eq_remark; }
            set { _eq_remark = value; }
        }
        /// <summary>
        /// 可见(1:可见;0:不可见)
        /// </summary>
        private bool _eq_visible;
        /// <summary>
        /// Written as a Bit column; when a row is loaded, only the text "1" or "true", in any
        /// letter case, gives true.
        /// </summary>
        public bool Eq_Visible
        {
            get { return _eq_visible; }
            set { _eq_visible = value; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Equipment(int Eq_ID)
        {
            // Loads the row with the given id into this instance, using the same column list and
            // row mapping as GetModel.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select Eq_ID,Eq_Name,Eq_ProtocolID,Eq_ChannelID,Eq_ComName,Eq_ComBaudRate,Eq_Remark,Eq_Visible ");
            strSql.Append(" FROM [Equipment] ");
            strSql.Append(" where Eq_ID=@Eq_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Eq_ID", SqlDbType.Int,4)			};
            parameters[0].Value = Eq_ID;

            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            // When no row matches, the constructor returns without error and every property keeps
            // its default, so Eq_ID reads 0 even though a nonzero id was asked for.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Each column is copied only if it is non-null and its text is non-empty. A
                // database NULL arrives as DBNull, whose ToString gives an empty string, so a NULL
                // column leaves the property at its default and never reaches int.Parse.
                if (ds.Tables[0].Rows[0]["Eq_ID"] != null && ds.Tables[0].Rows[0]["Eq_ID"].ToString() != "")
                {
                    this.Eq_ID = int.Parse(ds.Tables[0].Rows[0]["Eq_ID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Eq_Name"] != null && ds.Tables[0].Rows[0]["Eq_Name"].ToString() != "")
                {
                    Eq_Name = ds.Tables[0].Rows[0]["Eq_Name"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Eq_ProtocolID"] != null && ds.Tables[0].Rows[0]["Eq_ProtocolID"].ToString() != "")
                {
                    Eq_ProtocolID = int.Parse(ds.Tables[0].Rows[0]["Eq_ProtocolID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Eq_ChannelID"] != null && ds.Tables[0].Rows[0]["Eq_ChannelID"].ToString() != "")
                {
                    Eq_ChannelID = int.Parse(ds.Tables[0].Rows[0]["Eq_ChannelID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Eq_ComName"] != null && ds.Tables[0].Rows[0]["Eq_ComName"].ToString() != "")
                {
                    Eq_ComName = ds.Tables[0].Rows[0]["Eq_ComName"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Eq_ComBaudRate"] != null && ds.Tables[0].Rows[0]["Eq_ComBaudRate"].ToString() != "")
                {
                    Eq_ComBaudRate = ds.Tables[0].Rows[0]["Eq_ComBaudRate"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Eq_Remark"] != null && ds.Tables[0].Rows[0]["Eq_Remark"].ToString() != "")
                {
                    Eq_Remark = ds.Tables[0].Rows[0]["Eq_Remark"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Eq_Visible"] != null && ds.Tables[0].Rows[0]["Eq_Visible"].ToString() != "")
                {
                    // A bit column comes back as a bool whose text is "True", which the lowercase
                    // comparison matches; text such as "0" or "False" sets false.
                    if ((ds.Tables[0].Rows[0]["Eq_Visible"].ToString() == "1") || (ds.Tables[0].Rows[0]["Eq_Visible"].ToString().ToLower() == "true"))
                    {
                        Eq_Visible = true;
                    }
                    else
                    {
                        Eq_Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public static bool Exists(int Eq_ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from [Equipment]");
            strSql.Append(" where Eq_ID=@Eq_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Eq_ID", SqlDbType.Int,4)			};
            parameters[0].Value = Eq_ID;

            // Counts the rows that carry the id and leaves the true/false decision to
            // DbHelperSQL.Exists.
            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into [Equipment] (");
            strSql.Append("Eq_Name,Eq_ProtocolID,Eq_ChannelID,Eq_ComName,Eq_ComBaudRate,Eq_Remark,Eq_Visible)");
            strSql.Append(" values (");
            strSql.Append("@Eq_Name,@Eq_ProtocolID,@Eq_ChannelID,@Eq_ComName,@Eq_ComBaudRate,@Eq_Remark,@Eq_Visible)");
            // The second statement in the batch returns the identity value the insert just
            // generated, and GetSingle reads it as the scalar result; Eq_ID on this instance is
            // not updated.
            strSql.Append(";select @@IDENTITY");
            SqlParameter[] parameters = {
					new SqlParameter("@Eq_Name", SqlDbType.NVarChar,100),
					new SqlParameter("@Eq_ProtocolID", SqlDbType.Int,4),
					new SqlParameter("@Eq_ChannelID", SqlDbType.Int,4),
					new SqlParameter("@Eq_ComName", SqlDbType.VarChar,50),
					new SqlParameter("@Eq_ComBaudRate", SqlDbType.VarChar,50),
					new SqlParameter("@Eq_Remark", SqlDbType.NVarChar,100),
					new SqlParameter("@Eq_Visible", SqlDbType.Bit,1)};
            parameters[0].Value = Eq_Name;
            parameters[1].Value = Eq_ProtocolID;
            parameters[2].Value = Eq_ChannelID;
            parameters[3].Value = Eq_ComName;
            parameters[4].Value = Eq_ComBaudRate;
            parameters[5].Value = Eq_Remark;
            parameters[6].Value = Eq_Visible;

            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            // A null scalar is reported as 0, so callers treat 0 as no id returned. Otherwise the
            // identity, for example a decimal 12, is converted to the int 12.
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
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [Equipment] set ");
            strSql.Append("Eq_Name=@Eq_Name,");
            strSql.Append("Eq_ProtocolID=@Eq_ProtocolID,");
            strSql.Append("Eq_ChannelID=@Eq_ChannelID,");
            strSql.Append("Eq_ComName=@Eq_ComName,");
            strSql.Append("Eq_ComBaudRate=@Eq_ComBaudRate,");
            strSql.Append("Eq_Remark=@Eq_Remark,");
            strSql.Append("Eq_Visible=@Eq_Visible");
            // Every listed column is overwritten from the current property values in the row whose
            // id equals Eq_ID; Eq_ID itself serves only as the key and is never changed.
            strSql.Append(" where Eq_ID=@Eq_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Eq_Name", SqlDbType.NVarChar,100),
					new SqlParameter("@Eq_ProtocolID", SqlDbType.Int,4),
					new SqlParameter("@Eq_ChannelID", SqlDbType.Int,4),
					new SqlParameter("@Eq_ComName", SqlDbType.VarChar,50),
					new SqlParameter("@Eq_ComBaudRate", SqlDbType.VarChar,50),
					new SqlParameter("@Eq_Remark", SqlDbType.NVarChar,100),
					new SqlParameter("@Eq_Visible", SqlDbType.Bit,1),
					new SqlParameter("@Eq_ID", SqlDbType.Int,4)};
            parameters[0].Value = Eq_Name;
            parameters[1].Value = Eq_ProtocolID;
            parameters[2].Value = Eq_ChannelID;
            parameters[3].Value = Eq_ComName;
            parameters[4].Value = Eq_ComBaudRate;
            parameters[5].Value = Eq_Remark;
            parameters[6].Value = Eq_Visible;
            parameters[7].Value = Eq_ID;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            // True when at least one row was changed. An Eq_ID that matches nothing, such as 0 on
            // an instance that was never loaded, gives false.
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
        public static bool Delete(int Eq_ID)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from [Equipment] ");
            strSql.Append(" where Eq_ID=@Eq_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Eq_ID", SqlDbType.Int,4)			};
            parameters[0].Value = Eq_ID;

            // Removes only the Equipment row; EquipItem rows that refer to it through Ei_EqID are
            // left in place, unlike in DeleteAll.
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
        /// 通过名称获得仪器编号
        /// </summary>
        public static int GetEPMid(string name)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select Eq_ID from Equipment");
            strSql.Append(" where Eq_Name=@name");
            SqlParameter[] parameters = {
					new SqlParameter("@name", SqlDbType.NVarChar,100)};
            parameters[0].Value = name;
            // Convert.ToInt32 turns a null scalar into 0, so a name with no row can come back as 0
            // rather than as an error.
            return Convert.ToInt32(DbHelperSQL.GetSingle(strSql.ToString(), parameters));
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static bool DeleteAll(int Eq_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // The EquipItem rows that point at the device are deleted first and the Equipment row
            // second, in one batch that shares the single @Eq_ID parameter, so no item is left
            // referring to a removed device.
            strSql.Append("delete from [EquipItem] ");
            strSql.Append(" where Ei_EqID=@Eq_ID; ");
            strSql.Append("delete from [Equipment] ");
            strSql.Append(" where Eq_ID=@Eq_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Eq_ID", SqlDbType.Int,4)			};
            parameters[0].Value = Eq_ID;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            // The result rests on the single count ExecuteSql reports for the whole two-statement
            // batch, so it does not tell which of the two deletes removed rows.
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
        public static Equipment GetModel(int Eq_ID)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select Eq_ID,Eq_Name,Eq_ProtocolID,Eq_ChannelID,Eq_ComName,Eq_ComBaudRate,Eq_Remark,Eq_Visible ");
            strSql.Append(" FROM [Equipment] ");
            strSql.Append(" where Eq_ID=@Eq_ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Eq_ID", SqlDbType.Int,4)			};
            parameters[0].Value = Eq_ID;

            // The model is created before the query and is returned even when no row matches.
            // Callers therefore receive a default object rather than null, and must call Exists
            // first to tell a miss apart.
            DBUtility.Equipment model = new DBUtility.Equipment();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["Eq_ID"] != null && ds.Tables[0].Rows[0]["Eq_ID"].ToString() != "")
                {
                    model.Eq_ID = int.Parse(ds.Tables[0].Rows[0]["Eq_ID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Eq_Name"] != null && ds.Tables[0].Rows[0]["Eq_Name"].ToString() != "")
                {
                    model.Eq_Name = ds.Tables[0].Rows[0]["Eq_Name"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Eq_ProtocolID"] != null && ds.Tables[0].Rows[0]["Eq_ProtocolID"].ToString() != "")
                {
                    model.Eq_ProtocolID = int.Parse(ds.Tables[0].Rows[0]["Eq_ProtocolID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Eq_ChannelID"] != null && ds.Tables[0].Rows[0]["Eq_ChannelID"].ToString() != "")
                {
                    model.Eq_ChannelID = int.Parse(ds.Tables[0].Rows[0]["Eq_ChannelID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Eq_ComName"] != null && ds.Tables[0].Rows[0]["Eq_ComName"].ToString() != "")
                {
                    model.Eq_ComName = ds.Tables[0].Rows[0]["Eq_ComName"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Eq_ComBaudRate"] != null && ds.Tables[0].Rows[0]["Eq_ComBaudRate"].ToString() != "")
                {
                    model.Eq_ComBaudRate = ds.Tables[0].Rows[0]["Eq_ComBaudRate"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Eq_Remark"] != null && ds.Tables[0].Rows[0]["Eq_Remark"].ToString() != "")
                {
                    model.Eq_Remark = ds.Tables[0].Rows[0]["Eq_Remark"].ToString();
                }
                if (ds.Tables[0].Rows[0]["Eq_Visible"] != null && ds.Tables[0].Rows[0]["Eq_Visible"].ToString() != "")
                {
                    if ((ds.Tables[0].Rows[0]["Eq_Visible"].ToString() == "1") || (ds.Tables[0].Rows[0]["Eq_Visible"].ToString().ToLower() == "true"))
                    {
                        model.Eq_Visible = true;
                    }
                    else
                    {
                        model.Eq_Visible = false;
                    }
                }
            }
            return model;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public static DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM [Equipment] ");
            // The filter text is appended as written after where, so it must be valid SQL for this
            // table. Blank or whitespace-only text returns all rows, and null throws at Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        public static DataSet GetEquipConfigList()
        {
            // The inner joins keep only devices whose protocol id matches an EquipProtocol row and
            // whose remark equals a Configs value, and they add the protocol name and the config
            // item. Channel 1 is shown as A, 2 as B and any other value also as A, and the
            // visibility bit becomes a yes/no text.
            string strSql = @"select Eq_ID,Eq_Name,Ep_Name,Eq_ComName,Eq_ComBaudRate,ConfigItem,
                    Eq_ChannelID = case Eq_ChannelID when '1' then 'A' when'2' then 'B' else 'A' end,
                    Eq_Visible = case Eq_Visible when 1 then '是' else '否' end 
                    from Equipment,EquipProtocol,Configs where Eq_ProtocolID=Ep_ID and Eq_Remark = ConfigValue";
            return DbHelperSQL.Query(strSql);
        }

        public static List<Equipment> GetEquipmentList()
        {
            List<Equipment> list = new List<Equipment>();

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select eq_id ");
            strSql.Append(" FROM [Equipment] ");
            // Only rows with the visibility bit set are listed.
            strSql.Append(" where eq_visible=1");
            DataTable dt = DbHelperSQL.Query(strSql.ToString()).Tables[0];          
            foreach (DataRow dr in dt.Rows)
            {
                // Each id builds its object through the id constructor, which runs its own select,
                // so a list of n visible devices costs n+1 queries. The list follows whatever row
                // order the database returns.
                list.Add(new Equipment(int.Parse(dr["eq_id"].ToString())));
            }
            
            return list;
        }

        #endregion  成员方法
    }
}
