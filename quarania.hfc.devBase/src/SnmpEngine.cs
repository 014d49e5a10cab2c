/*
 * Converts a parameter's threshold sub-variables between SNMP bindings and plain values. The parse
 * methods read the CurrentVarBind values that WosBaseSnmp fills. The cut methods build SET
 * bindings, either at a scalar's full OID or at a column OID with the row number appended.
 */
using adventnet.snmp.snmp2;
using quarania.hfc.common;

namespace quarania.hfc.devBase
{
    /// <summary>
    /// 门限子变量的解析和设置绑定的生成。子变量顺序：HIHI、HI、LO、LOLO、回差、告警使能、告警状态
    /// </summary>
    public static class SnmpEngine
    {
        /// <summary>
        /// 四个门限和回差按各子变量的显示方式显示的文字；缺少一个时返回null
        /// </summary>
        public static string[] parseTholdValueFromTmpTagInfo(VariableSnmpVar[] subVars)
        {
            // Only the first five sub-variables are read, so the array needs at least five
            // entries. The first empty text stops the loop and returns null.
            string[] values = new string[5];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = subVars[i].ToDispString(subVars[i].CurrentVarBind);
                if (values[i] == string.Empty)
                {
                    return null;
                }
            }
            return values;
        }

        /// <summary>
        /// 告警使能字节：0x1..0x8 对应 ch1..ch4
        /// </summary>
        public static sbyte parseAlarmEnableFromTmpTagInfo(VariableSnmpVar[] subVars)
        {
            SnmpVarBind vb = subVars[5].CurrentVarBind;
            if (vb == null)
            {
                return 0;
            }
            // An INTEGER value keeps only its low 8 bits, so 255 becomes -1 and 256 becomes 0. Any
            // other type gives its first byte, or 0 when it has none.
            if (vb.Variable.GetType() == SnmpVar.INTEGER)
            {
                return (sbyte)(int)vb.Variable.ToValue();
            }
            sbyte[] bytes = vb.Variable.ToBytes();
            return bytes.Length > 0 ? bytes[0] : (sbyte)0;
        }

        public static SnmpVarBind[] cutMajorVariableSingle(int[] values, VariableSnmpVar tagInfo)
        {
            // Only values[0] is used, as one INTEGER binding at the variable's full OID.
            return new SnmpVarBind[] { new SnmpVarBind(tagInfo.FullSnmpOid, new SnmpInt(values[0])) };
        }

        public static SnmpVarBind[] cutTableVariableSingle(int[] values, VariableSnmpVar tagInfo, int row)
        {
            // The row becomes the last arc; for row 3 the OID is the MIB-defined OID followed by
            // .3.
            return new SnmpVarBind[] { new SnmpVarBind(new SnmpOID(tagInfo.MibDefinedOid + "." + row), new SnmpInt(values[0])) };
        }

        public static SnmpVarBind[] cutMajorVariableWithThold(WosParamForSetInfo setInfo, VariableSnmpVar tagInfo)
        {
            // Six OIDs, covering the sub-variables from HIHI to alarm enable; the seventh, alarm
            // status, is not included.
            SnmpOID[] oids = new SnmpOID[6];
            for (int i = 0; i < oids.Length; i++)
            {
                oids[i] = tagInfo.subVariableSnmpVarS[i].FullSnmpOid;
            }
            return cutThold(setInfo, oids);
        }

        public static SnmpVarBind[] cutTableVariableWithThold(WosParamForSetInfo setInfo, VariableSnmpVar tagInfo, int row)
        {
            SnmpOID[] oids = new SnmpOID[6];
            for (int i = 0; i < oids.Length; i++)
            {
                oids[i] = new SnmpOID(tagInfo.subVariableSnmpVarS[i].MibDefinedOid + "." + row);
            }
            return cutThold(setInfo, oids);
        }

        /// <summary>
        /// 五个门限值为整数，告警使能为一个字节的字符串
        /// </summary>
        private static SnmpVarBind[] cutThold(WosParamForSetInfo setInfo, SnmpOID[] oids)
        {
            SnmpVarBind[] vbs = new SnmpVarBind[6];
            for (int i = 0; i < 5; i++)
            {
                vbs[i] = new SnmpVarBind(oids[i], new SnmpInt(setInfo.pmSetList[i]));
            }
            // The enable byte is sent as a one-byte octet string, the form that
            // parseAlarmEnableFromTmpTagInfo reads back through ToBytes.
            vbs[5] = new SnmpVarBind(oids[5], new SnmpString(new sbyte[] { setInfo.sByte }));
            return vbs;
        }
    }
}
