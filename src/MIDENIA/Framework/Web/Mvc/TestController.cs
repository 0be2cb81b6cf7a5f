/*
 * Holds test actions and a SQL script generator. CreatePortal loads every TemplateElement, and
 * CreateInsertSql writes a script that empties the table and re-inserts each entity with
 * IDENTITY_INSERT on, saving it as UTF-8 to the file named by the InsertSqlFile app setting.
 * ToDataTable must run first in each generation, because it fills the ColumnsTitle and
 * propertyInfo fields that CreateInsertSql and InsertDetailDatas read. DealUserRepeat keeps the
 * last OpenID and request time in session so it can drop the same user's repeats within one
 * second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using System.Reflection;
using System.Data;
using System.IO;
using MIDENIA.Service.Delivery.Services;
using MIDENIA.Service.Delivery.Services.Interfaces;
using MIDENIA.MetaData.Delivery.Model;
using MIDENIA.Portal.WeiXin.Services;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.Messaging;

namespace MIDENIA.Framework.Web.Mvc
{
    public class TestController : BaseController
    {
        //
        // GET: /Test/

        public ActionResult TestPrint()
        {
            return View();
        }

        //根据所给U8格式而产生仓库门户硬件中的insert脚本
        public ActionResult CreatePortal()
        {
            ITemplateElementService elementService = new TemplateElementService();
            List<TemplateElement> Elements = elementService.Filter(x => true).ToList();
            string tableName = "V5ESB_Delivery_TemplateElement";
            // autoSort makes the first column a running 1-based number instead of the entity's own
            // value.
            bool autoSort = true;
            string fileName = Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["InsertSqlFile"]);
            this.CreateInsertSql<TemplateElement>(Elements, tableName, autoSort, fileName);
            return Content("ok");
        }

        /// <summary>
        /// ToDataTable builds this up as a comma-joined property list. It is appended to rather
        /// than reset, so it matches the columns only on the first ToDataTable call in this
        /// controller instance.
        /// </summary>
        private string ColumnsTitle =string.Empty;

        public void CreateInsertSql<T>(List<T> entitys, string tableName, bool autoSort, string fileName)
        {
            DataTable dt = this.ToDataTable(entitys);
            // columnNames and the dt columns follow the same GetProperties order. loopTimes serves
            // as both the entity counter and the row index into dt, because ToDataTable added the
            // rows in list order.
            string[] columnNames = ColumnsTitle.Split(',');
            if (dt.Columns.Count > 0)
            {
                int loopTimes = 0;
                StringBuilder sql = new StringBuilder();
                sql.Append("DELETE " + tableName + "\n");
                sql.Append("SET IDENTITY_INSERT " + tableName + " ON\n");
                foreach (T t in entitys)
                {
                    sql.Append("INSERT INTO " + tableName + "(" + ColumnsTitle + ") VALUES (" + InsertDetailDatas(dt, columnNames, loopTimes, autoSort) + ")");
                    sql.Append("\n");
                    loopTimes++;
                }
                sql.Append("SET IDENTITY_INSERT " + tableName + " OFF\n");
                string result = sql.ToString();
                //创建一个文件流 
                using (FileStream fs = new FileStream(fileName, FileMode.Create))
                {
                    //将字符转换成字节数组 
                    byte[] buff = System.Text.Encoding.UTF8.GetBytes(sql.ToString());

                    //开始写入 
                    fs.Write(buff, 0, buff.Length);
                }
            }
        }
        //处理U8数据的字段
        public string InsertDetailDatas(DataTable dt, string[] strs,int loopTimes, bool autoSort)
        {
            string result = string.Empty;
            for (int i = 0; i < strs.Count(); i++)
            {
                // With autoSort, the first property's value is replaced by loopTimes + 1, so the
                // third entity (loopTimes 2) gets 3. Otherwise its stored value is copied
                // unquoted.
                if (i == 0)
                {
                    if (autoSort)
                    {
                        result = result + (loopTimes + 1) + ",";
                    }
                    else
                    {
                        string copyStr = dt.Rows[loopTimes][strs[i]].ToString();
                        result = result + copyStr + ",";
                    }
                }
                else
                {
                    string copyStr = dt.Rows[loopTimes][strs[i]].ToString();
                    // propertyInfo[i] lines up with strs[i] because both come from the same
                    // property array, and its TypeCode decides the quoting in dealStr. A null
                    // value is DBNull in the row, so ToString gives "" and a string column becomes
                    // ''.
                    TypeCode typeCode = Type.GetTypeCode(propertyInfo[i].PropertyType);
                    copyStr = dealStr(copyStr,typeCode);
                    result = result + copyStr + ",";
                }
            }
            // Drops the trailing comma. For example, values 1, O'Neil, 4 give "1,'O''Neil',4".
            result = result.Substring(0, result.Length - 1);
            return result;
        }


        private PropertyInfo[] propertyInfo;

        public DataTable ToDataTable<T>(List<T> entitys)
        {
            //检查实体集合不能为空
            if (entitys == null || entitys.Count < 1)
            {
                // An empty list is rejected because the entity type, and with it the column set,
                // is taken from the first element.
                throw new Exception("需转换的集合为空");
            }
            //取出第一个实体的所有Propertie
            Type entityType = entitys[0].GetType();
            PropertyInfo[] entityProperties = entityType.GetProperties();
       
            propertyInfo = entityProperties;
            //生成DataTable的structure
            //生接DataTable的Columns
            DataTable dt = new DataTable();
            for (int i = 0; i < entityProperties.Length; i++)
            {
                ColumnsTitle = ColumnsTitle + entityProperties[i].Name + ",";
                PropertyInfo pi = entityProperties[i];
                Type ColumnType = pi.PropertyType;
                // Nullable<T> is unwrapped to T because DataColumn does not accept Nullable types.
                // A null value is still stored, as DBNull.
                if ((ColumnType.IsGenericType) && (ColumnType.GetGenericTypeDefinition() == typeof(Nullable<>)))
                {
                    ColumnType = ColumnType.GetGenericArguments()[0];
                }
                dt.Columns.Add(entityProperties[i].Name, ColumnType);
            }
            ColumnsTitle = ColumnsTitle.Substring(0, ColumnsTitle.Length - 1);
            //将所有entity添加到DataTable中
            foreach (object entity in entitys)
            {
                //检查所有的的实体都为同一类型
                if (entity.GetType() != entityType)
                {
                    throw new Exception("要转换的集合元素类型不一致");
                }
                object[] entityValues = new object[entityProperties.Length];
                for (int i = 0; i < entityProperties.Length; i++)
                {
                    entityValues[i] = entityProperties[i].GetValue(entity, null);
                }
                dt.Rows.Add(entityValues);
            }
            return dt;
        }


        public string dealStr(string str, TypeCode typeCode)
        {
            switch (typeCode)
            {
                case TypeCode.String:
                    // Strings and chars are wrapped in single quotes, with embedded quotes
                    // doubled. DateTime values are quoted exactly as ToString wrote them under the
                    // current culture. Other types, numbers included, pass through bare.
                    str = "'" + str.Replace("'", "''") + "'";
                    break;
                case TypeCode.DateTime:
                    str = "'" + str + "'";
                    break;
                case TypeCode.Char:
                    str = "'" + str.Replace("'", "''") + "'";
                    break;
            }
            return str;
        }

        public ActionResult GetArea()
        {
            
            string url = Request.Url.AbsoluteUri;
            return Content(url);
        }

        public ActionResult TimeDeal()
        {
            TimeSpan oneDay = (DateTime.Now.AddDays(1)) - (DateTime.Now);

            double seconds = oneDay.TotalSeconds;

            return Content("ok");
            
        }


        public ActionResult UrlDemo()
        {
            return View();
        }

        public ActionResult TestAny()
        {
            ILeaveMessageService leaveMessageService = new LeaveMessageService();
            List<LeaveMessage> messages =leaveMessageService.Filter(x => true).ToList();
            if (messages.Any(x=>x.IsDel==true))
            {
                return Content("ok");
            }
            return Content("ok");
        }

        [HttpGet]
        public ActionResult subPortal()
        {
            string OpenID = Request["openID"];
            // Logs whether DealUserRepeat accepted this request for the openID query value.
            if(DealUserRepeat(OpenID)){
                Logger.Debug(true.ToString());
            }
            else
               Logger.Debug(false.ToString());
            return Content("shit");
        }



        public bool DealUserRepeat(string openID)
        {
            //1: 如果session不存在
            DealUserRepeat dealUserRepeat = (DealUserRepeat)Session["weiXinUserFlag"];
            // Casting a missing session entry gives null, so a session with no record accepts the
            // request and starts the record.
            if (dealUserRepeat == null)
            {
                DealUserRepeat firstRequest = new DealUserRepeat();
                firstRequest.OpenID = openID;
                firstRequest.lastRequestTime = DateTime.Now;
                Session["weiXinUserFlag"] = firstRequest;
            }
            else
            {
                //2:  如果session存在，处理用户重复
                //2-1:存在的状态是，用户请求时间间隔还在我规定的范围内，而此时的openID与session中的openID一致的，则丢弃
                //    如果此时间的openID与session中的存在的openID不一致的，则取代后面的openID，同时重新计时
                //2-2:存在的状态是，用户请求时间间隔事件超出范围的，则取代后面的openID,同时重新计时
                if ((DateTime.Now - dealUserRepeat.lastRequestTime).TotalSeconds <= 1)
                {
                    // Within one second of the last recorded time, the same OpenID is dropped, and
                    // the timer is still refreshed, so steady repeats keep being dropped. For
                    // example, A at 0.0 s is accepted, A at 0.8 s is dropped, and A at 1.9 s (1.1
                    // s later) is accepted. A different OpenID within that window replaces the
                    // stored one and is accepted.
                    if (openID == dealUserRepeat.OpenID)
                    {
                        dealUserRepeat.lastRequestTime = DateTime.Now;
                        Session["weiXinUserFlag"] = dealUserRepeat;
                        return false;
                    }
                    else
                    {
                        dealUserRepeat.OpenID = openID;
                        dealUserRepeat.lastRequestTime = DateTime.Now;
                        Session["weiXinUserFlag"] = dealUserRepeat;
                    }
                }
                else
                {
                    dealUserRepeat.OpenID = openID;
                    dealUserRepeat.lastRequestTime = DateTime.Now;
                    Session["weiXinUserFlag"] = dealUserRepeat;
                }
            }
            return true;
        }

       
    }

}
