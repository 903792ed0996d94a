/*
 * Builds the SQL text for the gis_bdz, gis_jifang, gis_cabinet, gis_device, gis_lan,
 * gis_physical_lan, gis_zd_* dictionary and gis_attachment tables, with one static method per
 * statement. No method runs a query; each one returns a string for its caller to execute. Most
 * values are placed between single quotes after Esc doubles any quote inside them. Values in
 * numeric slots go through Num, which leaves invariant-culture numbers bare and quotes everything
 * else. The builders share no state and need no call order, but the *_exist queries let a caller
 * test for a clash before the matching add or update.
 */
using System;
using System.Globalization;

namespace ElleRa.Common
{
    /// <summary>
    /// Holds no fields, so each builder's output depends only on its arguments.
    /// </summary>
    public class SqlPrepare
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string Esc(string value)
        {
            // Doubles each single quote so the value stays inside its SQL literal: it's becomes
            // it''s. Null stays null, and string.Format writes a null argument as nothing, so the
            // slot becomes ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 生成SQL数值位置上的值，非数字文本作为字符串常量由数据库转换
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string Num(string value)
        {
            // Null or empty becomes null, so the slot in the SQL is never left blank.
            if (string.IsNullOrEmpty(value))
                return "null";
            // Parsed only as a test; the decimal is discarded and the caller's own text is what
            // goes into the SQL.
            decimal number;
            // Float with the invariant culture accepts a sign, a dot as decimal point and an
            // exponent, so "116.52" or "-3" passes and is returned bare, exactly as typed.
            if (decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return value;
            // Anything else is quoted for the database to convert: "12,5" fails the invariant
            // parse because a comma is not accepted, and becomes '12,5'.
            return "'" + Esc(value) + "'";
        }

        /// <summary>
        /// 获取机房列表数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSql_JIFANG_List(string id)
        {
            // Lists the rooms whose bdz_id equals id; the Chinese aliases become the result's
            // column names, so a caller reading columns by name must use them.
            return string.Format("select name as 机房名称,code as 机房编码,position as 机房位置,note as 备注 from gis_jifang where bdz_id = '{0}'", Esc(id));
        }

        /// <summary>
        /// 获取机柜列表数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSql_Cabinet_List(string id)
        {
            // Same pattern for the cabinets under one ji_fang_id, again with aliased column names.
            return string.Format("select cabinet_name as 机柜名称,cabinet_code as 机柜编码,cabinet_standard as 机柜规格,remark as 机柜备注 from gis_cabinet where ji_fang_id = '{0}'", Esc(id));
        }

        /// <summary>
        /// 获取设备列表数据
        /// </summary>
        /// <param name="cabinet_id"></param>
        /// <returns></returns>
        public static string GetSql_Device_List(string cabinet_id)
        {
            // Type and factory names come from scalar subqueries keyed on the stored ids, so a
            // device whose id matches no dictionary row still appears, with those columns null;
            // device_id is added last without an alias.
            return string.Format("select device_name 设备名称,device_code 设备编号,(select name from gis_zd_device_type where id = device_type) 设备类型,compose 组成,module_count 模块数量,device_desc 连接关系描述,purchase_time 投运日期,(select name from gis_zd_device_factory where id = device_factory_id) 设备厂家,remark 备注,device_id from gis_device where cabinet_id = '{0}'", Esc(cabinet_id));
        }


        /// <summary>
        /// 删除设备
        /// </summary>
        /// <param name="device_id"></param>
        /// <returns></returns>
        public static string GetSql_Device_Del(string device_id)
        {
            // Removes the rows whose device_id matches exactly; an unknown id affects zero rows
            // and raises no error in the statement itself.
            return string.Format("delete from gis_device where device_id = '{0}'", Esc(device_id));
        }

        /// <summary>
        /// 获得设备详细信息
        /// </summary>
        /// <returns></returns>
        public static string GetSql_Device_Detial(string name, string p_code, string pp_code, string ppp_code)
        {
            // Finds a device through a chain of codes: name is compared with device_code, p_code
            // with the cabinet code, pp_code with the room code and ppp_code with the gis_bdz
            // code. Each inner subquery sits behind '=', so a code matching two rows at any level
            // makes Oracle reject the statement, and a code matching none leaves the result empty.
            return string.Format("select device_id,device_code,cabinet_id,device_name,(select name from gis_zd_device_type where id = device_type) as device_type,input_d_id,output_d_id,input,output,compose,module_count,purchase_time,(select name from gis_zd_device_factory where id = device_factory_id) as device_factory_id,device_desc,remark from gis_device where device_code = '{0}' and cabinet_id = (select cabinet_id from gis_cabinet where cabinet_code = '{1}' and ji_fang_id = (select id from gis_jifang where code = '{2}' and bdz_id = (select id from gis_bdz where code = '{3}')))", Esc(name), Esc(p_code), Esc(pp_code), Esc(ppp_code));
        }


        /// <summary>
        /// 获取修改设备信息
        /// </summary>
        /// <returns></returns>
        public static string GetSql_Device_Modify(string device_code, string device_name, string device_type, string compose, string module_count, string purchase_time, string device_factory_id, string device_desc, string remark, string device_id)
        {
            // Rewrites all nine fields together, each as quoted text, numeric ones included;
            // device_type is written as passed, whereas GetSql_Device_Add resolves it from a type
            // name.
            return string.Format("update gis_device set device_code = '{0}',device_name = '{1}',device_type = '{2}',compose = '{3}',module_count = '{4}',purchase_time = '{5}',device_factory_id = '{6}',device_desc = '{7}',remark = '{8}' where device_id = '{9}'", Esc(device_code), Esc(device_name), Esc(device_type), Esc(compose), Esc(module_count), Esc(purchase_time), Esc(device_factory_id), Esc(device_desc), Esc(remark), Esc(device_id));
        }

        /// <summary>
        /// 添加设备信息
        /// </summary>
        /// <returns></returns>
        public static string GetSql_Device_Add(string cabinet_id, string device_code, string device_name, string device_type, string input_d_id, string output_d_id, string compose, string module_count, string purchase_time, string device_factory_id, string device_desc, string remark)
        {
            // device_type is looked up by name through a subquery: a name with no
            // gis_zd_device_type row inserts null there, and a name found twice makes Oracle
            // reject the insert. Every other value goes in as quoted text.
            return string.Format("insert into gis_device (cabinet_id,device_code,device_name,device_type,input_d_id,output_d_id,compose,module_count,purchase_time,device_factory_id,device_desc,remark) values ('{0}','{1}','{2}',(select id from gis_zd_device_type where name = '{3}'),'{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}')", Esc(cabinet_id), Esc(device_code), Esc(device_name), Esc(device_type), Esc(input_d_id), Esc(output_d_id), Esc(compose), Esc(module_count), Esc(purchase_time), Esc(device_factory_id), Esc(device_desc), Esc(remark));
        }

        /// <summary>
        /// 获取机房下机柜设备关系
        /// </summary>
        /// <param name="jifang_id"></param>
        /// <returns></returns>
        public static string GetSql_Cabinet_JF_Detail(string jifang_id)
        {
            // Covers every cabinet of the room in one query by matching cabinet_id against that
            // room's cabinet list.
            return string.Format("select device_code,device_name from gis_device where cabinet_id in (select cabinet_id from gis_cabinet where ji_fang_id = '{0}')", Esc(jifang_id));
        }

        /// <summary>
        ///  获取添加机柜工厂
        /// </summary>
        /// <returns></returns>
        public static string GetSql_Cabinet_Factory_Type()
        {
            // Returns name first and id second for each gis_zd_device_factory row, in no set
            // order.
            return @"select name,id from gis_zd_device_factory";
        }

        /// <summary>
        /// 获得添加机柜类型
        /// </summary>
        /// <returns></returns>
        public static string GetSql_Cabinet_Type()
        {
            // Same shape over gis_zd_device_type: name first, id second, no ordering.
            return @"select name,id from gis_zd_device_type";
        }

        /// <summary>
        /// 添加机柜
        /// </summary>
        /// <returns></returns>
        public static string GetSql_Cabinet_Add(string ji_fang_id, string cabinet_code, string cabinet_name, string cabinet_standard, string remark)
        {
            // All five values, ji_fang_id included, are inserted as quoted text in the order of
            // the column list.
            return string.Format("insert into gis_cabinet (ji_fang_id,cabinet_code,cabinet_name,cabinet_standard,remark) values ('{0}','{1}','{2}','{3}','{4}')", Esc(ji_fang_id), Esc(cabinet_code), Esc(cabinet_name), Esc(cabinet_standard), Esc(remark));
        }

        /// <summary>
        /// 删除机房
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSql_JIFANG_Del(string id)
        {
            // The statement names only gis_jifang and removes the row whose id matches.
            return string.Format("delete from gis_jifang where id = '{0}'", Esc(id));
        }

        /// <summary>
        /// 修改机房
        /// </summary>
        /// <returns></returns>
        public static string GetSql_JIFANG_Modify(string code, string name, string position, string note, string id)
        {
            // Overwrites all four editable columns at once, so a caller changing one field must
            // pass the current values of the others; bdz_id is not touched.
            return string.Format("update gis_jifang set code = '{0}',name = '{1}',position = '{2}',note = '{3}' where id = '{4}'", Esc(code), Esc(name), Esc(position), Esc(note), Esc(id));
        }

        /// <summary>
        /// 获取机房详细信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSql_JIFANG_Detial(string id)
        {
            // bdz_id is replaced by the gis_bdz name as bdz_name through a scalar subquery; a
            // bdz_id with no matching row yields null there.
            return string.Format("select id,code,(select name from gis_bdz where id = bdz_id) as bdz_name,name,position,note from gis_jifang where id = '{0}'", Esc(id));
        }

        /// <summary>
        /// 添加机房
        /// </summary>
        /// <param name="code"></param>
        /// <param name="name"></param>
        /// <param name="position"></param>
        /// <param name="note"></param>
        /// <param name="bdz_id"></param>
        /// <returns></returns>
        public static string GetSql_JIFANG_Add(string code, string name, string position, string note, string bdz_id)
        {
            // Values are inserted as quoted text in the same order as the column list, with bdz_id
            // last.
            return string.Format("insert into gis_jifang (code,name,position,note,bdz_id) values ('{0}','{1}','{2}','{3}','{4}')", Esc(code), Esc(name), Esc(position), Esc(note), Esc(bdz_id));
        }

        /// <summary>
        /// 删除机柜
        /// </summary>
        /// <param name="cabinet_id"></param>
        /// <returns></returns>
        public static string GetSql_Cabinet_Del(string cabinet_id)
        {
            // Names only gis_cabinet and removes the row whose cabinet_id matches.
            return string.Format("delete from gis_cabinet where cabinet_id = '{0}'", Esc(cabinet_id));
        }

        /// <summary>
        /// 获取修改机柜数据
        /// </summary>
        /// <returns></returns>
        public static string GetSql_Cabinet_Modify(string cabinet_code, string cabinet_name, string cabinet_standard, string remark, string cabinet_id)
        {
            // As with rooms, all four fields are overwritten together and ji_fang_id is not
            // changed.
            return string.Format("update gis_cabinet set cabinet_code = '{0}',cabinet_name = '{1}',cabinet_standard = '{2}',remark = '{3}' where cabinet_id = '{4}'", Esc(cabinet_code), Esc(cabinet_name), Esc(cabinet_standard), Esc(remark), Esc(cabinet_id));
        }

        /// <summary>
        /// 获取机柜详细信息
        /// </summary>
        /// <param name="cabinte_id"></param>
        /// <returns></returns>
        public static string GetSql_Cabinet_Detial(string cabinte_id)
        {
            // The alias says jifang_code, but the subquery selects gis_jifang.name, so readers of
            // that column get the room's name.
            return string.Format("select cabinet_id,cabinet_code,cabinet_name,cabinet_standard,remark,(select name from gis_jifang where id = ji_fang_id) as jifang_code from gis_cabinet where cabinet_id = '{0}'", Esc(cabinte_id));
        }

        /// <summary>
        /// 删除BDZ
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSql_BDZ_Del(string id)
        {
            // Deletes the gis_bdz row whose id matches; the statement names no other table.
            return string.Format("delete from gis_bdz where id = '{0}'", Esc(id));
        }

        /// <summary>
        /// 修改BDZ信息
        /// </summary>
        /// <returns></returns>
        public static string GetSql_BDZ_Modify(string name, string address, string type_name, string pos_x, string pos_y, string time, string lan_count, string jigui_count, string people, string phone, string note, string id, string code, string sBDZType, string grade)
        {
            // Starting value only; every branch of the switch assigns its own style, so this one
            // never reaches the SQL.
            string strSym = "Symbol (\"330kv.bmp\",255,8,0) ";
            // sBDZType must not be null, because ToUpper is called on it; upper-casing makes
            // "110kv" and "110KV" pick the same style.
            switch (sBDZType.ToUpper())
            {
                case "330KV":
                    strSym = "Symbol (\"330kv.bmp\",255,8,0) ";
                    break;
                case "110KV":
                    strSym = "Symbol (\"110kv.bmp\",255,6,0) ";
                    break;
                case "35KV":
                    strSym = "Symbol (\"35kv.bmp\",255,8,0) ";
                    break;
                // Any other type text, an empty string included, gets this fourth style.
                default:
                    strSym = "Symbol (\"jv.BMP\",255,13,0) ";
                    break;
            }
            // {3} and {4} each appear twice, so pos_x and pos_y feed both the plain columns and
            // the point geometry and the two cannot drift apart; type_id is filled from slot {14}
            // and mi_style from {13}.
            string strSQL = @"update gis_bdz set name = '{0}',address = '{1}',type_id='{14}',pos_x = {3},pos_y = {4},build_time = '{5}',lan_count = {6},jigui_count = {7},people = '{8}',phone = '{9}',note = '{10}',code = '{12}',mi_style='{13}',geoloc=mdsys.sdo_geometry(2001,8307,mdsys.sdo_point_type({3},{4},null),null,null),grade = '{15}' where id = '{11}'";
            // Coordinates and counts pass through Num into bare slots: pos_x "108.9" stays 108.9,
            // an empty lan_count becomes null, and non-numeric text is quoted. The style string
            // passes through Esc like user text.
            strSQL = string.Format(strSQL, Esc(name), Esc(address), Esc(type_name), Num(pos_x), Num(pos_y), Esc(time), Num(lan_count), Num(jigui_count), Esc(people), Esc(phone), Esc(note), Esc(id), Esc(code), Esc(strSym), Esc(type_name), Esc(grade));
            return strSQL;
        }

        /// <summary>
        /// 获取BDZ详细信息
        /// </summary>
        /// <returns></returns>
        public static string GetSql_BDZ_Info_Detail(string id)
        {
            // lan_count and jigui_count are computed at read time, not read from stored columns.
            // lan_count counts the gis_lan rows that start or end at this id, and jigui_count
            // counts the cabinets in any room with this bdz_id; two routes and three cabinets show
            // as 2 and 3.
            return string.Format("select id,code,name,address,(select name from gis_zd_bdz_type where id = type_id) as type_name,pos_x,pos_y,build_time,(select count(*) from gis_lan where start_id =gis_bdz.id or end_id = gis_bdz.id) lan_count,(select count(*) from gis_cabinet c,gis_jifang f where c.ji_fang_id = f.id and gis_bdz.id=f.bdz_id) jigui_count,people,phone,note,grade from gis_bdz where id = '{0}'", Esc(id));
        }

        /// <summary>
        /// 获取地理接线图树
        /// </summary>
        /// <returns></returns>
        public static string GetSql_BDZ_Tree()
        {
            // Full list for the tree, ordered by mi_prinx, the column GetSql_BDZ_Info_Add fills
            // from mi_rpinx.
            return @"select name,id from gis_bdz order by mi_prinx";
        }

        /// <summary>
        /// 获取地理接线图树
        /// </summary>
        /// <returns></returns>
        public static string GetSql_BDZ_Tree(string strValue, string strKey)
        {
            // strKey is compared case-sensitively, so only exactly "id" or "name" selects a
            // filter.
            if (strKey == "id")
            {
                // Exact match on id, keeping the mi_prinx order of the unfiltered tree.
                return string.Format(@"select name,id from gis_bdz where id = '{0}'order by mi_prinx", Esc(strValue));
            }
            if (strKey == "name")
            {
                // Substring match on name: an empty strValue gives like '%%', which matches every
                // row whose name is not null.
                return string.Format(@"select name, id from gis_bdz where name like '%{0}%' order by mi_prinx", Esc(strValue));
            }
            // Any other key, null included, returns every row, and this branch sorts by code
            // descending rather than by mi_prinx.
            return @"select name,id from gis_bdz order by code desc";
        }

        /// <summary>
        /// 获取机房
        /// </summary>
        /// <returns></returns>
        public static string GetSql_JIFANG_Tree(string bdz_id)
        {
            // Next level of the tree: name and id of each room with this bdz_id.
            return string.Format(@"select name,id from gis_jifang where bdz_id = '{0}'", Esc(bdz_id));
        }

        /// <summary>
        /// 获取机柜
        /// </summary>
        /// <param name="jifang_id"></param>
        /// <returns></returns>
        public static string GetSql_JIGUI_Tree(string jifang_id)
        {
            // Cabinet name and id for one room, in the same name-then-id shape as the levels
            // above.
            return string.Format(@"select cabinet_name,cabinet_id from gis_cabinet where ji_fang_id = '{0}'", Esc(jifang_id));
        }

        /// <summary>
        /// 获取设备
        /// </summary>
        /// <param name="cabinet_id"></param>
        /// <returns></returns>
        public static string GetSql_Device_Tree(string cabinet_id)
        {
            // The device level returns only device_code, so this query gives the caller no device
            // id.
            return string.Format(@"select device_code from gis_device where cabinet_id = '{0}'", Esc(cabinet_id));
        }

        /// <summary>
        /// 获取BDZ类型，添加BDZ时用到
        /// </summary>
        /// <returns></returns>
        public static string GetSql_BDZ_Type()
        {
            // id first, sorted by name; GetSql_BDZ_Dict reads the same table with note and no
            // ordering.
            return @"select id,name from gis_zd_bdz_type order by name";
        }

        /// <summary>
        /// 添加BDZ
        /// </summary>
        /// <returns></returns>
        public static string GetSql_BDZ_Info_Add(string name, string address, string type_id, string pos_x, string pos_y, string build_time, string lan_count, string jigui_count, string people, string phone, string note, string code, int mi_rpinx, string sBDZType, string grade)
        {
            string strSym = "Symbol (\"330kv.bmp\",255,8,0) ";
            // Same style choice as GetSql_BDZ_Modify, and sBDZType must again be non-null.
            switch (sBDZType.ToUpper())
            {
                case "330KV":
                    strSym = "Symbol (\"330kv.bmp\",255,8,0) ";
                    break;
                case "110KV":
                    strSym = "Symbol (\"110kv.bmp\",255,6,0) ";
                    break;
                case "35KV":
                    strSym = "Symbol (\"35kv.bmp\",255,8,0) ";
                    break;
                default:
                    strSym = "Symbol (\"jv.BMP\",255,13,0) ";
                    break;
            }
            // As in the update, {3} and {4} appear twice to keep the columns and the geometry
            // aligned. lan_count goes through Num into a bare slot while jigui_count goes through
            // Esc into a quoted one, and mi_rpinx is an int written bare into mi_prinx.
            return string.Format(@"insert into gis_bdz (name,address,type_id,pos_x,pos_y,build_time,lan_count,jigui_count,people,phone,note,code,mi_prinx,mi_style,geoloc,grade) values('{0}','{1}','{2}',{3},{4},'{5}',{6},'{7}','{8}','{9}','{10}','{11}',{12},'{13}',mdsys.sdo_geometry(2001,8307,mdsys.sdo_point_type({3},{4},null),null,null),'{14}')", Esc(name), Esc(address), Esc(type_id), Num(pos_x), Num(pos_y), Esc(build_time), Num(lan_count), Esc(jigui_count), Esc(people), Esc(phone), Esc(note), Esc(code), mi_rpinx, Esc(strSym), Esc(grade));
        }

        /// <summary>
        /// 获取BDZ类型字典数据
        /// </summary>
        /// <returns></returns>
        public static string GetSql_BDZ_Dict()
        {
            // Returns id, name and note of every gis_zd_bdz_type row, in no set order.
            return @"select id,name,note from gis_zd_bdz_type";
        }

        /// <summary>
        /// 添加BDZ类型
        /// </summary>
        /// <param name="name"></param>
        /// <param name="symbol"></param>
        /// <param name="note"></param>
        /// <returns></returns>
        public static string GetSql_BDZ_Dict_Add(string name, string symbol, string note)
        {
            // Three quoted values; this statement does not check whether the name is already
            // present.
            return string.Format(@"insert into gis_zd_bdz_type(name,symbol,note) values ('{0}','{1}','{2}')", Esc(name), Esc(symbol), Esc(note));
        }

        /// <summary>
        /// 修改BDZ类型
        /// </summary>
        /// <param name="name"></param>
        /// <param name="note"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSql_BDZ_Dict_Modify(string name, string note, string id)
        {
            // id passes through Num into a bare slot: "4" gives where id = 4, while an empty id
            // gives where id = null, which is never true, so no row is updated.
            return string.Format(@"update gis_zd_bdz_type set name = '{0}',note = '{1}' where id = {2}", Esc(name), Esc(note), Num(id));
        }

        /// <summary>
        /// 删除BDZ类型
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSql_BDZ_Dict_Del(string id)
        {
            // Same Num handling; an empty id deletes nothing, because id = null matches no row.
            return string.Format(@"delete from gis_zd_bdz_type where id = {0}", Num(id));
        }

        /// <summary>
        /// 获取设备厂商字典数据
        /// </summary>
        /// <returns></returns>
        public static string GetSql_DEV_Dict()
        {
            // id first, then the seven columns that the add and modify statements below write.
            return @"select id,name,address,post_code,web,e_mail,people,phone from gis_zd_device_factory";
        }

        /// <summary>
        /// 添加设备厂商
        /// </summary>
        /// <param name="name"></param>
        /// <param name="address"></param>
        /// <param name="post_code"></param>
        /// <param name="web"></param>
        /// <param name="e_mail"></param>
        /// <param name="people"></param>
        /// <param name="phone"></param>
        /// <returns></returns>
        public static string GetSql_DEV_Dict_Add(string name, string address, string post_code, string web, string e_mail, string people, string phone)
        {
            // Seven quoted values in the order of the column list; post_code and phone are stored
            // as text.
            return string.Format(@"insert into gis_zd_device_factory (name,address,post_code,web,e_mail,people,phone) values ('{0}','{1}','{2}','{3}','{4}','{5}','{6}')", Esc(name), Esc(address), Esc(post_code), Esc(web), Esc(e_mail), Esc(people), Esc(phone));
        }

        /// <summary>
        /// 修改设备厂商
        /// </summary>
        /// <param name="name"></param>
        /// <param name="address"></param>
        /// <param name="post_code"></param>
        /// <param name="web"></param>
        /// <param name="e_mail"></param>
        /// <param name="people"></param>
        /// <param name="phone"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSql_DEV_Dict_Modify(string name, string address, string post_code, string web, string e_mail, string people, string phone, string id)
        {
            // Overwrites all seven columns of the row with this id. Here id is quoted, whereas the
            // gis_zd_bdz_type statements pass it through Num.
            return string.Format(@"update gis_zd_device_factory set name = '{0}',address = '{1}',post_code = '{2}',web = '{3}',e_mail = '{4}',people = '{5}',phone = '{6}' where id = '{7}'", Esc(name), Esc(address), Esc(post_code), Esc(web), Esc(e_mail), Esc(people), Esc(phone), Esc(id));
        }

        /// <summary>
        /// 删除设备厂商
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSql_DEV_Dict_Del(string id)
        {
            // Removes the factory row whose id matches, compared as quoted text.
            return string.Format(@"delete from gis_zd_device_factory where id = '{0}'", Esc(id));
        }

        /// <summary>
        /// 获取设备类型字典数据
        /// </summary>
        /// <returns></returns>
        public static string GetSql_DEV_Type_Dict()
        {
            // id, name and note of every device type; GetSql_Cabinet_Type reads the same table as
            // name then id.
            return @"select id,name,note from gis_zd_device_type ";
        }

        /// <summary>
        /// 添加设备类型
        /// </summary>
        /// <param name="name"></param>
        /// <param name="note"></param>
        /// <returns></returns>
        public static string GetSql_DEV_Type_Dict_Add(string name, string note)
        {
            // Two quoted values; no duplicate-name check is built into this insert.
            return string.Format(@"insert into gis_zd_device_type (name,note) values ('{0}','{1}')", Esc(name), Esc(note));
        }

        /// <summary>
        /// 修改设备类型
        /// </summary>
        /// <param name="name"></param>
        /// <param name="note"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSql_DEV_Type_Dict_Modify(string name, string note, string id)
        {
            // Renames a device type and replaces its note in one statement, finding the row by
            // quoted id.
            return string.Format(@"update gis_zd_device_type set name = '{0}',note = '{1}' where id = '{2}'", Esc(name), Esc(note), Esc(id));
        }

        /// <summary>
        /// 删除设备类型
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSql_DEV_Type_Dict_Del(string id)
        {
            // Removes the device type whose id matches.
            return string.Format(@"delete from  gis_zd_device_type where id = '{0}'", Esc(id));
        }

        //---------------------**************-------------光路字典设备--------------***********************
        #region
        /// <summary>
        /// 查出所有的光缆类型信息（光路字典界面加载时候调用）
        /// </summary>
        /// <returns></returns>
        public static string GetSql_Zd_lan_Model_all()
        {
            // Selects every column, so the result has whatever columns gis_zd_lan_model holds.
            return "Select * From gis_zd_lan_model";
        }

        /// <summary>
        ///删除光路类型信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSql_Zd_lan_model_del(string id)
        {
            // The delete does not check whether the model is in use;
            // DataInfo_phy_distinct_modelid_exist builds the query for that test.
            return string.Format("Delete From gis_zd_lan_model Where id = '{0}'", Esc(id));
        }

        /// <summary>
        /// 光缆类型添加
        /// </summary>
        /// <param name="name"></param>
        /// <param name="style"></param>
        /// <param name="width"></param>
        /// <param name="note"></param>
        /// <returns></returns>
        public static string GetSql_zd_lan_model_add(string name, string style, float width, string note)
        {
            // width is a float written bare into the SQL with the invariant culture, so the
            // decimal separator is always a dot.
            return string.Format("Insert Into gis_zd_lan_model (name,style,width,note) values ('{0}','{1}',{2},'{3}')", Esc(name), Esc(style), width.ToString(CultureInfo.InvariantCulture), Esc(note));
        }

        /// <summary>
        /// 判断是否已经存在名称
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetSql_zd_lan_model_add_exist(string name)
        {
            // A non-empty result means the name is already taken; the comparison is an exact
            // match.
            return string.Format("Select * From gis_zd_lan_model Where Name = '{0}'", Esc(name));
        }

        /// <summary>
        /// 获得光缆选中行信息
        /// </summary>
        /// <param name="j"></param>
        /// <returns></returns>
        public static string GetSql_zd_lan_model_mod_lan(string j)
        {
            // Built by concatenation rather than string.Format, with the same quoting through Esc.
            return "select * from gis_zd_lan_model where id = '" + Esc(j) + "'"; 
        }

        /// <summary>
        /// 修改光缆类型信息
        /// </summary>
        /// <param name="name"></param>
        /// <param name="style"></param>
        /// <param name="width"></param>
        /// <param name="note"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSql_zd_lan_model_mod_update(string name, string style, float width,string note, string id)
        {
            // id passes through Num, so "7" is written bare as id =7, whereas the delete quotes
            // it; width uses the same invariant-culture text as the add statement.
            return string.Format("update gis_zd_lan_model set name ='{0}',style ='{1}',width={2},note ='{3}' where id ={4}",Esc(name),Esc(style),width.ToString(CultureInfo.InvariantCulture),Esc(note),Num(id));
        }

        /// <summary>
        /// 光缆类型修改是否存在相同的名称
        /// </summary>
        /// <param name="name"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSql_zd_lan_model_mod_exist(string name, string id)
        {
            // Leaves out the row being edited, so keeping its own name finds no clash: for name
            // "A" and id "3", only other rows named A come back.
            return string.Format("Select * From gis_zd_lan_model Where Name = '{0}'and id<>'{1}'", Esc(name), Esc(id));
        }


        /// <summary>
        /// 光缆建设方式信息
        /// </summary>
        /// <returns></returns>
        public static string GetSql_zd_build_type_all()
        {
            // Every column of every build-type row.
            return "Select * From gis_zd_build_type";
        }

        /// <summary>
        /// 光缆建设方式删除操作
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSql_zd_build_type_del(string id)
        {
            // Removes the build type whose id matches, compared as quoted text.
            return string.Format("Delete From gis_zd_build_type Where id = '{0}'", Esc(id));
        }

        /// <summary>
        /// 光缆建设方式添加信息
        /// </summary>
        /// <param name="name"></param>
        /// <param name="color"></param>
        /// <param name="note"></param>
        /// <returns></returns>
        public static string GetSql_zd_build_type_add(string name, string color,string note)
        {
            // color is stored as the text the caller passes, quoted like the name and note.
            return string.Format("insert into gis_zd_build_type (name,color,note) values('{0}','{1}','{2}')", Esc(name), Esc(color), Esc(note));
        }

        /// <summary>
        /// 判断建设方式名称是否存在
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetSql_zd_build_type_add_exist(string name)
        {
            // Exact name match; any row returned means the name is in use.
            return string.Format("select * from gis_zd_build_type where name ='{0}'",Esc(name));
        }

        /// <summary>
        /// 建设方式修改中获得某项信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSql_zd_build_type_mod_Info(string id)
        {
            // Concatenated like the lan-model lookup, with id escaped and quoted.
            return "select * from gis_zd_build_type where id = '" + Esc(id) + "'";
        }

        /// <summary>
        /// 建设方式修改点击确定后更新操作
        /// </summary>
        /// <param name="name"></param>
        /// <param name="color"></param>
        /// <param name="note"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSql_zd_build_type_mod_update(string name, string color, string note, string id)
        {
            // Rewrites name, color and note together for the row whose id matches.
            return string.Format("update gis_zd_build_type set name ='{0}',color ='{1}',note ='{2}' where id='{3}'",Esc(name),Esc(color),Esc(note),Esc(id));
        }

        /// <summary>
        /// 建设方式修改时候判断名称是否存在
        /// </summary>
        /// <param name="name"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSql_zd_build_type_mod_exist(string name, string id)
        {
            // Excludes the edited row's own id, so an unchanged name returns nothing.
            return string.Format("Select * From gis_zd_build_type Where Name = '{0}'and id <>'{1}'", Esc(name), Esc(id));
        }


        /// <summary>
        /// 光缆厂家查询所有
        /// </summary>
        /// <returns></returns>
        public static string GetSql_zd_lan_fac_all()
        {
            // Every column of every cable-factory row.
            return "select * from gis_zd_lan_factory";
        }

        /// <summary>
        /// 光缆厂家按照选中项删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSql_zd_lan_fan_del(string id)
        {
            // Removes the factory row whose id matches.
            return string.Format("Delete From gis_zd_lan_factory Where id = '{0}'", Esc(id));
        }

        /// <summary>
        /// 光缆厂家添加判断是否存在相同的名称
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetSql_zd_lan_fac_add_exist(string name)
        {
            // Exact name match used before an insert; a non-empty result means a clash.
            return string.Format("select * from gis_zd_lan_factory where name ='{0}'", Esc(name));
        }

        /// <summary>
        /// 光缆厂家添加执行操作
        /// </summary>
        /// <param name="name"></param>
        /// <param name="add"></param>
        /// <param name="post"></param>
        /// <param name="web"></param>
        /// <param name="mail"></param>
        /// <param name="peo"></param>
        /// <param name="pho"></param>
        /// <returns></returns>
        public static string GetSql_zd_lan_fan_add(string name, string add, string post, string web, string mail, string peo, string pho)
        {
            // The short parameter names map in order to name, address, post_code, web, e_mail,
            // people and phone.
            return string.Format("Insert Into gis_zd_lan_factory(name,address,post_code,web,e_mail,people,phone) values ('{0}','{1}','{2}','{3}','{4}','{5}','{6}')", Esc(name), Esc(add), Esc(post), Esc(web), Esc(mail), Esc(peo), Esc(pho));
        }

        /// <summary>
        /// 光缆厂家修改获得一条信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSql_zd_lan_fac_mod_one(string id)
        {
            // Returns the single factory row to prefill an edit, found by quoted id.
            return "select * from gis_zd_lan_factory where id ='" + Esc(id) + "'";
        }

        /// <summary>
        /// 光缆厂家修改点击确定时候更新
        /// </summary>
        /// <param name="name"></param>
        /// <param name="add"></param>
        /// <param name="post"></param>
        /// <param name="web"></param>
        /// <param name="mail"></param>
        /// <param name="peo"></param>
        /// <param name="pho"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSql_zd_lan_fan_mod_update(string name, string add, string post, string web, string mail, string peo, string pho,string id)
        {
            // All seven columns are overwritten at once, with id only in the where clause.
            return string.Format("Update gis_zd_lan_factory Set name = '{0}',address = '{1}',post_code = '{2}',web = '{3}',e_mail = '{4}',people = '{5}',phone = '{6}' Where id = '{7}'", Esc(name), Esc(add), Esc(post), Esc(web), Esc(mail), Esc(peo), Esc(pho),Esc(id));
        }

        /// <summary>
        /// 光缆厂家修改时候判断名称是否存在
        /// </summary>
        /// <param name="name"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSql_zd_lan_fac_mod_exist(string name, string id)
        {
            // Excludes the row being edited, as the other *_mod_exist queries do.
            return string.Format("select * from gis_zd_lan_factory where name ='{0}'and id <>'{1}'", Esc(name), Esc(id));
        }
        #endregion


        /// <summary>
        /// 加载BDZ
        /// </summary>
        /// <returns></returns>
        public static string DataInfoMan_GL_bdz()
        {
            // id and name of every gis_bdz row, in no set order.
            return "select id,name from gis_bdz";
        }

        /// <summary>
        /// 获取当前用户可见的全部光路
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public static string DataInfoMan_GL_GetAll(string UserID)
        {
            // Rows with designstate 2 are visible to everyone; rows in any other state only when
            // UserID is their designer or checker. start_id and end_id show gis_bdz names, and
            // NETTYPE 0 and any unknown code map to the same label, with only 1 getting the other.
            return string.Format("select t.id,t.name,(select b.name from gis_bdz b where id = t.start_id)start_id,(select b.name from gis_bdz b where id = t.end_id) end_id,t.length,t.status,t.note ,t.otdrlength,(case t.NETTYPE when 0 then '市网' when 1 then '农网' else '市网' end)NETTYPE from gis_lan t where  (t.designstate=2 or (t.designstate<>2 and (t.designerid='{0}' or t.designcheckerid = '{0}')))", Esc(UserID));
        }

        /// <summary>
        /// 获取光路使用状态
        /// </summary>
        /// <returns></returns>
        public static string DataInfoMan_GL_Status()
        {
            // Every column of gis_lan_use, the list of status values.
            return "select * from gis_lan_use";
        }

        /// <summary>
        /// 光路添加中判断名称是否存在
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string DataInfoMan_GL_Add_exist(string id)
        {
            // Exact match on the name, although the parameter is called id.
            return string.Format("select * from gis_lan where name = '{0}'", Esc(id));
        }

        /// <summary>
        /// 添加光路
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="start_id"></param>
        /// <param name="end_id"></param>
        /// <param name="length"></param>
        /// <param name="status"></param>
        /// <param name="note"></param>
        /// <param name="NETTYPE"></param>
        /// <returns></returns>
        public static string DataInfoMan_GL_Add(string id, string name, string start_id, string end_id, string length, string status, string note, int NETTYPE)
        {
            // The route id comes from the caller and is not generated here; NETTYPE is an int
            // written bare, while length and status go in as quoted text.
            return string.Format("insert into gis_lan (id,name,start_id,end_id,length,status,note,NETTYPE) values('{0}','{1}','{2}','{3}','{4}','{5}','{6}',{7})", Esc(id), Esc(name), Esc(start_id), Esc(end_id), Esc(length), Esc(status), Esc(note), NETTYPE);
        }

        /// <summary>
        /// 按名称搜索光路
        /// </summary>
        /// <param name="name"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public static string DataInfoMan_GL_Sear(string name, string UserID)
        {
            // Same visibility rule as the full listing: designed routes, or the user's own.
            return string.Format("select t.id,t.name,(select b.name from gis_bdz b where id = t.start_id)start_id,(select b.name from gis_bdz b where id = t.end_id) end_id,t.length,t.status,t.note,t.otdrlength,(case t.NETTYPE when 0 then '市网' when 1 then '农网' else '市网' end)NETTYPE from gis_lan t where t.name like '%{0}%' and (t.designstate=2 or (t.designstate<>2 and (t.designerid='{1}' or t.designcheckerid='{1}')))", Esc(name), Esc(UserID));
        }

        /// <summary>
        /// 删除光路
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string DataInfoMan_GL_del(string id)
        {
            // Oracle accepts DELETE without FROM, so this removes the gis_lan row with that id.
            return string.Format("delete gis_lan where id ='{0}'", Esc(id));
        }

        /// <summary>
        /// 光路修改页面中获取修改哪一行
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string DataInfoMan_GL_Edit_GetIn(string id)
        {
            // Every column of the one route being edited.
            return string.Format("select * from gis_lan where id = '{0}'", Esc(id));
        }

        /// <summary>
        /// 光路修改页面中点击确定执行修改
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="s_id"></param>
        /// <param name="e_id"></param>
        /// <param name="leng"></param>
        /// <param name="status"></param>
        /// <param name="note"></param>
        /// <param name="o_id"></param>
        /// <returns></returns>
        public static string DataInfoMan_GL_Edit_update(string id, string name, string s_id, string e_id, string leng, string status, string note, string o_id, string OTDRlen, int NETTYPE)
        {
            // Allows the key to change: slot {0} sets the new id, while the row is found by o_id
            // in slot {7}, so id "L2" with o_id "L1" turns row L1 into L2. Slots {8} and {9} carry
            // OTDRlen and the bare int NETTYPE.
            return string.Format("update gis_lan set id = '{0}',name = '{1}',start_id= '{2}',end_id = '{3}',length='{4}',status = '{5}',note = '{6}',otdrlength = '{8}',NETTYPE={9} where id = '{7}'", Esc(id), Esc(name), Esc(s_id), Esc(e_id), Esc(leng), Esc(status), Esc(note), Esc(o_id),Esc(OTDRlen),NETTYPE);
        }

        /// <summary>
        /// 光路修改中判断编号是否重复
        /// </summary>
        /// <param name="id"></param>
        /// <param name="n_id"></param>
        /// <returns></returns>
        public static string DataInfoMan_GL_Edit_id_exist(string id, string n_id)
        {
            // With id as the current key and n_id as the proposed one, a row returns only when
            // another route already uses n_id; if n_id equals id, the two conditions exclude each
            // other and nothing is returned.
            return string.Format("select * from gis_lan where id <>'{0}' and id ='{1}'", Esc(id), Esc(n_id));
        }

        /// <summary>
        /// 光路修改中判断名称是否重复
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string DataInfoMan_GL_Edit_name_exist(string id, string name)
        {
            // Same exclusion for names: another route with this name means a clash, while the
            // edited route's own name does not count.
            return string.Format("select * from gis_lan where id <>'{0}' and name ='{1}'", Esc(id), Esc(name));
        }

        /// <summary>
        /// 光缆类型加载
        /// </summary>
        /// <returns></returns>
        public static string DataInfo_phy_type()
        {
            // id and name of every cable model, for choosing model_id.
            return "select id,name from gis_zd_lan_model";
        }

        /// <summary>
        /// 光缆厂家加载
        /// </summary>
        /// <returns></returns>
        public static string DataInfo_phy_fac()
        {
            // id and name of every cable factory, for choosing factory_id.
            return "select id,name from gis_zd_lan_factory";
        }

        /// <summary>
        /// 物理光缆根据用户选中的光路id查询信息
        /// </summary>
        /// <param name="lan_id"></param>
        /// <returns></returns>
        public static string DataInfo_phy_all_lan(string lan_id)
        {
            // The lan_id column is replaced by the route's name, looked up from the passed id. A
            // cable is included when the id matches any of lan_id, lan_id1 or lan_id2.
            return string.Format("select t.id,(select name from gis_lan where id = '{0}')lan_id,t.name,(select name from gis_zd_lan_model where id = t.model_id)model_id,t.fiber_count,(select name from gis_zd_lan_factory where id = t.factory_id) factory_id,t.build_date,t.note,t.length from gis_physical_lan t where t.lan_id ='{0}'or t.lan_id1 ='{0}' or t.lan_id2 ='{0}'", Esc(lan_id));
        }

        /// <summary>
        /// 物理光缆搜索操作
        /// </summary>
        /// <param name="lan_id"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string DataInfo_phy_sea_lan(string lan_id, string name)
        {
            // Adds a name-substring filter but tests only t.lan_id, so a cable linked through
            // lan_id1 or lan_id2 alone does not appear in the search.
            return string.Format("select t.id,(select name from gis_lan where id = '{0}')lan_id,t.name,(select name from gis_zd_lan_model where id = t.model_id)model_id,t.fiber_count,(select name from gis_zd_lan_factory where id = t.factory_id) factory_id,t.build_date,t.note,t.length from gis_physical_lan t where t.lan_id ='{0}' and t.name like '%{1}%'", Esc(lan_id),Esc(name));
        }
        
        /// <summary>
        /// 物理光缆中添加判断名称是否存在
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string DataInfo_phy_add_name_exist(string name)
        {
            // Exact match, as in the edit page's name check.
            return string.Format("select * from gis_physical_lan where name = '{0}'", Esc(name));
        }

        /// <summary>
        /// 物理光缆中添加物理光缆操作
        /// </summary>
        /// <param name="id"></param>
        /// <param name="lan_id"></param>
        /// <param name="name"></param>
        /// <param name="model"></param>
        /// <param name="count"></param>
        /// <param name="fac"></param>
        /// <param name="build"></param>
        /// <param name="note"></param>
        /// <returns></returns>
        public static string DataInfo_phy_add(string id, string lan_id, string name, string model, int count, string fac, string build, string note)
        {
            // count is an int written bare into fiber_count; model and fac are dictionary ids
            // passed as text, and length is not in the column list.
            return string.Format("insert into gis_physical_lan (id,lan_id,name,model_id,fiber_count,factory_id,build_date,note) values('{0}','{1}','{2}','{3}',{4},'{5}','{6}','{7}')", Esc(id), Esc(lan_id), Esc(name), Esc(model), count, Esc(fac), Esc(build), Esc(note));
        }

        /// <summary>
        /// 物理光缆中删除选中行
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string DataInfo_phy_del(string id)
        {
            // Same DELETE-without-FROM form as the route delete, keyed on the cable id.
            return string.Format("delete gis_physical_lan where id ='{0}'", Esc(id));
        }

        /// <summary>
        /// 光路类型加载
        /// </summary>
        /// <returns></returns>
        public static string DataInfo_phy_edit_loadL()
        {
            // id and name of every gis_lan row, with no design-state filter, unlike the route
            // listings above.
            return "select id,name from gis_lan";
        }

        /// <summary>
        /// 物理光缆获得某行信息，对可修改信息赋值
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string DataInfo_phy_edit_Get_info(string id)
        {
            // Every column of one cable, to prefill the edit form.
            return string.Format("select * from gis_physical_lan where id = '{0}'", Esc(id));
        }

        /// <summary>
        /// 物理光缆点击确定后执行修改
        /// </summary>
        /// <param name="id"></param>
        /// <param name="lan_id"></param>
        /// <param name="name"></param>
        /// <param name="model"></param>
        /// <param name="count"></param>
        /// <param name="fac"></param>
        /// <param name="build"></param>
        /// <param name="note"></param>
        /// <param name="o_id"></param>
        /// <returns></returns>
        public static string DataInfo_phy_edit_update(string id, string lan_id, string name, string model, int count, string fac, string build, string note, string o_id)
        {
            // Same rename pattern as the route update: o_id finds the row and id becomes its key.
            // The int count is placed inside quotes for fiber_count.
            return string.Format("update gis_physical_lan set id = '{0}',lan_id = '{1}',name ='{2}',model_id='{3}',fiber_count ='{4}',factory_id = '{5}',build_date='{6}',note='{7}' where id = '{8}'", Esc(id), Esc(lan_id), Esc(name), Esc(model), count, Esc(fac), Esc(build), Esc(note), Esc(o_id));
        }

        /// <summary>
        /// 物理光缆编辑页面中判断编号是否存在
        /// </summary>
        /// <param name="id"></param>
        /// <param name="o_id"></param>
        /// <returns></returns>
        public static string DataInfo_phy_edit_id_exist(string id, string o_id)
        {
            // A row returns only when its key equals o_id and differs from id, so id must be the
            // row's current key and o_id the proposed one.
            return string.Format("select * from gis_physical_lan where id <>'{0}' and id ='{1}'", Esc(id), Esc(o_id));
        }

        /// <summary>
        /// 物理光缆编辑页面中判断名称是否存在
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string DataInfo_phy_edit_name_exist(string id, string name)
        {
            // Another cable with this name, other than the row with key id, means a clash.
            return string.Format("select * from gis_physical_lan where id <>'{0}' and name ='{1}'", Esc(id), Esc(name));
        }

        /// <summary>
        /// 光缆类型字典中删除操作，判断某项类型是否已经使用
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string DataInfo_phy_distinct_modelid_exist(string name)
        {
            // Any row means a cable refers to a model with this name; matching goes through the
            // name, so every model row sharing it counts.
            return string.Format("select * from gis_physical_lan where gis_physical_lan .model_id in(select id from gis_zd_lan_model where gis_zd_lan_model.name='{0}')", Esc(name));
        }

        /// <summary>
        /// 查询机房下机柜信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string DataInfo_JG(string id)
        {
            // Ordered by cabinet_id, so repeated loads list a room's cabinets in the same order.
            return string.Format(@"select cabinet_id,cabinet_code,cabinet_name from gis_cabinet where ji_fang_id = '{0}' order by cabinet_id", Esc(id));
        }

        /// <summary>
        /// 查询机柜下设备信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string DataInfo_Device(string id)
        {
            // Exact match on cabinet_id, so 1 does not match 10 or 21.
            return string.Format(@"select device_id,device_code,input_d_id,output_d_id, device_name from gis_device where cabinet_id = '{0}' order by device_id", Esc(id));
        }

        /// <summary>
        /// 查询设备连接关系
        /// </summary>
        /// <param name="jifang_id"></param>
        /// <returns></returns>
        public static string DataInfo_Connect(string jifang_id)
        {
            // distinct drops repeated pairs from the view, but (A,B) and (B,A) are different pairs
            // and both remain.
            return string.Format(@"select distinct device_id,link_device_id from gis_v_jifangconnectiong where JIFANG_ID='{0}'", Esc(jifang_id));
        }

        /// <summary>
        /// 查询机房信息
        /// </summary>
        /// <returns></returns>
        public static string DataInfo_JF()
        {
            // The inner join leaves out rooms whose bdz_id has no gis_bdz row; rows follow the
            // gis_bdz mi_prinx order also used by the tree.
            return @"select a.id as jifang_id,b.name as bdz_name,a.name,a.position from gis_jifang a,gis_bdz b where a.bdz_id = b.id order by b.mi_prinx";
        }

        /// <summary>
        /// 删除附件
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string EnclosureDelete(string id)
        {
            // Acts on gis_attachment, the table EnclosureAdd writes to.
            return string.Format(@"delete from gis_attachment where attachment_id = '{0}'", Esc(id));
        }

        /// <summary>
        /// 增加附件
        /// </summary>
        /// <returns></returns>
        public static string EnclosureAdd(string tabName, string relationId, string tbx_file_titl, string tbx_file_name, string tbx_file_type, string tbx_file_author, string tbx_file_remark, string tbx_file_path)
        {
            // update_time comes from the database's sysdate, not from the caller; tabName and
            // relationId fill table_name and link_id, and the path is stored in file_url.
            return string.Format(@"insert into gis_attachment(table_name,link_id,title,file_name,file_type,update_time,author,remark,file_url) values ('{0}','{1}','{2}','{3}','{4}',sysdate,'{5}','{6}','{7}')", Esc(tabName), Esc(relationId), Esc(tbx_file_titl), Esc(tbx_file_name), Esc(tbx_file_type), Esc(tbx_file_author), Esc(tbx_file_remark), Esc(tbx_file_path));
        }

    }
}
