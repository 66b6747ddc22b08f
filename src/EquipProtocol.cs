/*
 * Maps rows of the [EquipProtocol] table (an integer Ep_ID plus a name and a code) onto this class
 * and provides its basic database operations. Loading by id happens either through the int
 * constructor, which fills the current instance, or through static GetModel, which returns a new
 * one. Add and Update write the current property values, while Exists, Delete and GetList are
 * static and work by id or by a filter. Every call builds its SQL in a StringBuilder and hands it
 * to DbHelperSQL, with values bound as SqlParameters except for the GetList filter.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using DBUtility;
namespace DBUtility
{

	/// <summary>
	/// 数据访问类:EquipProtocol
	/// </summary>
	[Serializable]
	public class EquipProtocol
	{
		
		#region  BasicMethod

		#region 构造函数
		public EquipProtocol()
		{}

		/// <summary>
		/// Update uses this value as its key, but Add does not store the new identity back here, so
		/// a caller must assign the id returned by Add before calling Update on the same object.
		/// </summary>
		public int Ep_ID { get; set; }
        /// <summary>
        /// 协议名称
        /// </summary>
        public string Ep_Name { get; set; }
        /// <summary>
        /// 协议Code
        /// </summary>
        public string Ep_Code { get; set; }

        #endregion

        #region 获取实体
		
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public EquipProtocol(int Ep_ID)
	    {
		    StringBuilder strSql=new StringBuilder();
		    strSql.Append("select Ep_ID,Ep_Name,Ep_Code ");
		    strSql.Append(" FROM [EquipProtocol] ");
		    strSql.Append(" where Ep_ID=@Ep_ID ");
		    SqlParameter[] parameters = {
					    new SqlParameter("@Ep_ID", SqlDbType.Int,4)			};
		    // Ep_ID here is the constructor argument, which hides the property; that is why the
		    // property is written below as this.Ep_ID.
		    parameters[0].Value = Ep_ID;

		    DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
		    // With no matching row the instance keeps its defaults: Ep_ID 0, and Ep_Name and
		    // Ep_Code null.
		    if(ds.Tables[0].Rows.Count>0)
		    {
			    // A NULL column comes back as DBNull, whose ToString() is "", so NULL and empty
			    // values both leave the property at its default.
			    if(ds.Tables[0].Rows[0]["Ep_ID"]!=null && ds.Tables[0].Rows[0]["Ep_ID"].ToString()!="")
			    {
				    this.Ep_ID=int.Parse(ds.Tables[0].Rows[0]["Ep_ID"].ToString());
			    }
			    if(ds.Tables[0].Rows[0]["Ep_Name"]!=null && ds.Tables[0].Rows[0]["Ep_Name"].ToString()!="")
			    {
				    Ep_Name=ds.Tables[0].Rows[0]["Ep_Name"].ToString();
			    }
			    if(ds.Tables[0].Rows[0]["Ep_Code"]!=null && ds.Tables[0].Rows[0]["Ep_Code"].ToString()!="")
			    {
				    Ep_Code=ds.Tables[0].Rows[0]["Ep_Code"].ToString();
			    }
		    }
	    }

		#endregion
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public static bool Exists(int Ep_ID)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from [EquipProtocol]");
			strSql.Append(" where Ep_ID=@Ep_ID ");
			SqlParameter[] parameters = {
					new SqlParameter("@Ep_ID", SqlDbType.Int,4)			};
			parameters[0].Value = Ep_ID;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into [EquipProtocol] (");
			strSql.Append("Ep_Name,Ep_Code)");
			strSql.Append(" values (");
			strSql.Append("@Ep_Name,@Ep_Code)");
			// Running the identity select in the same batch lets GetSingle return the id generated
			// by this insert.
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@Ep_Name", SqlDbType.NVarChar,50),
					new SqlParameter("@Ep_Code", SqlDbType.VarChar,50)};
			parameters[0].Value = Ep_Name;
			parameters[1].Value = Ep_Code;

			object obj = DbHelperSQL.GetSingle(strSql.ToString(),parameters);
			// When GetSingle yields null the result is 0, so callers can treat 0 as "no id".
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
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [EquipProtocol] set ");
			strSql.Append("Ep_Name=@Ep_Name,");
			strSql.Append("Ep_Code=@Ep_Code");
			strSql.Append(" where Ep_ID=@Ep_ID ");
			SqlParameter[] parameters = {
					new SqlParameter("@Ep_Name", SqlDbType.NVarChar,50),
					new SqlParameter("@Ep_Code", SqlDbType.VarChar,50),
					new SqlParameter("@Ep_ID", SqlDbType.Int,4)};
			parameters[0].Value = Ep_Name;
			parameters[1].Value = Ep_Code;
			parameters[2].Value = Ep_ID;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			// False when no row carries Ep_ID, for example when the object came from Add without
			// its id being assigned.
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
		public static bool Delete(int Ep_ID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from [EquipProtocol] ");
			strSql.Append(" where Ep_ID=@Ep_ID ");
			SqlParameter[] parameters = {
					new SqlParameter("@Ep_ID", SqlDbType.Int,4)			};
			parameters[0].Value = Ep_ID;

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
		public static EquipProtocol GetModel(int Ep_ID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select Ep_ID,Ep_Name,Ep_Code ");
			strSql.Append(" FROM [EquipProtocol] ");
			strSql.Append(" where Ep_ID=@Ep_ID ");
			SqlParameter[] parameters = {
					new SqlParameter("@Ep_ID", SqlDbType.Int,4)			};
			parameters[0].Value = Ep_ID;

			// The model is created before the query, so a missing id yields a model with Ep_ID 0
			// rather than null.
			EquipProtocol model=new EquipProtocol();
			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				if(ds.Tables[0].Rows[0]["Ep_ID"]!=null && ds.Tables[0].Rows[0]["Ep_ID"].ToString()!="")
				{
					model.Ep_ID=int.Parse(ds.Tables[0].Rows[0]["Ep_ID"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Ep_Name"]!=null && ds.Tables[0].Rows[0]["Ep_Name"].ToString()!="")
				{
					model.Ep_Name=ds.Tables[0].Rows[0]["Ep_Name"].ToString();
				}
				if(ds.Tables[0].Rows[0]["Ep_Code"]!=null && ds.Tables[0].Rows[0]["Ep_Code"].ToString()!="")
				{
					model.Ep_Code=ds.Tables[0].Rows[0]["Ep_Code"].ToString();
				}
			}
			return model;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public static DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM [EquipProtocol] ");
			// strWhere is appended as raw SQL text. An empty or whitespace-only filter returns
			// every row, and a null strWhere throws on Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}


		#endregion  BasicMethod
	}
}
