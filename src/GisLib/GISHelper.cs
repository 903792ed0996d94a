/*
 * Static helpers over the Oracle tables of an optical-cable GIS. They run SQL through
 * OracleHelper, build the SQL text by string formatting, and double single quotes with escapeSql.
 * One group rewrites the pen strings in gis_lan_segment.mi_style, laid out as "Pen
 * (width,pattern,color)", from a cable model's pattern and width and a build type's colour;
 * another derives new ids as a maximum plus one; another totals cable lengths, scaling each
 * segment by factors read through LocalLog and adding allowances for end stations and splice
 * boxes. Route and segment names hold two end names joined by ━, and the ordering helpers chain
 * segments by those names or by start and end ids. Station codes come from bdzNameToCode, a
 * name-to-code table loaded once and shared by every call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Data;
using System.Data.OracleClient;


using ElleRa.DataBase;
using ElleRa.Common;
using System.IO;
using System.Collections;
using System.Windows.Forms;

namespace ElleRa.GisLib
{
    public static class GisHelper
    {
        /// <summary>
        /// Recolours every segment of one build type. Each mi_style is split on commas, and its
        /// third part is replaced by the new value plus a closing parenthesis, keeping the first
        /// two parts. With value 500, "Pen (2,2,255)" splits into "Pen (2", "2", "255)" and is
        /// rebuilt as "Pen (2,2,500)". Parts after the third are dropped. A style with fewer than
        /// three parts throws out of the loop, leaving the rows before it already updated. Each row
        /// is written by its own UPDATE.
        /// </summary>
        public static void setColor(int build_type,int value)
        {
            string sLanId, sLansegStyle;
            string[] sLanSegStyle;
            string sSQL;
            string oldsql="select id,mi_style from gis_lan_segment where build_type="+build_type.ToString();
            DataTable odt = OracleHelper.GetDataTable(oldsql);
            foreach (DataRow orow in odt.Rows)
            {
                sLanId = orow[0].ToString();
                sLansegStyle = orow[1].ToString();
                sLanSegStyle = sLansegStyle.Split(',');
                sLanSegStyle[2] = value.ToString() + ")";
                sLansegStyle = sLanSegStyle[0] +"," + sLanSegStyle[1] + "," + sLanSegStyle[2];
                sSQL = String.Format("update gis_lan_segment set mi_style='{0}' where id='{1}'", escapeSql(sLansegStyle), escapeSql(sLanId));
                OracleHelper.ExecSql(sSQL);
            }
        }


        /// <summary>
        /// Rewrites pen width and pattern on every segment whose physical route uses the given
        /// model, keeping each segment's colour part, then stores the same pattern, width and note
        /// on the model row itself. refreshStyle and refreshGLLXStyle pass in values they read back
        /// from gis_zd_lan_model, so for them the model UPDATE writes the row's own values again.
        /// </summary>
        public static void setPatternWidth(int pattern, int width, int modelid, string beizhu)
        {
            string sLanId, sLansegStyle;
            string[] sLanSegStyle;
            string sSQL;
            // The joins limit the rows to segments linked through PHY_LAN_ID to a physical route
            // whose MODEL_ID equals modelid; a segment without such a route is not touched.
            string oldsql = string.Format("SELECT gis_lan_segment.ID, gis_lan_segment.MI_STYLE FROM GIS_PHYSICAL_LAN INNER JOIN gis_zd_lan_model ON GIS_PHYSICAL_LAN.MODEL_ID = gis_zd_lan_model.id INNER JOIN gis_lan_segment ON GIS_PHYSICAL_LAN.ID = gis_lan_segment.PHY_LAN_ID WHERE GIS_PHYSICAL_LAN.MODEL_ID={0}",modelid);
            DataTable odt = OracleHelper.GetDataTable(oldsql);
            foreach (DataRow orow in odt.Rows)
            {
                sLanId = orow[0].ToString();
                sLansegStyle = orow[1].ToString();
                sLanSegStyle = sLansegStyle.Split(',');
                // Part 0 keeps the "Pen (" prefix and part 2 keeps the colour, so width 3 and
                // pattern 2 turn "Pen (1,5,255)" into "Pen (3,2,255)".
                sLanSegStyle[0] = "Pen (" + width.ToString();
                sLanSegStyle[1] = pattern.ToString();
                sLansegStyle = sLanSegStyle[0] + "," + sLanSegStyle[1] + "," + sLanSegStyle[2];
                sSQL = String.Format("update gis_lan_segment set mi_style='{0}' where id='{1}'", escapeSql(sLansegStyle), escapeSql(sLanId));
                OracleHelper.ExecSql(sSQL);

            }
            // The placeholders are not in argument order: {2} is the model id and {3} the escaped
            // note, while pattern and width go in as plain numbers.
            sSQL = "update gis_zd_lan_model set style={0},width={1},note='{3}' where id={2}";
            sSQL = string.Format(sSQL, pattern, width, modelid, escapeSql(beizhu));
            OracleHelper.ExecSql(sSQL);
       } 
        /// <summary>
        /// Inserts a new model row: the modelid argument is stored as NAME and the pattern as
        /// quoted text in STYLE, while no ID value is supplied here.
        /// </summary>
        public static void addPatternWidth(int pattern, int width, string modelid, string beizhu)
        {
            string sSql = "insert into gis_zd_lan_model (NAME, STYLE, WIDTH, NOTE) values ('{0}', '{1}', {2}, '{3}')";
            string ssql;
            ssql = string.Format(sSql,escapeSql(modelid),pattern,width,escapeSql(beizhu));
            OracleHelper.ExecSql(ssql);
        }
        /// <summary>
        /// 根据指定表名，生成新的Id编号
        /// </summary>
        /// <param name="tablename">表名</param>
        /// <returns>新的编号值</returns>
        public static string genericId(string tablename)
        {

            // The result is the last eight characters of the largest id plus one, zero-padded back
            // to eight digits; any prefix before those eight characters is left out of the result.
            // A largest id "XX00000041" gives "00000042". An empty table (its null max reads as an
            // empty string), an id shorter than eight characters, a non-numeric tail, or an
            // increment past 99999999 all throw inside the try and fall back to "00000001".
            string sSql;
            OracleDataReader dr;
            string sMaxValue,sbefore,sdq;
            int iOffSet;
            string strReturn;
            try
            {

                sSql = "select max(id) from " + tablename + " order by id";
                // gis_terminal is keyed on TERMINAL_ID; every other table is read through its id
                // column, and the table name is placed into the SQL as given.
                switch (tablename)
                {
                    case "gis_terminal":   sSql = "select max(TERMINAL_ID) from " + tablename + " order by TERMINAL_ID";  break;
                    default: sSql = "select max(id) from " + tablename + " order by id"; break;
                }

                dr = OracleHelper.GetDataReader(sSql);
                sMaxValue = dr[0].ToString();
                dr.Close();
                sbefore = sMaxValue.Substring(0, sMaxValue.Length - 8);
                sdq = sMaxValue.Substring(sMaxValue.Length - 8, 8);
                iOffSet = Convert.ToInt32(sdq) + 1;
                // The Substring takes as many zeros as the number lacks digits: 42 has two digits,
                // so six zeros go in front.
                sdq = "00000000".Substring(0, 8 - iOffSet.ToString().Length) + iOffSet.ToString();
                strReturn =  sdq;
            }
            catch (Exception)
            {
                strReturn = "00000001";
            }

            return strReturn;
        }
        /// <summary>
        /// 根据指定表名，生成新的Id编号
        /// </summary>
        /// <param name="tablename">表名</param>
        /// <returns>新的编号值</returns>
        public static string genericId(string tablename,int iOffSet)
        {

            // Same derivation as the one-argument form, but adds iOffSet instead of 1. Calls with
            // offsets 1, 2 and 3 against the same table therefore give consecutive ids, as long as
            // nothing is inserted between them: a largest tail 00000041 with offset 3 gives
            // "00000044".
            string sSql;
            OracleDataReader dr;
            string sMaxValue, sbefore, sdq;
            int iValue;
            string strReturn;
            try
            {
                sSql = "select max(id) from " + tablename + " order by id";
                switch (tablename)
                {
                    case "gis_terminal": sSql = "select max(TERMINAL_ID) from " + tablename + " order by TERMINAL_ID"; break;
                    default: sSql = "select max(id) from " + tablename + " order by id"; break;
                }
                dr = OracleHelper.GetDataReader(sSql);
                sMaxValue = dr[0].ToString();
                dr.Close();
                sbefore = sMaxValue.Substring(0, sMaxValue.Length - 8);
                sdq = sMaxValue.Substring(sMaxValue.Length - 8, 8);
                iValue = Convert.ToInt32(sdq) + iOffSet;
                sdq = "00000000".Substring(0, 8 - iValue.ToString().Length) + iValue.ToString();
                strReturn = sdq;
            }
            catch (Exception)
            {
                // For an offset of 1 this fallback equals the one-argument form's "00000001".
                strReturn = "0000000" + iOffSet.ToString();
            }

            return strReturn;
        }

        /// <summary>
        /// 取出数据库中属性的最大值
        /// </summary>
        /// <param name="sTableName"></param>
        /// <param name="sColumnName"></param>
        /// <returns></returns>

        public static string getLastValue(string sTableName,string sColumnName)
        {
            
            // Returns the column's maximum as read by GetString. Any exception, whether from the
            // query or from reading the value, leaves the empty-string default. Both names are
            // concatenated into the SQL as given. The finally block closes the reader only when
            // the try was left before its own Close ran.
            OracleDataReader dr = null;
            string iReturnValue="";
            try
            {
                string sSql = "select max(" + sColumnName + ") from " + sTableName;
                dr = OracleHelper.GetDataReader(sSql);
                iReturnValue = dr.GetString(0);
                dr.Close();
            }
            catch (System.Exception )
            {
                
            }
            finally
            {
                if (dr != null && !dr.IsClosed)
                {
                    dr.Close();
                }
             
            }
            return iReturnValue;
        }

        /// <summary>
        /// max(id)+1 for a numeric id. On an empty table max is DBNull, Convert.ToInt32 throws, and
        /// the result is 1. The reader is closed either way.
        /// </summary>
        public static int genericIntId(string tablename)
        {

            try
            {

                string sSql = "select max(id) from " + tablename;
                using (OracleDataReader dr = OracleHelper.GetDataReader(sSql))
                {
                    int iReturnValue = Convert.ToInt32(dr[0]);
                    dr.Close();
                    return iReturnValue + 1;
                }
            }
            catch (Exception)
            {
                return 1;
            }
        }
        /// <summary>
        /// Same scheme as genericIntId on the MI_PRINX column: the largest value plus one, or 1
        /// when the table is empty or the read fails. checkBDZNode uses the result both as the new
        /// node's MI_PRINX and as the digits of its NODE code.
        /// </summary>
        public static int genericMi_Prinx(string tablename)
        {
            try
            {

                string sSql = "select max(MI_PRINX) from " + tablename;
                using (OracleDataReader dr = OracleHelper.GetDataReader(sSql))
                {
                    int iReturnValue = Convert.ToInt32(dr[0]);
                    dr.Close();
                    return iReturnValue + 1;
                }
            }
            catch (Exception)
            {
                return 1;
            }
        }
        /// <summary>
        /// 取出某个Excel的工作表名
        /// </summary>
        /// <param name="p_ExcelFile">excel文件名称</param>
        /// <returns>工作表名数据集合</returns>
        public static DataTable getExcelTableName(string p_ExcelFile)
        {
            // A missing file returns null without opening a connection. Any failure while opening
            // the workbook or reading its schema also returns null, so a caller cannot tell these
            // cases apart.
            try
            {
                if (File.Exists(p_ExcelFile))
                {
                    // Opens the workbook through the Jet 4.0 OLE DB provider with the Excel 8.0
                    // property, the .xls format.
                    System.Data.OleDb.OleDbConnection oledbConn = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=\"Excel 8.0\";Data Source=" + p_ExcelFile);
                    oledbConn.Open();
                    // Requests the Tables schema rowset with no restrictions; each worksheet
                    // appears as a row whose TABLE_NAME column holds the sheet name.
                    DataTable schemaTable = oledbConn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, null);
                    oledbConn.Close();
                    return schemaTable;
                }
                else
                {
                   return null ;
                }

            }
            catch
            {
                return  null ;
               
            }
        }
        /// <summary>
        /// Reapplies the stored settings to all segments. It first applies each build type's colour
        /// through setColor, then each model's pattern, width and note through setPatternWidth. The
        /// two passes edit different parts of mi_style, so the second keeps the colours the first
        /// wrote. An unreadable id or value becomes 0 instead of skipping the row, so a null id
        /// leads to updates aimed at build type 0 or model 0.
        /// </summary>
        public static void refreshStyle()
        {
            string sql = "select id,color from gis_zd_build_type";
            DataTable dt = OracleHelper.GetDataTable(sql);
            int build_type, value;
            foreach (DataRow dr in dt.Rows)
            {
                build_type = 0;
                value = 0;
                try
                {
                    build_type = Convert.ToInt32(dr[0]);
                }
                catch (System.Exception)
                {

                }
                try
                {
                    value = Convert.ToInt32(dr[1]);
                 }
                catch (System.Exception)
                {

                }
                setColor(build_type, value);
            }
            // The note is read as text; a null note becomes the empty string through ToString.
            sql = "select id,style,width,note from gis_zd_lan_model";
            dt = OracleHelper.GetDataTable(sql);
            int modelid, pattern, width;
            string beizhu;
            foreach (DataRow dr in dt.Rows)
            {
                modelid = 0;
                pattern = 0;
                width = 0;
                beizhu = string.Empty;
                try
                {
                    modelid = Convert.ToInt32(dr[0]);
                }
                catch (System.Exception)
                {

                }
                try
                {
                    pattern = Convert.ToInt32(dr[1]);
                }
                catch (System.Exception)
                {

                }
                try
                {
                    width = Convert.ToInt32(dr[2]);
                }
                catch (System.Exception)
                {

                }
                try
                {
                    beizhu = dr[3].ToString();
                }
                catch (System.Exception)
                {

                }
                setPatternWidth(pattern, width, modelid, beizhu);

            }
        }
        /// <summary>
        /// Runs the model pass of refreshStyle only for models whose NAME equals StyleName exactly.
        /// Several rows with that name are applied in turn, and no match changes nothing.
        /// </summary>
        public static void refreshGLLXStyle(string StyleName)
        {
            string sql = "select id,style,width,note from gis_zd_lan_model where name='"+escapeSql(StyleName)+"'";
            DataTable dt = OracleHelper.GetDataTable(sql);
            int modelid, pattern, width;
            string beizhu;
            foreach (DataRow dr in dt.Rows)
            {
                modelid = 0;
                pattern = 0;
                width = 0;
                beizhu = string.Empty;
                try
                {
                    modelid = Convert.ToInt32(dr[0]);
                }
                catch (System.Exception)
                {

                }
                try
                {
                    pattern = Convert.ToInt32(dr[1]);
                }
                catch (System.Exception)
                {

                }
                try
                {
                    width = Convert.ToInt32(dr[2]);
                }
                catch (System.Exception)
                {

                }
                try
                {
                    beizhu = dr[3].ToString();
                }
                catch (System.Exception)
                {

                }
                setPatternWidth(pattern, width, modelid, beizhu);

            }
        }
        /// <summary>
        /// 获取光缆段总长度
        /// </summary>
        /// <param name="sLanId">光缆段编号</param>
        /// <returns></returns>
        public static double getLanLength(string sLanId)
        {
            // Sums weighted lengths for every segment on physical routes that reference the cable
            // sLanId in lan_id, lan_id1 or lan_id2. It then adds fixed allowances for the cable's
            // start and end stations and for splice boxes named in those routes. The allowances
            // are read as whole numbers and divided by 1000 before being added, as is each
            // segment's len_redundancy, while the segment length itself is used as stored.
            double dTotalLength = 0;
            int i330kv=0,i110kv=0,inode=0,ijxshz=0,ijxffh=0;
            // Each parameter comes from the 光缆统计参数 section through LocalLog.ReadValue; a missing
            // or unparsable value keeps its default, which is 0 for these five allowances.
            try
            {
                i330kv = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "330kV"));
            }
            catch
            {
            }
            try
            {
                i110kv = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "110kV"));
            }
            catch
            {
            }
            try
            {
                inode = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "机构"));
            }
            catch
            {
            }
            try
            {
                ijxshz = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "直通接续盒"));
            }
            catch
            {
            }
            try
            {
                ijxffh = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "分歧接续盒"));
            }
            catch
            {
            }
            //ADSS	OPGW	GYF	WOP	
            double dADSS=1,dOPGW=1,dGYF=1,dWOP=1,iZM=1,iDLGD=1,iQSZCS=1,iDXFHS=1,iJKFHS=1,i10kvgx=1,inzt=1;
            // The multipliers start at 1, so an unset or unreadable factor leaves lengths
            // unchanged.
            try
            {
                 dADSS= Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "ADSS"));
            }
            catch{ }
            try
            {
                dOPGW = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "OPGW"));
            }
            catch
            {
            }
            try
            {
                dGYF = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "GYF"));
            }
            catch
            {
            }
            try
            {
                 dWOP = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "WOP"));
            }
            catch
            {
            }

            try
            {
                iZM = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "直埋"));
            }
            catch
            {
            }
            try
            {
                iDLGD = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "电缆沟道"));
            }
            catch
            {
            }

            try
            {
                iQSZCS = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "全塑自承式"));
            }
            catch { }
            try
            {
                iDXFHS = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "地线缠绕复合式"));
            }
            catch
            {
            }
            try
            {
                iJKFHS = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "架空地线复合式"));
            }
            catch
            {
            }
            try
            {
                i10kvgx = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "10kV钢线悬挂"));
            }
            catch
            {
            }
            try
            {
                inzt = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "耐张塔"));
            }
            catch
            {
            }

            // The left joins keep segments whose model or build type is missing; their null names
            // fall to the default cases, so the length is not scaled.
            string oldsql = "select gis_zd_lan_model.name,gis_zd_build_type.name,gis_lan_segment.length,gis_lan_segment.len_redundancy from gis_lan_segment left join gis_physical_lan on gis_lan_segment.phy_lan_id=gis_physical_lan.id left join gis_zd_lan_model on gis_zd_lan_model.id=gis_physical_lan.model_id left join gis_zd_build_type on gis_zd_build_type.id=gis_lan_segment.build_type  where gis_physical_lan.lan_id='"+escapeSql(sLanId)+"' or gis_physical_lan.lan_id1='"+escapeSql(sLanId)+"' or gis_physical_lan.lan_id2='"+escapeSql(sLanId)+"'";
            DataTable dt = OracleHelper.GetDataTable(oldsql);
            // A cable with no segments returns 0 at once, before any station or splice-box
            // allowance is added.
            if (dt.Rows.Count == 0)
                return 0;

                
           
            foreach (DataRow dr in dt.Rows)
            {
                double dclength=0;
                try
                {
                    // A null or unconvertible length counts as 0, as does an unconvertible
                    // len_redundancy.
                    dclength = Convert.ToDouble(dr["length"]);
                }
                catch 
                {

                }
                double dcyd = 0;
                try
                {
                    dcyd = Convert.ToInt32(dr["len_redundancy"]);
                }
                catch
                {
                }
                // Worked example: length 2.5 on an ADSS model with factor 1.1, built 直埋 with
                // factor 1.2, and len_redundancy 30 gives 2.5 × 1.1 × 1.2 = 3.3, plus 30 / 1000 =
                // 0.03, for 3.33. Model and build-type names are trimmed and must match the case
                // labels exactly.
                double dAreaCoeff = dclength;
                switch (dr[0].ToString().Trim())
                {
                    case "ADSS":
                        dAreaCoeff = dAreaCoeff * dADSS;
                        break;
                    case "OPGW":
                        dAreaCoeff = dAreaCoeff * dOPGW;
                        break;
                    case "GYF":
                        dAreaCoeff = dAreaCoeff * dGYF;
                        break;
                    case "WOP":
                        dAreaCoeff = dAreaCoeff * dWOP;
                        break;
                    default:
                        break;
                }
                switch (dr[1].ToString().Trim())
                {
                    case "直埋":
                        dAreaCoeff = dAreaCoeff * iZM;
                        break;
                    // 电缆沟道 leaves the length unscaled, the same as an unknown build type.
                    case "电缆沟道":
                        break;
                    case "全塑自承式":
                        dAreaCoeff = dAreaCoeff * iQSZCS;
                        break;
                    case "地线缠绕复合式":
                        dAreaCoeff = dAreaCoeff * iDXFHS;
                        break;
                    case "架空地线复合式":
                        dAreaCoeff = dAreaCoeff * iJKFHS;
                        break;
                    case "10kV钢线悬挂":
                        dAreaCoeff = dAreaCoeff * i10kvgx;
                        break;
                    default:
                        break;
                }
                dTotalLength = dTotalLength+dAreaCoeff;
                dTotalLength += dcyd / 1000;
            }
            dt.Dispose();



            // The union returns the start and end stations of the gis_lan row with this id, so a
            // cable whose two ends are the same station yields one row and one allowance.
            string sBDZlanname = String.Format("select gis_zd_bdz_type.name,gis_bdz.grade from gis_bdz left join gis_zd_bdz_type on gis_bdz.type_id=gis_zd_bdz_type.id where gis_bdz.id in(select start_id from gis_lan where id='{0}' union select end_id from gis_lan where id='{0}')", escapeSql(sLanId));
            DataTable bdzlandt = OracleHelper.GetDataTable(sBDZlanname);
            
            foreach (DataRow dr in bdzlandt.Rows)
            {
                // A station counts as 330kV when its trimmed type name is exactly "330kV" or its
                // grade matches case-insensitively. The checks go in order, so one station adds at
                // most one of the three allowances, and any other station adds none.
                if ((dr[0].ToString().Trim() == "330kV") || (dr[1].ToString().ToUpper() == "330KV"))
                {
                    dTotalLength += ((double)i330kv) / 1000;
                }
                else if ((dr[0].ToString().Trim() == "110kV") || (dr[1].ToString().ToUpper() == "110KV"))
                {
                    dTotalLength += ((double)i110kv) / 1000;
                }
                else if (dr[0].ToString().Trim() == "机构")
                {
                    dTotalLength += ((double)inode) / 1000;
                }
            }
            bdzlandt.Dispose();
            // Route names hold two end names joined by ━; these names are split out and collected
            // into a quoted, escaped list that selects splice boxes by name.
            string sPLanname = String.Format("select name from gis_physical_lan where gis_physical_lan.lan_id='{0}' or gis_physical_lan.lan_id1='{0}' or gis_physical_lan.lan_id2='{0}'", escapeSql(sLanId));
            DataTable planTable = OracleHelper.GetDataTable(sPLanname);//光缆段对应物理光路表名称
            
           string sLanidFilter = "";
            int j = 0;
            foreach (DataRow dr in planTable.Rows)
            {
                string[] plannames = dr[0].ToString().Split('━');
                if (j == 0)
                {
                    sLanidFilter = "'" + escapeSql(plannames[0].ToString()) + "'";
                }
                else
                {
                    sLanidFilter = sLanidFilter + ",'" + escapeSql(plannames[0].ToString()) + "'";
                    sLanidFilter = sLanidFilter + ",'" + escapeSql(plannames[1].ToString())+ "'";
                }
                j++;
            }
            planTable.Dispose();
            sPLanname = "select id,type from gis_jxh where name in (" + sLanidFilter + ")";
            DataTable jxhTable = OracleHelper.GetDataTable(sPLanname);

            // Each splice box found adds its full allowance divided by 1000 once, and several
            // boxes with the same name each add it. The route-based totals below instead add half
            // per route end.
            foreach (DataRow dr in jxhTable.Rows)
            {
                if (dr[1].ToString().Trim() == "直通接续")
                {
                    dTotalLength += ((double)ijxshz) / 1000;
                }
                else if (dr[1].ToString().Trim() == "分歧接续")
                {
                    dTotalLength += ((double)ijxffh) / 1000;
                }
            }
            jxhTable.Dispose();
           
            return dTotalLength;
        }
        /// <summary>
        /// 获取光路段总长度
        /// </summary>
        /// <returns></returns>
        public static double getAllPLanLength() {
            // Network-wide total using the same segment weighting as getLanLength, limited to rows
            // with nettype 0 or null and DESIGNSTATE 2 or null. The allowances are then added per
            // physical route end rather than per cable. Every route name A━B is split, and each
            // end adds at most one station allowance and half a splice-box allowance, the same
            // endpoint scheme used by getOnePLanLength and getPLanLength.
            double dTotalLength = 0;
            int i330kv = 0, i110kv = 0, inode = 0, ijxshz = 0, ijxffh = 0;
            try
            {
                i330kv = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "330kV"));
            }
            catch
            {
            }
            try
            {
                i110kv = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "110kV"));
            }
            catch
            {
            }
            try
            {
                inode = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "机构"));
            }
            catch
            {
            }
            try
            {
                ijxshz = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "直通接续盒"));
            }
            catch
            {
            }
            try
            {
                ijxffh = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "分歧接续盒"));
            }
            catch
            {
            }
            //ADSS	OPGW	GYF	WOP	
            double dADSS = 1, dOPGW = 1, dGYF = 1, dWOP = 1, iZM = 1, iDLGD = 1, iQSZCS = 1, iDXFHS = 1, iJKFHS = 1, i10kvgx = 1, inzt = 1;
            try
            {
                dADSS = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "ADSS"));
            }
            catch { }
            try
            {
                dOPGW = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "OPGW"));
            }
            catch
            {
            }
            try
            {
                dGYF = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "GYF"));
            }
            catch
            {
            }
            try
            {
                dWOP = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "WOP"));
            }
            catch
            {
            }

            try
            {
                iZM = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "直埋"));
            }
            catch
            {
            }
            try
            {
                iDLGD = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "电缆沟道"));
            }
            catch
            {
            }

            try
            {
                iQSZCS = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "全塑自承式"));
            }
            catch { }
            try
            {
                iDXFHS = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "地线缠绕复合式"));
            }
            catch
            {
            }
            try
            {
                iJKFHS = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "架空地线复合式"));
            }
            catch
            {
            }
            try
            {
                i10kvgx = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "10kV钢线悬挂"));
            }
            catch
            {
            }
            try
            {
                inzt = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "耐张塔"));
            }
            catch
            {
            }

            // This filter applies to the segment sums only; the endpoint pass below walks every
            // row of gis_physical_lan without it.
            string oldsql = "select gis_zd_lan_model.name,gis_zd_build_type.name,gis_lan_segment.length,gis_lan_segment.len_redundancy from gis_lan_segment left join gis_physical_lan on gis_lan_segment.phy_lan_id=gis_physical_lan.id left join gis_zd_lan_model on gis_zd_lan_model.id=gis_physical_lan.model_id left join gis_zd_build_type on gis_zd_build_type.id=gis_lan_segment.build_type where (nettype=0 or nettype is null) and  (DESIGNSTATE=2 or DESIGNSTATE is null)";
            DataTable dt = OracleHelper.GetDataTable(oldsql);
            if (dt.Rows.Count == 0)
                return 0;

            foreach (DataRow dr in dt.Rows)
            {
                double dclength = 0;
                try
                {
                    dclength = Convert.ToDouble(dr["length"]);
                }
                catch
                {

                }
                double dcyd = 0;
                try
                {
                    dcyd = Convert.ToInt32(dr["len_redundancy"]);
                }
                catch
                {
                }
                double dAreaCoeff = dclength;
                switch (dr[0].ToString().Trim())
                {
                    case "ADSS":
                        dAreaCoeff = dAreaCoeff * dADSS;
                        break;
                    case "OPGW":
                        dAreaCoeff = dAreaCoeff * dOPGW;
                        break;
                    case "GYF":
                        dAreaCoeff = dAreaCoeff * dGYF;
                        break;
                    case "WOP":
                        dAreaCoeff = dAreaCoeff * dWOP;
                        break;
                    default:
                        break;
                }
                switch (dr[1].ToString().Trim())
                {
                    case "直埋":
                        dAreaCoeff = dAreaCoeff * iZM;
                        break;
                    case "电缆沟道":
                        break;
                    case "全塑自承式":
                        dAreaCoeff = dAreaCoeff * iQSZCS;
                        break;
                    case "地线缠绕复合式":
                        dAreaCoeff = dAreaCoeff * iDXFHS;
                        break;
                    case "架空地线复合式":
                        dAreaCoeff = dAreaCoeff * iJKFHS;
                        break;
                    case "10kV钢线悬挂":
                        dAreaCoeff = dAreaCoeff * i10kvgx;
                        break;
                    default:
                        break;
                }
                dTotalLength = dTotalLength + dAreaCoeff;
                dTotalLength += dcyd / 1000;
            }
            dt.Dispose();

            // Three lookup tables are loaded once, so the per-route checks below search them in
            // memory: the route names; the stations as type name, code and grade; and the splice
            // boxes as type and name.
            string sPLanname = "select name from gis_physical_lan";
            DataTable planTable = OracleHelper.GetDataTable(sPLanname);//光缆段对应物理光路表名称
            string sBDZlanname = String.Format("select gis_zd_bdz_type.name,gis_bdz.code,gis_bdz.grade from gis_bdz left join gis_zd_bdz_type on gis_bdz.type_id=gis_zd_bdz_type.id");
            DataTable bdzlandt = OracleHelper.GetDataTable(sBDZlanname);
            string sLanidFilter = "select type,name from gis_jxh";
            DataTable jxhdt = OracleHelper.GetDataTable(sLanidFilter);
            string[] plannames;
            foreach (DataRow dr in planTable.Rows)
            {
                plannames = dr[0].ToString().Split('━');
                // Each end name is first turned into a station code through the cached
                // name-to-code table, then that code is looked up in bdzlandt. An unknown name
                // gives an empty code, and getBDZType explains what that matches. Every route name
                // must contain ━, or plannames[1] throws and the whole total fails.
                if (getBDZType(getBDZCode(plannames[0]),bdzlandt) == "330kV" || getBDZGrade(getBDZCode(plannames[0]),bdzlandt).ToUpper() == "330KV")
                {
                    dTotalLength += ((double)i330kv) / 1000;
                }
                else if (getBDZType(getBDZCode(plannames[0]), bdzlandt) == "110kV" || getBDZGrade(getBDZCode(plannames[0]), bdzlandt).ToUpper() == "110KV")
                {
                    dTotalLength += ((double)i110kv) / 1000;
                }
                else if (getBDZType(getBDZCode(plannames[0]), bdzlandt) == "机构")
                {
                    dTotalLength += ((double)inode)/ 1000;
                }
                if (getBDZType(getBDZCode(plannames[1]), bdzlandt) == "330kV" || getBDZGrade(getBDZCode(plannames[1]), bdzlandt).ToUpper() == "330KV")
                {
                    dTotalLength += ((double)i330kv) / 1000;
                }
                else if (getBDZType(getBDZCode(plannames[1]), bdzlandt) == "110kV" || getBDZGrade(getBDZCode(plannames[1]), bdzlandt).ToUpper() == "110KV")
                {
                    dTotalLength += ((double)i110kv) / 1000;
                }
                else if (getBDZType(getBDZCode(plannames[1]), bdzlandt) == "机构")
                {
                    dTotalLength += ((double)inode) / 1000;
                }
                // Splice-box ends are matched by the end name itself and add half the allowance. A
                // box that ends two routes therefore contributes ijxshz / 2000 from each, ijxshz /
                // 1000 in all. A name that is both a station and a splice box adds both
                // allowances.
                if (getJXHType(plannames[0], jxhdt) == "直通接续")
                {
                    dTotalLength += ((double)ijxshz)/2000 ;
                }
                else if (getJXHType(plannames[0], jxhdt) == "分歧接续")
                {
                    dTotalLength += ((double)ijxffh) / 2000;
                }
                if (getJXHType(plannames[1], jxhdt) == "直通接续")
                {
                    dTotalLength += ((double)ijxshz) / 2000;
                }
                else if (getJXHType(plannames[1], jxhdt) == "分歧接续")
                {
                    dTotalLength += ((double)ijxffh) / 2000;
                }
            }
            return dTotalLength;
        }
        /// <summary>
        /// 根据物理光路编号获取光缆段里程值
        /// </summary>
        /// <param name="phy_id"></param>
        /// <returns></returns>
        public static double getOnePLanLength(string phy_id)
        {
            // Same weighting and endpoint allowances as getAllPLanLength, limited to the segments
            // and the name of the one physical route phy_id. It returns 0 when the route has no
            // segments, before any endpoint allowance. Example: segments weighting to 4.2, end A
            // at a 110kV station with i110kv 50, and end B a 直通接续 box with ijxshz 20 give 4.2 +
            // 0.05 + 0.01 = 4.26.
            double dTotalLength = 0;
            int i330kv = 0, i110kv = 0, inode = 0, ijxshz = 0, ijxffh = 0;
            try
            {
                i330kv = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "330kV"));
            }
            catch
            {
            }
            try
            {
                i110kv = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "110kV"));
            }
            catch
            {
            }
            try
            {
                inode = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "机构"));
            }
            catch
            {
            }
            try
            {
                ijxshz = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "直通接续盒"));
            }
            catch
            {
            }
            try
            {
                ijxffh = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "分歧接续盒"));
            }
            catch
            {
            }
            //ADSS	OPGW	GYF	WOP	直埋	电缆沟道	全塑自承式	地线缠绕复合式	架空地线复合式 10kV钢线悬挂	耐张塔
            double dADSS = 1, dOPGW = 1, dGYF = 1, dWOP = 1, iZM = 1, iDLGD = 1, iQSZCS = 1, iDXFHS = 1, iJKFHS = 1, i10kvgx = 1, inzt = 1;
            try
            {
                dADSS = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "ADSS"));
            }
            catch { }
            try
            {
                dOPGW = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "OPGW"));
            }
            catch
            {
            }
            try
            {
                dGYF = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "GYF"));
            }
            catch
            {
            }
            try
            {
                dWOP = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "WOP"));
            }
            catch
            {
            }

            try
            {
                iZM = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "直埋"));
            }
            catch
            {
            }
            try
            {
                iDLGD = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "电缆沟道"));
            }
            catch
            {
            }

            try
            {
                iQSZCS = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "全塑自承式"));
            }
            catch { }
            try
            {
                iDXFHS = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "地线缠绕复合式"));
            }
            catch
            {
            }
            try
            {
                iJKFHS = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "架空地线复合式"));
            }
            catch
            {
            }
            try
            {
                i10kvgx = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "10kV钢线悬挂"));
            }
            catch
            {
            }
            try
            {
                inzt = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "耐张塔"));
            }
            catch
            {
            }

            string oldsql = "select gis_zd_lan_model.name,gis_zd_build_type.name,gis_lan_segment.length,gis_lan_segment.len_redundancy from gis_lan_segment left join gis_physical_lan on gis_lan_segment.phy_lan_id=gis_physical_lan.id left join gis_zd_lan_model on gis_zd_lan_model.id=gis_physical_lan.model_id left join gis_zd_build_type on gis_zd_build_type.id=gis_lan_segment.build_type where gis_physical_lan.id='" + escapeSql(phy_id) + "'";
            DataTable dt = OracleHelper.GetDataTable(oldsql);
            if (dt.Rows.Count == 0)
                return 0;

            foreach (DataRow dr in dt.Rows)
            {
                double dclength = 0;
                try
                {
                    dclength = Convert.ToDouble(dr["length"]);
                }
                catch
                {

                }
                double dcyd = 0;
                try
                {
                    dcyd = Convert.ToInt32(dr["len_redundancy"]);
                }
                catch
                {
                }
                double dAreaCoeff = dclength; 
                switch (dr[0].ToString().Trim())
                {
                    case "ADSS":
                        dAreaCoeff = dAreaCoeff * dADSS;
                         break;
                    case "OPGW":
                        dAreaCoeff = dAreaCoeff * dOPGW;
                        break;
                    case "GYF":
                        dAreaCoeff = dAreaCoeff * dGYF;
                        break;
                    case "WOP":
                        dAreaCoeff = dAreaCoeff * dWOP;
                        break;
                    default:
                        break;
                }
                switch (dr[1].ToString().Trim())
                {
                    case "直埋":
                        dAreaCoeff = dAreaCoeff * iZM;
                        break;
                    case "电缆沟道":
                        break;
                    case "全塑自承式":
                        dAreaCoeff = dAreaCoeff * iQSZCS;
                        break;
                    case "地线缠绕复合式":
                        dAreaCoeff = dAreaCoeff * iDXFHS;
                        break;
                    case "架空地线复合式":
                        dAreaCoeff = dAreaCoeff * iJKFHS;
                        break;
                    case "10kV钢线悬挂":
                        dAreaCoeff = dAreaCoeff * i10kvgx;
                        break;
                    default:
                        break;
                }
                dTotalLength = dTotalLength + dAreaCoeff;
                dTotalLength += dcyd / 1000;
            }
            dt.Dispose();

            string sPLanname = "select name from gis_physical_lan where id='" + escapeSql(phy_id) + "'";
            DataTable planTable = OracleHelper.GetDataTable(sPLanname);//光缆段对应物理光路表名称
            string sBDZlanname = String.Format("select gis_zd_bdz_type.name,gis_bdz.code,gis_bdz.grade from gis_bdz left join gis_zd_bdz_type on gis_bdz.type_id=gis_zd_bdz_type.id");
            DataTable bdzlandt = OracleHelper.GetDataTable(sBDZlanname);
            string sLanidFilter = "select type,name from gis_jxh";
            DataTable jxhdt = OracleHelper.GetDataTable(sLanidFilter);
            string[] plannames;
            // The route id normally gives one name row; each row found adds both of its ends'
            // allowances.
            foreach (DataRow dr in planTable.Rows)
            {
                plannames = dr[0].ToString().Split('━');
                if (getBDZType(getBDZCode(plannames[0]), bdzlandt) == "330kV" || getBDZGrade(getBDZCode(plannames[0]), bdzlandt).ToUpper() == "330KV")
                {
                    dTotalLength += ((double)i330kv) / 1000;
                }
                else if (getBDZType(getBDZCode(plannames[0]), bdzlandt) == "110kV" || getBDZGrade(getBDZCode(plannames[0]), bdzlandt).ToUpper() == "110KV")
                {
                    dTotalLength += ((double)i110kv) / 1000;
                }
                else if (getBDZType(getBDZCode(plannames[0]), bdzlandt) == "机构")
                {
                    dTotalLength += ((double)inode) / 1000;
                }
                if (getBDZType(getBDZCode(plannames[1]), bdzlandt) == "330kV" || getBDZGrade(getBDZCode(plannames[1]), bdzlandt).ToUpper() == "330KV")
                {
                    dTotalLength += ((double)i330kv) / 1000;
                }
                else if (getBDZType(getBDZCode(plannames[1]), bdzlandt) == "110kV" || getBDZGrade(getBDZCode(plannames[1]), bdzlandt).ToUpper() == "110KV")
                {
                    dTotalLength += ((double)i110kv) / 1000;
                }
                else if (getBDZType(getBDZCode(plannames[1]), bdzlandt) == "机构")
                {
                    dTotalLength += ((double)inode) / 1000;
                }
                if (getJXHType(plannames[0], jxhdt) == "直通接续")
                {
                    dTotalLength += ((double)ijxshz) / 2000;
                }
                else if (getJXHType(plannames[0], jxhdt) == "分歧接续")
                {
                    dTotalLength += ((double)ijxffh) / 2000;
                }
                if (getJXHType(plannames[1], jxhdt) == "直通接续")
                {
                    dTotalLength += ((double)ijxshz) / 2000;
                }
                else if (getJXHType(plannames[1], jxhdt) == "分歧接续")
                {
                    dTotalLength += ((double)ijxffh) / 2000;
                }
            }
            return dTotalLength;
        }
        /// <summary>
        /// 获取光路段总长度
        /// </summary>
        /// <returns></returns>
        public static DataTable getPLanLength(string phy_id,string name,int ascnum)
        {
            // Returns one row per segment of route phy_id, holding its ID and that segment's own
            // weighted length plus redundancy, not a running total. Rows follow the chain order
            // produced by getLanSegMentOrderbyName from the end names in name. The A-end
            // allowances are added to the first row and the B-end allowances to the last. Returns
            // null when no segment is found or none chains.
            string sordermode = "asc";
            // ascnum 1 sorts the query by segment id descending and anything else ascending; this
            // only decides which matching row the chaining meets first.
            if (ascnum == 1)
                sordermode = "desc";
            else
                sordermode = "asc";
            DataTable returndt = new DataTable();
            DataColumn dc1 = new DataColumn();
            dc1.ColumnName="ID";
            DataColumn dc2 = new DataColumn();
            dc2.ColumnName = "LENGTH";
            returndt.Columns.Add(dc1);
            returndt.Columns.Add(dc2);
            double dTotalLength = 0;
            int i330kv = 0, i110kv = 0, inode = 0, ijxshz = 0, ijxffh = 0;
            try
            {
                i330kv = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "330kV"));
            }
            catch
            {
            }
            try
            {
                i110kv = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "110kV"));
            }
            catch
            {
            }
            try
            {
                inode = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "机构"));
            }
            catch
            {
            }
            try
            {
                ijxshz = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "直通接续盒"));
            }
            catch
            {
            }
            try
            {
                ijxffh = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "分歧接续盒"));
            }
            catch
            {
            }
            //ADSS	OPGW	GYF	WOP	
            double dADSS = 1, dOPGW = 1, dGYF = 1, dWOP = 1, iZM = 1, iDLGD = 1, iQSZCS = 1, iDXFHS = 1, iJKFHS = 1, i10kvgx = 1, inzt = 1;
            try
            {
                dADSS = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "ADSS"));
            }
            catch { }
            try
            {
                dOPGW = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "OPGW"));
            }
            catch
            {
            }
            try
            {
                dGYF = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "GYF"));
            }
            catch
            {
            }
            try
            {
                dWOP = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "WOP"));
            }
            catch
            {
            }

            try
            {
                iZM = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "直埋"));
            }
            catch
            {
            }
            try
            {
                iDLGD = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "电缆沟道"));
            }
            catch
            {
            }

            try
            {
                iQSZCS = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "全塑自承式"));
            }
            catch { }
            try
            {
                iDXFHS = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "地线缠绕复合式"));
            }
            catch
            {
            }
            try
            {
                iJKFHS = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "架空地线复合式"));
            }
            catch
            {
            }
            try
            {
                i10kvgx = Convert.ToDouble(LocalLog.ReadValue("光缆统计参数", "10kV钢线悬挂"));
            }
            catch
            {
            }
            try
            {
                inzt = Convert.ToInt32(LocalLog.ReadValue("光缆统计参数", "耐张塔"));
            }
            catch
            {
            }

            string oldsql = "select gis_zd_lan_model.name as model,gis_zd_build_type.name as type,gis_lan_segment.length,gis_lan_segment.len_redundancy,gis_lan_segment.id,gis_lan_segment.name from gis_lan_segment left join gis_physical_lan on gis_lan_segment.phy_lan_id=gis_physical_lan.id left join gis_zd_lan_model on gis_zd_lan_model.id=gis_physical_lan.model_id left join gis_zd_build_type on gis_zd_build_type.id=gis_lan_segment.build_type where gis_physical_lan.id='" + escapeSql(phy_id) + "' order by gis_lan_segment.id "+sordermode+"";
            DataTable dt = OracleHelper.GetDataTable(oldsql);
            string key=name;
            // The reorder copies each chained row into a new table with columns model, type,
            // length, len_redundancy, ID and NAME, so dr[0] and dr[1] below are the model and
            // build-type names. A segment that never links into the chain is dropped and gets no
            // output row.
            dt=getLanSegMentOrderbyName(dt, key);
            if (dt.Rows.Count == 0)
                return null;
            DataRow returndr;
            foreach (DataRow dr in dt.Rows)
            {
               returndr = returndt.NewRow();
               returndr[0]= dr["ID"].ToString();
                double dclength = 0;
                try
                {
                    dclength = Convert.ToDouble(dr["length"]);
                }
                catch
                {

                }
                double dcyd = 0;
                try
                {
                    dcyd = Convert.ToInt32(dr["len_redundancy"]);
                }
                catch
                {
                }
                double dAreaCoeff = dclength;
                switch (dr[0].ToString().Trim())
                {
                    case "ADSS":
                        dAreaCoeff = dAreaCoeff * dADSS;
                        break;
                    case "OPGW":
                        dAreaCoeff = dAreaCoeff * dOPGW;
                        break;
                    case "GYF":
                        dAreaCoeff = dAreaCoeff * dGYF;
                        break;
                    case "WOP":
                        dAreaCoeff = dAreaCoeff * dWOP;
                        break;
                    default:
                        break;
                }
                switch (dr[1].ToString().Trim())
                {
                    case "直埋":
                        dAreaCoeff = dAreaCoeff * iZM;
                        break;
                    case "电缆沟道":
                        break;
                    case "全塑自承式":
                        dAreaCoeff = dAreaCoeff * iQSZCS;
                        break;
                    case "地线缠绕复合式":
                        dAreaCoeff = dAreaCoeff * iDXFHS;
                        break;
                    case "架空地线复合式":
                        dAreaCoeff = dAreaCoeff * iJKFHS;
                        break;
                    case "10kV钢线悬挂":
                        dAreaCoeff = dAreaCoeff * i10kvgx;
                        break;
                    default:
                        break;
                }
                // The redundancy is added to this segment's value before it is stored, and
                // dTotalLength is reset after each row, so every row carries only its own segment.
                dAreaCoeff += dcyd / 1000;
                dTotalLength = dTotalLength + dAreaCoeff;
                returndr[1] = dTotalLength;
                returndt.Rows.Add(returndr);
                dTotalLength= 0;

            }
            dt.Dispose();

            string sPLanname = "select name from gis_physical_lan where id='" + escapeSql(phy_id) + "'";
            DataTable planTable = OracleHelper.GetDataTable(sPLanname);//光缆段对应物理光路表名称
            string sBDZlanname = String.Format("select gis_zd_bdz_type.name,gis_bdz.code,gis_bdz.grade from gis_bdz left join gis_zd_bdz_type on gis_bdz.type_id=gis_zd_bdz_type.id");
            DataTable bdzlandt = OracleHelper.GetDataTable(sBDZlanname);
            string sLanidFilter = "select type,name from gis_jxh";
            DataTable jxhdt = OracleHelper.GetDataTable(sLanidFilter);
            string[] plannames;
            foreach (DataRow dr in planTable.Rows)
            {
                plannames = dr[0].ToString().Split('━');
                if (getBDZType(getBDZCode(plannames[0]), bdzlandt) == "330kV" || getBDZGrade(getBDZCode(plannames[0]), bdzlandt).ToUpper() == "330KV")
                {
                    dTotalLength += ((double)i330kv) / 1000;
                }
                else if (getBDZType(getBDZCode(plannames[0]), bdzlandt) == "110kV" || getBDZGrade(getBDZCode(plannames[0]), bdzlandt).ToUpper() == "110KV")
                {
                    dTotalLength += ((double)i110kv) / 1000;
                }
                else if (getBDZType(getBDZCode(plannames[0]), bdzlandt) == "机构")
                {
                    dTotalLength += ((double)inode) / 1000;
                }
               
                // Each end on a splice box adds half the allowance, as in the route total. Both
                // are added to the first and last rows respectively, which are also stored back
                // as strings.
                if (getJXHType(plannames[0], jxhdt) == "直通接续")
                {
                    dTotalLength += ((double)ijxshz) / 2000;
                }
                else if (getJXHType(plannames[0], jxhdt) == "分歧接续")
                {
                    dTotalLength += ((double)ijxffh) / 2000;
                }
                // The A-end sum is added to the first row. Example: a first row of 1.5 and an A
                // end at a 330kV station with i330kv 80 becomes 1.58. With a single segment, both
                // end adjustments land on the same row.
                if (returndt.Rows.Count > 0)
                    returndt.Rows[0][1] = Convert.ToString(Convert.ToDouble(returndt.Rows[0][1])+ dTotalLength);
                dTotalLength = 0;
                if (getBDZType(getBDZCode(plannames[1]), bdzlandt) == "330kV" || getBDZGrade(getBDZCode(plannames[1]), bdzlandt).ToUpper() == "330KV")
                {
                    dTotalLength += ((double)i330kv) / 1000;
                }
                else if (getBDZType(getBDZCode(plannames[1]), bdzlandt) == "110kV" || getBDZGrade(getBDZCode(plannames[1]), bdzlandt).ToUpper() == "110KV")
                {
                    dTotalLength += ((double)i110kv) / 1000;
                }
                else if (getBDZType(getBDZCode(plannames[1]), bdzlandt) == "机构")
                {
                    dTotalLength += ((double)inode) / 1000;
                }
                if (getJXHType(plannames[1], jxhdt) == "直通接续")
                {
                    dTotalLength += ((double)ijxshz) / 2000;
                }
                else if (getJXHType(plannames[1], jxhdt) == "分歧接续")
                {
                    dTotalLength += ((double)ijxffh) / 2000;
                }
                // The B-end sum, built afresh after the reset, goes onto the last row in chain
                // order.
                if (returndt.Rows.Count > 0)
                    returndt.Rows[returndt.Rows.Count-1][1] = Convert.ToString(Convert.ToDouble(returndt.Rows[returndt.Rows.Count - 1][1]) + dTotalLength);
                dTotalLength = 0;
            }
            return returndt;
        }


        /// <summary>
        /// 根据变电站编号从列表中搜索型号，用于光缆段统计特殊设置
        /// </summary>
        /// <param name="sBDZCode"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        static string getBDZType(string sBDZCode,DataTable dt)
        {
            // Linear search over bdzlandt rows laid out as type name, code and grade; the first
            // row whose code matches wins, and no match returns "". An empty code, as getBDZCode
            // gives for an unknown name, matches the first station whose code is null or empty,
            // because a DBNull value's ToString is empty.
            foreach (DataRow dr in dt.Rows)
            {
                if (dr[1].ToString() == sBDZCode)
                {
                    return dr[0].ToString();
                }
            }
            return "";
        }
        /// <summary>
        /// Same search returning the grade column. Callers call ToUpper on the result, which works
        /// because a miss gives "" rather than null.
        /// </summary>
        static string getBDZGrade(string sBDZCode,DataTable dt)
        {
            foreach (DataRow dr in dt.Rows)
            {
                if (dr[1].ToString() == sBDZCode)
                {
                    return dr[2].ToString();
                }
            }
            return "";
        }
        /// <summary>
        /// 根据接续盒名称从列表中搜索类型，用于光缆段统计特殊设置
        /// </summary>
        /// <param name="sJXHName"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        static string getJXHType(string sJXHName, DataTable dt)
        {
            // Same search over splice-box rows laid out as type and name, matched by exact name;
            // the first match's type is returned, or "" when none matches.
            foreach (DataRow dr in dt.Rows)
            {
                if (dr[1].ToString() == sJXHName)
                {
                    return dr[0].ToString();
                }
            }
            return "";
        }
        /// <summary>
        /// 修改物理光路模型
        /// </summary>
        /// <param name="phy_id">物理光路编号</param>
        /// <param name="module_id">模型编号</param>
        public static void modifyPhyLanModelStyle(string phy_id, string module_id)
        {
            // Copies the model's STYLE into the second mi_style part, the pattern, of every
            // segment on route phy_id, keeping the width and colour parts. Rows[0] throws when
            // module_id names no model, before any segment is touched.
            string sLanId, sLansegStyle;
            string[] sLanSegStyle;
            string sSQL;
            string model_pattern = OracleHelper.GetDataTable(string.Format("select style from gis_zd_lan_model where id ='{0}'", escapeSql(module_id))).Rows[0][0].ToString();
            string oldsql = string.Format("select id,mi_style from gis_lan_segment where phy_lan_id = '{0}'", escapeSql(phy_id));
            DataTable odt = OracleHelper.GetDataTable(oldsql);
            foreach (DataRow orow in odt.Rows)
            {
                sLansegStyle = orow[1].ToString();
                sLanSegStyle = sLansegStyle.Split(',');
                // The model's STYLE replaces the whole second part: style 5 turns "Pen (2,1,255)"
                // into "Pen (2,5,255)".
                sLanSegStyle[1] = model_pattern;
                sLansegStyle = sLanSegStyle[0] + "," + sLanSegStyle[1] + "," + sLanSegStyle[2];
                sSQL = string.Format("update gis_lan_segment set mi_style='{0}' where id='{1}'", escapeSql(sLansegStyle), escapeSql(orow[0].ToString()));
                OracleHelper.ExecSql(sSQL);
            }
                
        }
        /// <summary>
        /// 修改物理光路建设方式颜色
        /// </summary>
        /// <param name="lan_seg_id">光缆段编号</param>
        /// <param name="build_id">建设方式编号</param>
        public static void modifyPhyLanBuildStyle(string lan_seg_id, string build_id)
        {
            // Puts the build type's colour, with the closing parenthesis, into the third mi_style
            // part of the single segment lan_seg_id. An unknown build_id throws before any update,
            // and an unknown segment id updates nothing.
            string sLansegStyle;
            string[] sLanSegStyle;
            string sSQL;
            string model_color = OracleHelper.GetDataTable(string.Format("select color from gis_zd_build_type where id ='{0}'", escapeSql(build_id))).Rows[0][0].ToString();
            string oldsql = string.Format("select id,mi_style from gis_lan_segment where id = '{0}'", escapeSql(lan_seg_id));
            DataTable odt = OracleHelper.GetDataTable(oldsql);
            foreach (DataRow orow in odt.Rows)
            {
                sLansegStyle = orow[1].ToString();
                sLanSegStyle = sLansegStyle.Split(',');
                sLanSegStyle[2] = model_color +")";
                sLansegStyle = sLanSegStyle[0] + "," + sLanSegStyle[1] + "," + sLanSegStyle[2];
                sSQL = string.Format("update gis_lan_segment set mi_style='{0}' where id='{1}'", escapeSql(sLansegStyle), escapeSql(orow[0].ToString()));
                OracleHelper.ExecSql(sSQL);
            }
        }
        /// <summary>
        /// 按照名称中变电站A━B的顺序排列DataTable
        /// </summary>
        /// <param name="plandt">列表</param>
        /// <param name="bdzcode_key">关键字</param>
        /// <returns></returns>
        public static DataTable getPLanOrderbyName(DataTable plandt, string bdzcode_key)
        {
            // Builds a chain from rows whose second column holds names "A━B". Each of up to Count
            // passes takes the first remaining row touching bdzcode_key at either end, or else
            // touching the far end reached by the previous row, copies its ID, NAME and LENGTH,
            // and removes it from plandt. Key matches are tested before the chain end in every
            // pass. Example with key "A" and rows "B━C", "A━B": pass one takes "A━B" and moves on
            // to B, pass two takes "B━C". Rows that never link stay in the caller's plandt.
            DataTable returndt = new DataTable();
            DataColumn dc1 = new DataColumn();
            dc1.ColumnName = "ID";
            DataColumn dc2 = new DataColumn();
            dc2.ColumnName = "NAME";
            DataColumn dc3 = new DataColumn();
            dc3.ColumnName = "LENGTH";
            returndt.Columns.Add(dc1);
            returndt.Columns.Add(dc2);
            returndt.Columns.Add(dc3);
            DataRow returndr;
            string sFind = "";
            for (int i = plandt.Rows.Count, j = 0; j < i; j++) {
                foreach (DataRow dr1 in plandt.Rows)
                {
                    if (dr1[1].ToString().Split('━')[0].ToString() == bdzcode_key)
                    {
                        returndr = returndt.NewRow();
                        returndr[0] = dr1[0].ToString();
                        returndr[1] = dr1[1].ToString();
                        returndr[2] = dr1[2].ToString();
                        returndt.Rows.Add(returndr);
                        sFind = dr1[1].ToString().Split('━')[1].ToString();
                        // Removing dr1 inside the foreach works only because the break leaves that
                        // enumeration at once; the next pass starts a new one.
                        plandt.Rows.Remove(dr1);
                        break;
                    }
                    else if (dr1[1].ToString().Split('━')[1].ToString() == bdzcode_key)
                    {
                        returndr = returndt.NewRow();
                        returndr[0] = dr1[0].ToString();
                        returndr[1] = dr1[1].ToString();
                        returndr[2] = dr1[2].ToString();
                        returndt.Rows.Add(returndr);
                        sFind = dr1[1].ToString().Split('━')[0].ToString();
                        plandt.Rows.Remove(dr1);
                        break;
                    }
                    else if (dr1[1].ToString().Split('━')[0].ToString() == sFind)
                    {
                        returndr = returndt.NewRow();
                        returndr[0] = dr1[0].ToString();
                        returndr[1] = dr1[1].ToString();
                        returndr[2] = dr1[2].ToString();
                        returndt.Rows.Add(returndr);
                        sFind = dr1[1].ToString().Split('━')[1].ToString();
                        plandt.Rows.Remove(dr1);
                        break;
                    }
                    else if (dr1[1].ToString().Split('━')[1].ToString() == sFind)
                    {
                        returndr = returndt.NewRow();
                        returndr[0] = dr1[0].ToString();
                        returndr[1] = dr1[1].ToString();
                        returndr[2] = dr1[2].ToString();
                        returndt.Rows.Add(returndr);
                        sFind = dr1[1].ToString().Split('━')[0].ToString();
                        plandt.Rows.Remove(dr1);
                        break;
                    }
                }
            }
            return returndt;
        }


        /// <summary>
        /// 按连接顺序排列光缆段编号
        /// </summary>
        /// <param name="lan_name">光缆名称或物理光路编号</param>
        /// <param name="num">0按光缆名称查询，否则按物理光路编号查询</param>
        /// <returns></returns>
        public static DataTable SortLanID(string lan_name,int num)
        {
            // Orders segment ids by walking along shared start and end ids from a start node. With
            // num 0, lan_name is a gis_lan name and the walk starts at that cable's start station
            // node. Otherwise lan_name is a physical route id, and the walk starts at the node of
            // the station, or failing that the splice box, named first in the route name. The
            // result holds one id per segment in walking order; if the walk gets stuck, it is
            // replaced by an empty row followed by the node where it stopped.
            DataTable returndt = new DataTable();
            returndt.Columns.Add("id");
            DataTable dt = new DataTable();
            string nodeid = string.Empty;
            string other = "";
            if (num == 0)
            {
                dt = OracleHelper.GetDataTable("select s.id,s.name,s.start_id,s.end_id,b.node_id from gis_lan_segment s,gis_lan l,gis_physical_lan p,gis_bdz b where l.name='" + escapeSql(lan_name) + "' and (l.id = p.lan_id or l.id = p.lan_id1 or l.id = p.lan_id2) and s.phy_lan_id=p.id and b.id = l.start_id order by s.id");

                // With num 0, a cable with no matching segment makes Rows[0] throw.
                nodeid = dt.Rows[0][4].ToString();

            }
            else
            {
                dt = OracleHelper.GetDataTable("select distinct s.id,s.name,s.start_id,s.end_id,p.name from gis_lan_segment s,gis_physical_lan p,gis_bdz b where p.id='" + escapeSql(lan_name) + "' and s.phy_lan_id = p.id");
                // The part of the route name before ━ is resolved against gis_bdz first, then
                // gis_jxh; if neither has it, nodeid stays empty.
                DataTable replacedt = OracleHelper.GetDataTable("select node_id from gis_bdz where name = '" + escapeSql(dt.Rows[0][4].ToString().Split('━')[0].ToString()) + "'");
                if (replacedt.Rows.Count > 0)
                {
                    nodeid = replacedt.Rows[0][0].ToString();
                }
                else
                {
                    replacedt = OracleHelper.GetDataTable("select node_id from gis_jxh where name = '" + escapeSql(dt.Rows[0][4].ToString().Split('━')[0].ToString()) + "'");
                    if (replacedt.Rows.Count > 0)
                    {
                        nodeid = replacedt.Rows[0][0].ToString();
                    }
                }
            }
            // The copy drives a pass that leaves one row per distinct start_id/end_id pair: the
            // last row of each duplicate group survives, and survivors keep their original
            // relative order.
            DataTable dtCopy = dt.Copy();
            foreach (DataRow drCopy in dtCopy.Rows)
            {
                // Each pass removes the head of dt, which is the row drCopy was copied from,
                // because every earlier pass either dropped its row or moved it to the end.
                foreach (DataRow dr in dt.Rows)
                {
                    if (drCopy[0].ToString() == drCopy[0].ToString())
                    {
                        dt.Rows.Remove(dr);
                        break;
                    }
                }
                bool bExists = false;
                foreach (DataRow dr in dt.Rows)
                {
                    // Rows are duplicates only when start_id and end_id both match in the same
                    // orientation; A→B and B→A stay as two rows.
                    if ((drCopy[2].ToString() == dr[2].ToString() && drCopy[3].ToString() == dr[3].ToString()))
                    {
                        bExists = true;
                        break;
                    }
                }
                if (!bExists)
                {
                    DataRow dr1 = dt.NewRow();
                    for (int ii = 0; ii < dt.Columns.Count; ii++)
                    {
                        dr1[ii] = drCopy[ii];
                    }
                    dt.Rows.Add(dr1);
                }
            }

            // The count is fixed before the walk, allowing at most one step per segment. Each step
            // moves nodeid to the far end of the segment just used and keeps the near end in
            // other, so getlanid does not pick a segment leading straight back to the previous
            // node.
            for (int i = dt.Rows.Count, j = 0; j < i; j++)
            {
                DataRow returndr = returndt.NewRow();   
                ArrayList list=getlanid(dt, other, nodeid);
                if (list.Count > 0)
                {
                    returndr[0] = list[0].ToString();
                    nodeid = list[1].ToString();
                    other = list[2].ToString();
                    returndt.Rows.Add(returndr);
                    // list[3] is the row's index in dt, still valid because dt is not changed
                    // between getlanid and this removal.
                    dt.Rows.Remove(dt.Rows[Convert.ToInt32(list[3].ToString())]);
                }
                else
                {
                    // Example: segments 1 (N1→N2) and 2 (N3→N4) walked from N1. Step one outputs 1
                    // and moves to N2; step two finds nothing at N2, so the result becomes an
                    // empty row followed by a row holding N2.
                    returndt.Rows.Clear();
                    returndt.Rows.Add(returndt.NewRow());
                    returndr[0] = nodeid;                    
                    returndt.Rows.Add(returndr);
                    break;
                }


            }
            return returndt;
            
        }
        /// <summary>
        /// 获取光路段ID
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="theother"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        static ArrayList getlanid(DataTable dt, string theother, string id)
        {
            // Returns [segment id, far end, near end, row index] for the first row of dt with
            // either end equal to id, or an empty list. Columns 2 and 3 are the start and end ids,
            // and the far end is whichever of them is not id. When theother is set, a row whose
            // far end would be theother is skipped.
            if (theother != "")
            {
                ArrayList al = new ArrayList();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i][2].ToString() == id && dt.Rows[i][3].ToString() != theother)
                    {
                        al.Add(dt.Rows[i][0].ToString());
                        al.Add(dt.Rows[i][3].ToString());
                        al.Add(dt.Rows[i][2].ToString());
                        al.Add(i);
                        return al;
                    }
                    else if (dt.Rows[i][3].ToString() == id && dt.Rows[i][2].ToString() != theother)
                    {
                        al.Add(dt.Rows[i][0].ToString());
                        al.Add(dt.Rows[i][2].ToString());
                        al.Add(dt.Rows[i][3].ToString());
                        al.Add(i);
                        return al;
                    }
                }
                return al;
            }
            else
            {
                ArrayList al = new ArrayList();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i][2].ToString() == id)
                    {
                        al.Add(dt.Rows[i][0].ToString());
                        al.Add(dt.Rows[i][3].ToString());
                        al.Add(dt.Rows[i][2].ToString());
                        al.Add(i);
                        return al;
                    }
                    else if (dt.Rows[i][3].ToString() == id)
                    {
                        al.Add(dt.Rows[i][0].ToString());
                        al.Add(dt.Rows[i][2].ToString());
                        al.Add(dt.Rows[i][3].ToString());
                        al.Add(i);
                        return al;
                    }
                }
                return al;
            }
        }
        /// <summary>
        /// 按照名称中变电站A━B的顺序排列DataTable
        /// </summary>
        /// <param name="plandt">列表</param>
        /// <param name="bdzcode_key">关键字</param>
        /// <returns></returns>
        public static DataTable getLanSegMentOrderbyName(DataTable plandt, string bdzcode_key)
        {
            // Chains segment rows by their NAME column, index 5, like getPLanOrderbyName, but
            // resolves the two route ends first. A key without ━ is used for both ends. Otherwise
            // each part is kept if gis_bdz has a station of that name, or else replaced by the
            // name of the gis_node linked to the gis_jxh box of that name; an end that resolves to
            // nothing stays "". Input columns must be model, type, length, len_redundancy, ID and
            // NAME in that order, and all are copied out as text. plandt loses every chained row.
            DataTable returndt = new DataTable();
            DataColumn dc1 = new DataColumn();
            dc1.ColumnName = "model";
            DataColumn dc2 = new DataColumn();
            dc2.ColumnName = "type";
            DataColumn dc3 = new DataColumn();
            dc3.ColumnName = "length";
            DataColumn dc4 = new DataColumn();
            dc4.ColumnName = "len_redundancy";
            DataColumn dc5 = new DataColumn();
            dc5.ColumnName = "ID";
            DataColumn dc6 = new DataColumn();
            dc6.ColumnName = "NAME";
            returndt.Columns.Add(dc1);
            returndt.Columns.Add(dc2);
            returndt.Columns.Add(dc3);
            returndt.Columns.Add(dc4);
            returndt.Columns.Add(dc5);
            returndt.Columns.Add(dc6);
            DataRow returndr;
            string sFind = "";
            string sFindStart = "",sFindStartID="",sFindEndID="";
            string sFindEnd = "";
            if (bdzcode_key.Split('━').Length == 1)
            {
                sFindStart = bdzcode_key;
                sFindEnd = bdzcode_key;
            }
            else
            {
                string sql = "select t.code,t.grade from gis_bdz t where name='" + escapeSql(bdzcode_key.Split('━')[0].ToString()) + "'";
                DataTable bdztable = OracleHelper.GetDataTable(sql);
                if (bdztable.Rows.Count>0)
                {
                    sFindStart = bdzcode_key.Split('━')[0].ToString();
                }
                else
                {
                    try
                    {
                        // A missing splice box makes Rows[0] throw, and the catch leaves that end
                        // as "".
                        sFindStart = OracleHelper.GetDataTable("select (select name from gis_node where id=t.node_id)node_id from gis_jxh t where name ='" + escapeSql(bdzcode_key.Split('━')[0].ToString()) + "'").Rows[0][0].ToString();
                    }
                    catch (Exception) { }
                }
                sql = "select t.code,t.grade from gis_bdz t where name='" + escapeSql(bdzcode_key.Split('━')[1].ToString()) + "'";
                bdztable = OracleHelper.GetDataTable(sql);
                if (bdztable.Rows.Count > 0)
                {
                    sFindEnd = bdzcode_key.Split('━')[1].ToString();
                }
                else
                {
                    try
                    {
                        sFindEnd = OracleHelper.GetDataTable("select (select name from gis_node where id=t.node_id)node_id from gis_jxh t where name ='" + escapeSql(bdzcode_key.Split('━')[1].ToString()) + "'").Rows[0][0].ToString();
                    }
                    catch (Exception) { }
                }
            }
            for (int i = plandt.Rows.Count, j = 0; j < i; j++)
            {
                foreach (DataRow dr1 in plandt.Rows)
                {
                    // Either route end may match either part of a segment name, so the chain
                    // starts from whichever end a remaining segment touches first; end matches are
                    // tested before the chain end in every pass.
                    if (dr1[5].ToString().Split('━')[0].ToString() == sFindStart || dr1[5].ToString().Split('━')[0].ToString() == sFindEnd)
                    {
                        returndr = returndt.NewRow();
                        returndr[0] = dr1[0].ToString();
                        returndr[1] = dr1[1].ToString();
                        returndr[2] = dr1[2].ToString();
                        returndr[3] = dr1[3].ToString();
                        returndr[4] = dr1[4].ToString();
                        returndr[5] = dr1[5].ToString();
                        returndt.Rows.Add(returndr);
                        sFind = dr1[5].ToString().Split('━')[1].ToString();
                        plandt.Rows.Remove(dr1);
                        break;
                    }
                    else if (dr1[5].ToString().Split('━')[1].ToString() == sFindStart || dr1[5].ToString().Split('━')[1].ToString() == sFindEnd)
                    {
                        returndr = returndt.NewRow();
                        returndr[0] = dr1[0].ToString();
                        returndr[1] = dr1[1].ToString();
                        returndr[2] = dr1[2].ToString();
                        returndr[3] = dr1[3].ToString();
                        returndr[4] = dr1[4].ToString();
                        returndr[5] = dr1[5].ToString();
                        returndt.Rows.Add(returndr);
                        sFind = dr1[5].ToString().Split('━')[0].ToString();
                        plandt.Rows.Remove(dr1);
                        break;
                    }
                    else if (dr1[5].ToString().Split('━')[0].ToString() == sFind)
                    {
                        returndr = returndt.NewRow();
                        returndr[0] = dr1[0].ToString();
                        returndr[1] = dr1[1].ToString();
                        returndr[2] = dr1[2].ToString();
                        returndr[3] = dr1[3].ToString();
                        returndr[4] = dr1[4].ToString();
                        returndr[5] = dr1[5].ToString();
                        returndt.Rows.Add(returndr);
                        sFind = dr1[5].ToString().Split('━')[1].ToString();
                        plandt.Rows.Remove(dr1);
                        break;
                    }
                    else if (dr1[5].ToString().Split('━')[1].ToString() == sFind)
                    {
                        returndr = returndt.NewRow();
                        returndr[0] = dr1[0].ToString();
                        returndr[1] = dr1[1].ToString();
                        returndr[2] = dr1[2].ToString();
                        returndr[3] = dr1[3].ToString();
                        returndr[4] = dr1[4].ToString();
                        returndr[5] = dr1[5].ToString();
                        returndt.Rows.Add(returndr);
                        sFind = dr1[5].ToString().Split('━')[0].ToString();
                        plandt.Rows.Remove(dr1);
                        break;
                    }
                }
            }
            return returndt;
        }

        /// <summary>
        /// 检查文本是否含有单引号
        /// 20140203修改，增加检查逗号
        /// </summary>
        /// <param name="con"></param>
        /// <returns></returns>
        public static int chekString(Control con)
        {
            // Replaces each ASCII apostrophe with ’ and each ASCII comma with the full-width ， in
            // con.Text, then writes the result back. Assigning Text raises the control's
            // TextChanged event when the value differs. Always returns 0.
            string sValue = con.Text;
            sValue=sValue.Replace('\'','’');
            sValue = sValue.Replace(',', '，');
            con.Text = sValue;
            return 0;
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="sValue"></param>
        /// <returns></returns>
        static string escapeSql(string sValue)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal: it's
            // becomes it''s. A null stays null, which String.Format and string concatenation
            // render as empty text.
            if (sValue == null)
                return sValue;
            return sValue.Replace("'", "''");
        }
        /// <summary>
        /// Counts the user as logged in when tab_users.edtime lies no more than 15 seconds before
        /// the database clock; an edtime in the future gives a negative span and also counts. If
        /// the database time can't be read the result is true; if the user's edtime can't be read
        /// it is false. Example: sysdate 10:00:12 and edtime 10:00:00 give 12 seconds, true; at
        /// 10:00:20 it is 20 seconds, false.
        /// </summary>
        public static bool isLogin(string sUserID)
        {
            try
            {
                DateTime tNow = DateTime.Now;
                // Both times come from the database, so the 15-second window doesn't depend on
                // this machine's clock; the to_char text is parsed by Convert.ToDateTime with the
                // current culture.
                string sSQL = "select to_char(sysdate,'yyyy-MM-dd HH24:mi:ss') from dual";
                try
                {
                    using (OracleDataReader dr = OracleHelper.GetDataReader(sSQL))
                    {
                        tNow = Convert.ToDateTime(dr[0].ToString());
                    }
                }
                catch (System.Exception)
                {
                    return true;
                }

                DateTime tLogin = DateTime.Now;
                sSQL = string.Format("select edtime from tab_users where user_id='{0}'", escapeSql(sUserID));
                try
                {
                    using (OracleDataReader dr = OracleHelper.GetDataReader(sSQL))
                    {
                        tLogin = Convert.ToDateTime(dr[0].ToString());
                    }
                }
                catch (System.Exception)
                {
                    return false;
                }
                TimeSpan tSpan = tNow - tLogin;
                if (tSpan.TotalSeconds > 15)
                {
                    return false;
                }
                else
                {
                    return true;
                }
                       
            }
            catch
            {
                return false;
            }
            
        }
        /// <summary>
        /// Writes one fixed pen string to every segment of build type iBuildType whose physical
        /// route uses model iLanModelId. The writes are batched UPDATEs whose IN lists carry the
        /// segment ids. Width 2, pattern 2 and colour 255 give "Pen (2,2,255)", whatever the
        /// segment's previous style was. A failed batch is ignored, and later batches still run.
        /// </summary>
        public static void setStyle(int iBuildType, int iLanModelId, int iWidth, int iPattern, int iColor)
        {

            string sSql = string.Format("select gis_lan_segment.id,gis_lan_segment.mi_style from gis_lan_segment  left join gis_physical_lan on gis_physical_lan.id=gis_lan_segment.phy_lan_id where gis_lan_segment.build_type={0} and gis_physical_lan.model_id={1}", iBuildType.ToString(), iLanModelId.ToString());
            DataTable dt = OracleHelper.GetDataTable(sSql);
            string sLanSegStyle = "";
            string ssql;
            string filter="";
            int c=0;
            // c counts ids in the current batch minus one, and the flush happens once c reaches
            // 500, so a full batch carries 501 ids, under Oracle's 1000-expression limit for an IN
            // list. The shorter last batch is flushed at the final row: 1200 rows give batches of
            // 501, 501 and 198. An empty result runs no UPDATE.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (c == 0)
                {
                    filter = filter + "'" + escapeSql(dt.Rows[i][0].ToString()) + "'";
                    sLanSegStyle = dt.Rows[0][1].ToString();
                }
                else
                {
                    filter=filter+",'"+escapeSql(dt.Rows[i][0].ToString())+"'";

                }
                if (c >= 500||i==dt.Rows.Count-1)
                {
                    sLanSegStyle = "Pen (" + iWidth.ToString() + "," + iPattern.ToString() + "," + iColor.ToString() + ")";
                    // The UPDATE repeats the build_type test, so a segment whose build type
                    // changed after the select is left alone.
                    ssql = string.Format("update gis_lan_segment set mi_style='{0}' where build_type={1} and id in {2}", sLanSegStyle,
                        iBuildType.ToString(), "(" + filter + ")");
                    try
                    {
                        OracleHelper.ExecSql(ssql);
                    }
                    catch (Exception) { }
                    
                    c = 0;
                    filter = "";
                }
                else
                {
                    c++;
                }



            }
        }
        /// <summary>
        /// Calls setStyle for every pair of selected build type and model, so each segment gets
        /// width and pattern from its route's model and colour from its build type in a single
        /// write. An empty sBuildType or sLanStyle selects every row of that table; otherwise only
        /// rows with that exact NAME are used. Unreadable values fall back to 0 for ids and colour,
        /// 3 for pattern and 1 for width.
        /// </summary>
        public static void refreshStyleNew(string sLanStyle, string sBuildType) 
        {
            DataTable LanColorSet=new DataTable();
            DataTable LanStyleSet=new DataTable();
            
            if (sBuildType=="")
            {
                LanColorSet = OracleHelper.GetDataTable("select id,color from gis_zd_build_type");
            }
            else
            {
                LanColorSet = OracleHelper.GetDataTable("select id,color from gis_zd_build_type where name ='" + escapeSql(sBuildType) + "'");
            }
            if (sLanStyle == "")
            {
                LanStyleSet = OracleHelper.GetDataTable("select id,style,width from gis_zd_lan_model");
            }
            else
            {
                LanStyleSet = OracleHelper.GetDataTable("select id,style,width from gis_zd_lan_model where name ='" + escapeSql(sLanStyle) + "'");
            }
            foreach (DataRow dr in LanColorSet.Rows)
            {
                int build_type = 0, value = 0;
                try
                {
                    build_type = Convert.ToInt32(dr[0]);
                }
                catch (System.Exception)
                {

                }
                try
                {
                    value = Convert.ToInt32(dr[1]);
                }
                catch (System.Exception)
                {

                }
                // The model loop runs inside the build-type loop: 6 build types and 10 models mean
                // 60 setStyle calls, each with its own query.
                foreach (DataRow dr1 in LanStyleSet.Rows)
                {
                    int modelid = 0, pattern=3, width=1;
                    try
                    {
                        modelid = Convert.ToInt32(dr1[0]);
                    }
                    catch (System.Exception)
                    {

                    }
                    try
                    {
                        pattern = Convert.ToInt32(dr1[1]);
                    }
                    catch (System.Exception)
                    {

                    }
                    try
                    {
                        width = Convert.ToInt32(dr1[2]);
                    }
                    catch (System.Exception)
                    {

                    }
                    setStyle(build_type, modelid, width, pattern, value);
                }
            }
        }
        /// <summary>
        /// 根据变电站编号查询变电站名
        /// </summary>
        /// <param name="sBDZCode"></param>
        /// <returns></returns>
        public static string getBDZName(string sBDZCode)
        {
            // Returns the name of the station with code sBDZCode, or "" if the read fails. If
            // GetDataReader itself throws, the exception propagates, because it is called before
            // the try.
            OracleDataReader odr= OracleHelper.GetDataReader(string.Format("select name from gis_bdz where code='{0}'", escapeSql(sBDZCode)));
            string sReturnValue = "";
            try
            {
                sReturnValue = odr.GetString(0);
                odr.Close();
            }
            catch
            {
                
            }
            finally
            {
                if(!odr.IsClosed)
                    odr.Close();
            }
            return sReturnValue;
        }
        /// <summary>
        /// Returns the station's node id, first creating a node when node_id is blank. The new
        /// gis_node sits at the station's pos_x/pos_y, carries the station's name, has type 变电站,
        /// DESIGNSTATE 0 and designer sUserID, and is then linked back to the station. Rows[0]
        /// throws when sBDZID is not a station.
        /// </summary>
        public static string checkBDZNode(string sBDZID, string sUserID)
        {
            string sql = string.Format("select node_id,pos_x,pos_y,name from gis_bdz where id='{0}'", escapeSql(sBDZID));
            DataTable dt = OracleHelper.GetDataTable(sql);
            if(dt.Rows[0][0].ToString().Trim()=="")
            {
                int j = genericMi_Prinx("gis_node");
                string bdzName = dt.Rows[0][3].ToString();
                // The same MI_PRINX value j numbers the code: j = 42 gives NODE00000042.
                string nodeCode = "NODE" + "00000000".Substring(0, 8 - j.ToString().Length) + j.ToString();
                // geoloc is a 2-D point (gtype 2001) in SRID 8307, Oracle's WGS 84
                // longitude/latitude system, with pos_x as x and pos_y as y; both are substituted
                // unquoted as numbers.
                string nodeSql = "insert into gis_node (pos_x,pos_y,geoloc,mi_prinx,name,mi_style,id,type,DESIGNSTATE,DESIGNERID)values({0},{1},mdsys.sdo_geometry(2001,8307,mdsys.sdo_point_type({0},{1},null),null,null),{2},'{3}','Symbol (34,25600,5) ','{4}','变电站',0,'{5}')";
                string ssql;
                ssql = string.Format(nodeSql, dt.Rows[0][1].ToString(), dt.Rows[0][2].ToString(), j, escapeSql(bdzName), nodeCode, escapeSql(sUserID));
                OracleHelper.ExecSql(ssql);
                // The station is linked only after the node insert succeeds; if the insert throws,
                // the station keeps its blank node_id.
                ssql = string.Format("update gis_bdz set node_id='{0}' where id='{1}'", nodeCode, escapeSql(sBDZID));
                OracleHelper.ExecSql(ssql);
                return nodeCode;
            }
            else
            { 
                return dt.Rows[0][0].ToString().Trim();
            }
        }
        /// <summary>
        /// 从数据库取用变电站名称编码库
        /// </summary>
        /// <returns></returns>
        static DataTable getBDZNameToCode()
        {
            // Supplies the bdzNameToCode cache: every station's name and code, in the order the
            // database returns them.
            string sqlstr = "select name,code from gis_bdz ";
            return OracleHelper.GetDataTable(sqlstr);
        }
        /// <summary>
        /// 根据名称获取编码
        /// </summary>
        /// <param name="sBDZName"></param>
        /// <returns></returns>
        public static string getBDZCode(string sBDZName)
        {
            // Scans the whole cached table without stopping at a match, so when several stations
            // share a name the last one's code wins; an unknown name returns "". Stations added or
            // renamed after the cache was filled are not seen.
            string sReturnValue="";
            try
            {
                foreach (DataRow dr in bdzNameToCode.Rows)
                {
                    if (sBDZName == dr[0].ToString())
                    {
                        sReturnValue = dr[1].ToString(); ;
                    }
                }
            }
            catch { }
            return sReturnValue;
        }
        /// <summary>
        /// 照站名修改物理光路名称
        /// </summary>
        /// <param name="sOldBDZName"></param>
        /// <param name="sNewBdzName"></param>
        public static void updatePLanName(string sOldBDZName,string sNewBdzName)
        {
            // Only a whole station name between the ━ separators is replaced.
            string sSql = string.Format("update gis_physical_lan set name=trim('━' from replace('━'||name||'━','━{0}━','━{1}━')) where name like '%━{0}' or name like '{0}━%'",escapeSql(sOldBDZName),escapeSql(sNewBdzName));
            // Example: renaming X to N turns "X━Y" into "━X━Y━", then "━N━Y━", then "N━Y" after
            // the trim; the WHERE picks only names beginning with X━ or ending with ━X. Any
            // database error is swallowed.
            try
            {
                OracleHelper.ExecSql(sSql);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 获取配置信息
        /// </summary>
        /// <param name="sConfigStr"></param>
        /// <returns></returns>
        public static string getConfig(string sConfigStr)
        {
            // Returns the value column of the config row with that name; any exception from the
            // query or the read returns "".
            try
            {
                using (OracleDataReader dr = OracleHelper.GetDataReader("select value from config where name='" + escapeSql(sConfigStr) + "'"))
                {
                    string sReturnValue = dr.GetString(0);
                    return sReturnValue;
                }
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 设置配置信息
        /// </summary>
        /// <param name="sConfigStr"></param>
        /// <param name="sValue"></param>
        /// <returns></returns>
        public static bool setConfig(string sConfigStr,string sValue)
        {
            // true means only that the UPDATE ran without an exception; a name with no config row
            // changes nothing and still returns true, since no row is inserted here.
            try
            {
                OracleHelper.ExecSql("update config set value='"+escapeSql(sValue)+"' where name='" + escapeSql(sConfigStr) + "'");
               return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Filled by a static field initializer through getBDZNameToCode, so the station list is
        /// read once, before first use, and shared by every getBDZCode call; the database must be
        /// reachable when the class is first initialized.
        /// </summary>
        static DataTable bdzNameToCode=getBDZNameToCode();
    }
}
