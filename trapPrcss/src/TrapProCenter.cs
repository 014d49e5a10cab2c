/*
 * Turns SNMP trap PDUs from HFC devices and optical platforms into CTrap log records with readable
 * messages. ProcessTrapRequestPduHandler is the single entry point: it picks a parser from the
 * generic trap type, then from the enterprise OID, then from the specific type. Alarm parsers
 * split a packed varbind with ParseAlarmInform and name the parameter through MibProcess labels.
 * The label's display and formatting data come from the instance ParamsHash table, which
 * AddParamInfo fills, or from trapData.paramNamesHash. Any exception is logged and turned into
 * CTrap(false), the same "not parsed" result that the rejection paths return.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using log4net;

using IxsaLia;
using quarania.hfc.BaseLog;
using quarania.hfc.common;

using adventnet.snmp.snmp2;

namespace trapPrcss
{
    /// <summary>
    /// Trap处理中心类，处理来自网络传递上来的Trap信息 
    /// </summary>
    public class TrapProCenter
    {

        //建立oid与参数名称的对应关系
        private Hashtable _ParamsHash;

        /// <summary>
        /// Exposes the same table that AddParamInfo and GetParamInfo lock on, so outside code that
        /// reads or writes it should lock on it too.
        /// </summary>
        public Hashtable ParamsHash
        {
            get
            {
                return _ParamsHash;
            }
        }

        /// <summary>
        /// Runs the parameterless constructor first, then builds a MibProcess rooted at the
        /// application's startup folder; the instance is not kept.
        /// </summary>
        public TrapProCenter(bool enableMibProcess)
            : this()
        {
            new MibProcess(Application.StartupPath);
        }
        /// <summary>
        /// Builds a PlusTrapOids instance without keeping it, then creates an empty parameter table
        /// with capacity 800 and load factor 0.75.
        /// </summary>
        public TrapProCenter()
        {
            new PlusTrapOids();
            _ParamsHash = new Hashtable(800, 0.75f);
        }

        /// <summary>
        /// Splits a BER-encoded pair: an OBJECT IDENTIFIER followed by an INTEGER. The OID bytes
        /// are handed to ASN1Parser starting at the length field, without the tag byte. The rest of
        /// the buffer after the INTEGER tag is decoded as the value, so a shortened integer still
        /// decodes. Returns false on a short buffer or a wrong tag. Indexing past the end of a
        /// truncated buffer throws, and ProcessTrapRequestPduHandler catches that.
        /// </summary>
        public static bool ParseAlarmInform(byte[] data, out SnmpOID oid, out int val)
        {
            oid = null;
            val = 0;
            //告警有2个varbind，其中第2个varbind为整数，如果整数长度不够，发送代理会将data数据长度减小一个字节
            if (data.Length < 2)
            {
                return false;
            }
            //oid数据格式，第0个字节为06
            if (data[0] != SnmpVar.OBJID)
            {
                return false;
            }
            // tmpindex points just past the OID tag byte, where the length field starts.
            int tmpindex = 1;
            int oidlength;
            // A BER length with the high bit clear is short form: the byte itself is the content
            // length.
            if ((data[1] & 0x80) == 0)
            {
                // Adds 1 so the copy covers the length byte as well as the content; for 06 03 2B
                // 06 01, oidlength is 4 and the copy is 03 2B 06 01.
                oidlength = data[1] + 1;
            }
            else
            {
                // Long form: the low 7 bits give the count of length bytes after data[1]; offset
                // is the index just past them.
                int offset = 2 + (data[1] & 0x7f);
                oidlength = 0;
                for (int i = 2; i < offset; i++)
                {
                    // Reads the length bytes big-endian, for example 81 90 gives 0x90 = 144.
                    oidlength = (oidlength << 8) + data[i];
                }
                // Adds the length-field bytes (offset - 1) so the copy starts at the length field;
                // for 81 90 that is 144 + 2 = 146.
                oidlength = oidlength + (offset - 1);
            }
            byte[] oiddata = new byte[oidlength];
            Array.Copy(data, tmpindex, oiddata, 0, oidlength);
            oid = new SnmpOID(new ASN1Parser(AdventNetUtil.ToSByteArray(oiddata)).DecodeOID());
            // Moves past the copied length and content, so tmpindex now points at the INTEGER tag.
            tmpindex = tmpindex + oidlength;
            //value数据格式，第0个字节为02
            if (data[tmpindex++] != SnmpVar.INTEGER) return false;
            // Everything after the INTEGER tag goes to the decoder, so with 06 03 2B 06 01 02 01
            // 05 the value buffer is 01 05.
            byte[] valdata = new byte[data.Length - tmpindex];
            Array.Copy(data, tmpindex, valdata, 0, valdata.Length);
            val = new ASN1Parser(AdventNetUtil.ToSByteArray(valdata)).DecodeInteger();
            return true;
        }

        /// <summary>
        /// 解析告警Trap
        /// <描 述>解析告警trap消息</描>
        /// <参 数 名="pdu" 类="SnmpPDU" 属="输入"></参> 
        /// <返回值 类="IxsaLia.CTrap">解析的trap消息</返回值>
        /// </summary>
        public IxsaLia.CTrap ProcessTrapRequestPduHandler(SnmpPDU pdu, int requestID)
        {
            try
            {
                // SNMPv1 generic trap type 6 means enterprise-specific, and only those are routed
                // by enterprise OID; types 0–5 go to ProcessGenericTraps.
                if (pdu.TrapType != 6)
                {
                    return ProcessGenericTraps(pdu);
                }
                else if (pdu.Enterprise.Equals(SupportedTrapEnterprises.nscrtvHFCemsTree))
                {
                    return ProcessHFCTraps(pdu);
                }
                else if (pdu.Enterprise.Equals(SupportedTrapEnterprises.wos2kIdent))
                {
                    return ProcessWosTraps(pdu);
                }
                else if (pdu.Enterprise.Equals(SupportedTrapEnterprises.wos3kIdent))
                {
                    return ProcessWos3kTraps(pdu);
                }
                else if (pdu.Enterprise.Equals(SupportedTrapEnterprises.es10Ident))
                {
                    return ParseWos4000AlarmEvent(pdu);
                }
                else if (pdu.Enterprise.Equals(SupportedTrapEnterprises.wos4000Ident))
                {
                    return ProcessWos4000Traps(pdu);
                }
                else
                {
                    // Traps from an enterprise OID not listed in SupportedTrapEnterprises are
                    // rejected. The checks above run in order and the first match wins.
                    return new CTrap(false);
                }
            }
            catch (Exception exception)
            {
                // Exceptions from any parser end here, for example an out-of-range varbind index,
                // a failed cast or int.Parse, or a null parameter row. They are logged and
                // reported as an unparsed trap, so no exception reaches the caller.
                ILog logerror = LogManager.GetLogger("logerror");
                logerror.ErrorFormat(exception.ToString() + exception.Message);
                Console.WriteLine(exception.ToString());
                return new CTrap(false);
            }
        }

        /// <summary>
        /// Maps the standard SNMPv1 generic trap codes to fixed descriptions. Code 4 has no case
        /// and falls into the rejecting default.
        /// </summary>
        private CTrap ProcessGenericTraps(SnmpPDU pdu)
        {
            string strTrapDes = string.Empty;
            switch (pdu.TrapType)
            {
                case 0:
                    strTrapDes = "标准冷启动";
                    break;
                case 1:
                    strTrapDes = "标准热启动";
                    break;
                case 2:
                    strTrapDes = "标准连接断开";
                    break;
                case 3:
                    strTrapDes = "标准连接成功";
                    break;
                case 5:
                    strTrapDes = "标准目标丢失";
                    break;
                default:
                    return new CTrap(false);
            }
            return new CTrap(TrapLogTypes.GenericTrap, pdu.Address.ToString(), strTrapDes, System.DateTime.Now);
        }

        /// <summary>
        /// Routes HFC enterprise traps by specific type. 0 is cold start, 1 is a parameter alarm, 2
        /// is warm start and 8686 is an optical switch event; any other value is rejected.
        /// </summary>
        private CTrap ProcessHFCTraps(SnmpPDU pdu)
        {
            switch (pdu.SpecificType)
            {
                case 0:
                    return ParseTrapHfcColdStart(pdu);
                case 1:
                    return ParseTrapHfcAlarmEvent(pdu);
                case 2:
                    return ParseTrapHfcWarmStart(pdu);
                case 8686:
                    return ParseTrapHfcOsSwitchEvent(pdu);
                default:
                    return new CTrap(false);
            }
        }

        /// <summary>
        /// Handles only restart, device up and device down (specific types 1–3).
        /// </summary>
        private CTrap ProcessWosTraps(SnmpPDU pdu)
        {
            switch (pdu.SpecificType)
            {
                case 1:
                    return ParseTrapWosTrapRestart(pdu);
                case 2:
                    return ParseTrapWosTrapDeviceUp(pdu);
                case 3:
                    return ParseTrapWosTrapDeviceDown(pdu);
                default:
                    return new CTrap(false);
            }
        }
        /// <summary>
        /// Same routing as ProcessWosTraps plus specific type 4, which goes to the slot alarm
        /// parser.
        /// </summary>
        private CTrap ProcessWos3kTraps(SnmpPDU pdu)
        {
            switch (pdu.SpecificType)
            {
                case 1:
                    return ParseTrapWosTrapRestart(pdu);
                case 2:
                    return ParseTrapWosTrapDeviceUp(pdu);
                case 3:
                    return ParseTrapWosTrapDeviceDown(pdu);
                case 4:
                    return ParseTrapWos3kAlarmEvent(pdu);
                default:
                    return new CTrap(false);
            }
        }

        /// <summary>
        /// Expects binding 0 to hold the physical address bytes and binding 1 the logical ID; fewer
        /// than two bindings rejects the trap.
        /// </summary>
        private CTrap ParseTrapHfcColdStart(SnmpPDU pdu)
        {
            if (pdu.VariableBindings.Count < 2)
            {
                return new CTrap(false);
            }
            string message = "HFC设备冷启动，";
            SnmpVar phyAddr = pdu.GetVariable(0);
            message +=
                "物理地址：" +
                DProcess.GetPhyAddressString(AdventNetUtil.ToByteArray(phyAddr.ToBytes()))
                + " 逻辑ID：" +
                pdu.GetVariable(1).ToString();
            return new CTrap(TrapLogTypes.HfcColdStart, pdu.Address.ToString(),
                message, System.DateTime.Now);
        }

        /// <summary>
        /// Decodes an HFC parameter alarm. Binding 0 is the physical address, binding 1 the logical
        /// ID, and binding 2 a packed value. In that value, byte 4 is the alarm kind and bytes from
        /// 6 onward hold the OID/INTEGER pair. The parameter name and value text are chosen from
        /// the MIB label, the ParamsHash row, and the EDFA and HFCv2 special cases.
        /// </summary>
        private CTrap ParseTrapHfcAlarmEvent(SnmpPDU pdu)
        {
            if (pdu.VariableBindings.Count < 3)
            {
                return new CTrap(false);
            }
            string message = "HFC设备参数告警，";
            string miblabel = string.Empty;
            SnmpVar phyAddr = pdu.GetVariable(0);
            message +=
                 "物理地址：" +
                DProcess.GetPhyAddressString(AdventNetUtil.ToByteArray(phyAddr.ToBytes()));
            string logicID = pdu.GetVariable(1).ToString();
            message +=
                " 逻辑ID：" +
                logicID;
            byte[] alarmvalue = AdventNetUtil.ToByteArray(pdu.GetVariable(2).ToBytes());
            // Six bytes are the minimum: the alarm kind at index 4 is read, and the OID/INTEGER
            // pair starts at index 6.
            if (alarmvalue.Length < 6)
            {
                return new CTrap(false);
            }
            message +=
                " 告警类型：" +
                DProcess.GetAlarmEnumString(alarmvalue[4]);
            // Strips the first 6 header bytes so the buffer starts at the OID tag that
            // ParseAlarmInform expects.
            byte[] tmpdata = new byte[alarmvalue.Length - 6];
            Array.Copy(alarmvalue, 6,
                tmpdata, 0, tmpdata.Length);
            SnmpOID oid;
            int value;
            CDataBasePropery.nojuParmsTableRow info;

            if (TrapProCenter.ParseAlarmInform(tmpdata, out oid, out value))
            {
                // An empty label means MibProcess does not know the OID, and the raw OID and raw
                // value are reported instead.
                string target = MibProcess.getLabel(oid);
                if (!target.Equals(string.Empty))
                {
                    #region 如果在设备对应表中查找到oid
                    // Looks the label up in this instance's table, which holds whatever
                    // AddParamInfo has loaded; a missing label gives null.
                    info = GetParamInfo(target);

                    // The index suffix is made of the trap OID's components beyond the
                    // MIB-registered OID. For example, a 12-component registered OID and a trap
                    // OID with two more components, 3 and 1, give ".3.1".
                    int[] oiddata = MibProcess.getOID(oid);
                    int[] orgdata = oid.ToIntArray();
                    string index = string.Empty;
                    if (orgdata.Length > oiddata.Length)
                    {
                        for (int i = oiddata.Length; i < orgdata.Length; i++)
                        {
                            index += '.' + orgdata[i].ToString();
                        }
                    }

                    //针对EDFA的OID很特殊，需要特殊处理
                    if (info == null)
                    {
                        // Fallback: the full OID string is looked up in
                        // PlusTrapOids.trapParamOiDLib for an alternate parameter label. When one
                        // is found, the index is cleared because that table keys on the whole OID.
                        if (PlusTrapOids.trapParamOiDLib[oid.ToString()] != null)
                        {
                            info = GetParamInfo((string)PlusTrapOids.trapParamOiDLib[oid.ToString()]);
                            index = string.Empty;
                        }
                    }
                    //如果是查找到oid
                    if (info != null)
                    {
                        //针对EDFA的OID存在特例
                        if (logicID.Equals("EDFA_SWITCH"))
                        {
                            // For EDFA_SWITCH devices this exact OID gets a fixed channel-A label
                            // instead of the table's display text.
                            if (oid.ToString().Equals(".1.3.6.1.4.1.17409.1.11.3.0"))
                            {
                                miblabel = "A通道输入光功率";
                            }
                            else
                            {
                                miblabel = info.ParamDispText + index;
                            }
                        }
                        else
                        {
                            miblabel = info.ParamDispText + index;
                        }
                        message +=
                                " 参数名称：" + miblabel;

                        // Value text is appended only for rows with formatting enabled; other
                        // known rows show the name alone.
                        if (info.IsFormatEnable)
                        {
                            string stringvalue;

                            // This label gets the scaled, formatted value without FormatUnit;
                            // every other row appends its unit. For example, value 123 with
                            // coefficient 0.1, format "F1" and unit "dBm" gives "12.3dBm".
                            if (info.ParamMibLabel == "fnReverseOpticalPower")
                            {
                                stringvalue = (value * info.FormatCoff).ToString(info.FormatText);
                                message +=
                                    " 参数值：" + stringvalue;
                            }
                            else
                            {
                                stringvalue = (value * info.FormatCoff).ToString(info.FormatText) + info.FormatUnit;
                                message +=
                                    " 参数值：" + stringvalue;
                            }

                        }
                    }//针对EDFA的OID存在特例
                    else if (logicID.Equals("EDFA_SWITCH"))
                    {
                        // With no table row, an EDFA_SWITCH trap only shows something for this
                        // OID, scaled by 0.1 and shown in dBm. Other OIDs add no name or value and
                        // leave miblabel empty.
                        if (oid.ToString().Equals(".1.3.6.1.4.1.17409.1.11.4.1.5.1"))
                        {
                            miblabel = "B通道输入光功率";
                            message += " 参数名称：" + miblabel;
                            double stringvalue = value * 0.1;
                            message +=
                                " 参数值：" + stringvalue.ToString() + "dBm";
                        }
                    }
                    //针对Hfcv2模块的光接收机里面输出光功率和输出电平有2个向1开始编址导致混淆
                    else
                    {
                        miblabel = target + index;
                        // In the HFCv2 receiver, input power and output level both number their
                        // entries from 1. So the last two characters of the label, such as ".1",
                        // are appended to tell the entries apart. Input power is scaled by 0.1,
                        // while output level is shown raw.
                        if (miblabel.Contains("uporIdent.3.1.2"))
                        {
                            message += " 参数名称：输入光功率" + miblabel.Substring(miblabel.Length - 2, 2);
                            double stringvalue = value * 0.1;
                            message += " 参数值：" + stringvalue.ToString();
                        }
                        else if (miblabel.Contains("uporIdent.3.1.6"))
                        {
                            message += " 参数名称：输出电平" + miblabel.Substring(miblabel.Length - 2, 2);
                            message += " 参数值：" + value.ToString();
                        }
                        else
                        {
                            message += " 参数名称：" + miblabel;
                            message += " 参数值：" + value.ToString();
                        }
                    }
                }
                else
                {
                    miblabel = oid.ToString();
                    message +=
                        " 参数名称：" + miblabel;
                    message +=
                        " 参数值：" + value.ToString();
                }
                Console.WriteLine(message);
                // The log type comes from the same alarm kind byte (index 4) used for the message.
                // miblabel travels with the record and may be empty.
                return new CTrap(NlogType.GetTrapLogType(alarmvalue[4]),
                    pdu.Address.ToString(), message, DateTime.Now, miblabel);
                #endregion
            }
            // Reached when the packed OID/INTEGER pair fails its length or tag checks.
            return new CTrap(false);
        }

        /// <summary>
        /// Handles traps from es10Ident. The header, the 6-byte alarm prefix and the OID handling
        /// match ParseTrapHfcAlarmEvent. Parameter rows come from trapData.paramNamesHash instead
        /// of ParamsHash, with no EDFA or HFCv2 special cases, and a slot string is appended.
        /// </summary>
        private CTrap ParseWos4000AlarmEvent(SnmpPDU pdu)
        {
            if (pdu.VariableBindings.Count < 3)
            {
                return new CTrap(false);
            }
            string message = "HFC设备参数告警，";
            string miblabel = string.Empty;
            SnmpVar phyAddr = pdu.GetVariable(0);
            message +=
                "物理地址：" +
                DProcess.GetPhyAddressString(AdventNetUtil.ToByteArray(phyAddr.ToBytes()));
            message +=
                " 逻辑ID：" +
                pdu.GetVariable(1).ToString();
            byte[] alarmvalue = AdventNetUtil.ToByteArray(pdu.GetVariable(2).ToBytes());
            if (alarmvalue.Length < 6)
            {
                return new CTrap(false);
            }
            message +=
                " 告警类型：" +
                DProcess.GetAlarmEnumString(alarmvalue[4]);
            byte[] tmpdata = new byte[alarmvalue.Length - 6];
            Array.Copy(alarmvalue, 6,
                tmpdata, 0, tmpdata.Length);
            SnmpOID oid;
            int value;

            if (ParseAlarmInform(tmpdata, out oid, out value))
            {
                string target = MibProcess.getLabel(oid);
                if (!target.Equals(string.Empty))
                {
                    int[] oiddata = MibProcess.getOID(oid);
                    int[] orgdata = oid.ToIntArray();
                    string index = string.Empty;
                    if (orgdata.Length > oiddata.Length)
                    {
                        for (int i = oiddata.Length; i < orgdata.Length; i++)
                        {
                            index += '.' + orgdata[i].ToString();
                        }
                    }
                    // A null row means the label is not in trapData.paramNamesHash; then the label
                    // plus index and the raw value are shown.
                    CDataBasePropery.nojuParmsTableRow info = (CDataBasePropery.nojuParmsTableRow)trapData.paramNamesHash[target];
                    if (info != null)
                    {
                        miblabel = info.ParamDispText + index;
                        message +=
                                " 参数名称：" + miblabel;

                        if (info.IsFormatEnable)
                        {
                            string stringvalue;

                            // Here the row's offset is added before scaling. For example, value
                            // 50, offset -10 and coefficient 0.5 give 20, then FormatText and
                            // FormatUnit are applied.
                            stringvalue = ((value + info.offset) * info.FormatCoff).ToString(info.FormatText) + info.FormatUnit;
                            message +=
                                " 参数值：" + stringvalue;
                        }
                    }
                    else
                    {
                        miblabel = target + index;
                        message +=
                                " 参数名称：" + miblabel;
                        message +=
                            " 参数值：" + value.ToString();
                    }
                }
                else
                {
                    miblabel = oid.ToString();
                    message +=
                        " 参数名称：" + miblabel;
                    message +=
                        " 参数值：" + value.ToString();
                }
                // The slot text comes from binding index 3, the fourth binding. Without it, the
                // access throws and the handler reports the trap as unparsed.
                string location = (pdu.GetVariableBinding(3).Variable).ToString();
                message +=
                    " 槽位：" + location;
                Console.WriteLine(message);
                return new CTrap(NlogType.GetTrapLogType(alarmvalue[4]),
                    pdu.Address.ToString(), message, DateTime.Now, miblabel);
            }
            return new CTrap(false);
        }

        /// <summary>
        /// Same layout and checks as ParseTrapHfcColdStart, with warm-start text and log type.
        /// </summary>
        private CTrap ParseTrapHfcWarmStart(SnmpPDU pdu)
        {
            if (pdu.VariableBindings.Count < 2)
            {
                return new CTrap(false);
            }
            string message = "HFC设备热启动，";
            SnmpVar phyAddr = pdu.GetVariable(0);
            message +=
                "物理地址：" +
                DProcess.GetPhyAddressString(AdventNetUtil.ToByteArray(phyAddr.ToBytes()))
                + " 逻辑ID：" +
                pdu.GetVariable(1).ToString();
            return new CTrap(TrapLogTypes.HfcWarmStart, pdu.Address.ToString(),
                message, System.DateTime.Now);
        }

        /// <summary>
        /// Reports a slot alarm on a WOS3000 platform. Binding 1 is the slot number, binding 2 the
        /// sub-device type code as text, and binding 3 the alarm state. The state is read both as
        /// raw bytes and as a string.
        /// </summary>
        private CTrap ParseTrapWos3kAlarmEvent(SnmpPDU pdu)
        {
            if (pdu.VariableBindings.Count < 4)
            {
                return new CTrap(false);
            }

            string message = "WOS3000光平台告警,";

            int slotno = (int)pdu.GetVariable(1).ToValue();
            // int.Parse throws on non-numeric text, and the exception handler turns that into an
            // unparsed trap.
            int typenum = int.Parse(pdu.GetVariable(2).ToString());
            sbyte[] val = pdu.GetVariable(3).ToBytes();
            // The string cast runs before any length test, so a binding 3 whose value is not a
            // string fails here for every trap.
            string alarm_level = (string)pdu.GetVariable(3).ToValue();
            message = message + "第" + slotno.ToString() + "号插槽的" + GetWosSubDevName(typenum);
            // For optical and RF switch sub-devices (types 6 and 7), a state of 24 bytes or more
            // is rejected before the length-based checks below.
            if (typenum == 6 || typenum == 7)
            {
                if (val.Length >= 24)
                {
                    return new CTrap(false);
                }
            }
            // For the other types the byte length decides first: 24–28 bytes is an alarm, 29 or
            // more is normal. Only shorter values fall through to the Normal, Hi and Lo text
            // comparison.
            if (val.Length >= 24 && val.Length < 29)
            {
                message = message + "   告警";
                return new CTrap(TrapLogTypes.WosTrapDeviceEvent, pdu.Address.ToString(), message, System.DateTime.Now, slotno);
            }
            else if (val.Length >= 29)
            {
                message = message + "   设备正常";
                return new CTrap(TrapLogTypes.WosTrapDeviceNormal, pdu.Address.ToString(), message, System.DateTime.Now, slotno);
            }
            else if (alarm_level == "alarm state is Normal")
            {
                message = message + "   设备正常";
                return new CTrap(TrapLogTypes.WosTrapDeviceNormal, pdu.Address.ToString(), message, System.DateTime.Now, slotno);
            }
            else if (alarm_level == "alarm state is Hi")
            {
                message = message + "   高告警";
                return new CTrap(TrapLogTypes.WosTrapDeviceEvent, pdu.Address.ToString(), message, System.DateTime.Now, slotno);
            }
            else if (alarm_level == "alarm state is Lo")
            {
                message = message + "   低告警";
                return new CTrap(TrapLogTypes.WosTrapDeviceEventLo, pdu.Address.ToString(), message, System.DateTime.Now, slotno);
            }
            else
            {
                return new CTrap(false);
            }
        }

        /// <summary>
        /// Binding 1 is the logical ID and binding 2 the new channel number. The channel numbering
        /// differs by device: for EDFA_SWITCH, 2 means A, and for other switches, 1 means A; any
        /// other number reads as B.
        /// </summary>
        private CTrap ParseTrapHfcOsSwitchEvent(SnmpPDU pdu)
        {
            if (pdu.VariableBindings.Count < 3)
            {
                return new CTrap(false);
            }
            string message;
            if (pdu.GetVariable(1).ToString().Equals("EDFA_SWITCH"))
            {
                message = "通道切换，";
            }
            else
            {
                message = "Fabrikam光开关通道切换，";
            }
            SnmpVar phyAddr = pdu.GetVariable(0);
            message +=
                "物理地址：" +
                DProcess.GetPhyAddressString(AdventNetUtil.ToByteArray(phyAddr.ToBytes()))
                + " 逻辑ID：" +
                pdu.GetVariable(1).ToString();

            if (pdu.GetVariable(1).ToString().Equals("EDFA_SWITCH"))
            {
                message += " 切换到通道：" +
                    ((int)pdu.GetVariable(2).ToValue() == 2 ? "A" : "B");
            }
            else
            {
                message += " 切换到通道：" +
                     ((int)pdu.GetVariable(2).ToValue() == 1 ? "A" : "B");
            }
            return new CTrap(TrapLogTypes.HfcOptSwitch, pdu.Address.ToString(),
                message, System.DateTime.Now);
        }

        /// <summary>
        /// Binding 1 carries the software version times 100; for example, 205 is shown as "2.05".
        /// </summary>
        private CTrap ParseTrapWosTrapRestart(SnmpPDU pdu)
        {
            if (pdu.VariableBindings.Count < 2)
            {
                return new CTrap(false);
            }
            string message = "WOS光平台重启动，";
            SnmpVar phyAddr = pdu.GetVariable(0);
            message +=
                "物理地址：" +
                DProcess.GetPhyAddressString(AdventNetUtil.ToByteArray(phyAddr.ToBytes()));
            message +=
                " 软件版本：" +
                ((int)pdu.GetVariable(1).ToValue() / 100f).ToString("F");
            return new CTrap(TrapLogTypes.WosTrapRestart, pdu.Address.ToString(),
                message, System.DateTime.Now);
        }

        /// <summary>
        /// The message and log type are fixed; the slot and type are read from the last two
        /// components of binding 0's OID.
        /// </summary>
        private CTrap ParseTrapWosTrapDeviceUp(SnmpPDU pdu)
        {
            if (pdu.VariableBindings.Count < 1)
            {
                return new CTrap(false);
            }
            string message = "设备上线，子设备";
            int[] resp_oid = pdu.GetVariableBinding(0).ObjectID.ToIntArray();
            int slot = resp_oid[resp_oid.Length - 1];
            int type = resp_oid[resp_oid.Length - 2];
            return new CTrap(TrapLogTypes.WosTrapDeviceUp, pdu.Address.ToString(),
                message, System.DateTime.Now);
        }

        /// <summary>
        /// Mirrors ParseTrapWosTrapDeviceUp with device-down text and log type.
        /// </summary>
        private CTrap ParseTrapWosTrapDeviceDown(SnmpPDU pdu)
        {
            if (pdu.VariableBindings.Count < 1)
            {
                return new CTrap(false);
            }
            string message = "设备下线，子设备";
            int[] resp_oid = pdu.GetVariableBinding(0).ObjectID.ToIntArray();
            int slot = resp_oid[resp_oid.Length - 1];
            int type = resp_oid[resp_oid.Length - 2];
            return new CTrap(TrapLogTypes.WosTrapDeviceDown, pdu.Address.ToString(),
                message, System.DateTime.Now);
        }

        /// <summary>
        /// Accepts exactly four bindings, since the count test below overrides the three-binding
        /// minimum. The alarm header is read as in the HFC alarm parsers, but binding 3's text is
        /// appended as detail instead of decoding an OID/INTEGER pair.
        /// </summary>
        private CTrap ProcessES10Traps(SnmpPDU pdu)
        {
            if (pdu.VariableBindings.Count < 3)
            {
                return new CTrap(false);
            }
            if (pdu.VariableBindings.Count != 4)
            {
                return new CTrap(false);
            }
            string message = "HFC设备参数告警，";
            SnmpVar phyAddr = pdu.GetVariable(0);
            message +=
                "物理地址：" +
                DProcess.GetPhyAddressString(AdventNetUtil.ToByteArray(phyAddr.ToBytes()));
            message +=
                " 逻辑ID：" +
                pdu.GetVariable(1).ToString();
            byte[] alarmvalue = AdventNetUtil.ToByteArray(pdu.GetVariable(2).ToBytes());
            if (alarmvalue.Length < 6)
            {
                return new CTrap(false);
            }
            message +=
                " 告警类型：" +
                DProcess.GetAlarmEnumString(alarmvalue[4]);

            string miblabel2 = (pdu.GetVariableBinding(3).Variable).ToString();
            message += " 详情：" + miblabel2;
            return new CTrap(NlogType.GetTrapLogType(alarmvalue[4]),
                          pdu.Address.ToString(), message, DateTime.Now);
        }

        /// <summary>
        /// Same binding rules and message building as ProcessES10Traps.
        /// </summary>
        private CTrap Process64657tTraps(SnmpPDU pdu)
        {
            if (pdu.VariableBindings.Count < 3)
            {
                return new CTrap(false);
            }
            if (pdu.VariableBindings.Count != 4)
            {
                return new CTrap(false);
            }
            string message = "HFC设备参数告警，";
            SnmpVar phyAddr = pdu.GetVariable(0);
            message +=
                "物理地址：" +
                DProcess.GetPhyAddressString(AdventNetUtil.ToByteArray(phyAddr.ToBytes()));
            message +=
                " 逻辑ID：" +
                pdu.GetVariable(1).ToString();
            byte[] alarmvalue = AdventNetUtil.ToByteArray(pdu.GetVariable(2).ToBytes());
            if (alarmvalue.Length < 6)
            {
                return new CTrap(false);
            }
            message +=
                " 告警类型：" +
                DProcess.GetAlarmEnumString(alarmvalue[4]);

            string miblabel2 = (pdu.GetVariableBinding(3).Variable).ToString();
            message += " 详情：" + miblabel2;
            return new CTrap(NlogType.GetTrapLogType(alarmvalue[4]),
                          pdu.Address.ToString(), message, DateTime.Now);
        }

        /// <summary>
        /// Requires exactly five bindings. Binding 0 holds an OID as text, binding 1 the INTEGER
        /// value, binding 2 the alarm status and binding 4 a detail string.
        /// </summary>
        private CTrap ProcessWos4000Traps(SnmpPDU pdu)
        {
            if (pdu.VariableBindings.Count != 5)
            {
                return new CTrap(false);
            }
            string message = "wos4000光平台参数告警";
            SnmpOID oid = new SnmpOID(pdu.GetVariableBinding(0).Variable.ToString());
            string target = MibProcess.getLabel(oid);
            // A label missing from trapData.paramNamesHash gives a null row, and the dereference
            // below throws; the handler reports that as an unparsed trap.
            CDataBasePropery.nojuParmsTableRow info = (CDataBasePropery.nojuParmsTableRow)trapData.paramNamesHash[target];
            message += "; 参数名称：" + info.ParamMibLabel;
            if (info.IsFormatEnable)
            {
                // An INTEGER is required before the value is cast to int; otherwise the trap is
                // dropped.
                if ((pdu.GetVariableBinding(1).Variable).GetType() != SnmpVar.INTEGER)
                {
                    return new CTrap(false);
                }
                int value = (int)(pdu.GetVariableBinding(1).Variable.ToValue());
                string stringvalue = (info.FormatCoff * value).ToString(info.FormatText) + info.FormatUnit;
                message += "; 参数值：" + stringvalue;
                int alarmStatus = (int)pdu.GetVariable(2).ToValue();
                // The status goes through its decimal text to byte.Parse, so values outside 0–255
                // throw and the trap is reported as unparsed.
                message += "; 告警类型：" + DProcess.GetAlarmEnumString(byte.Parse(alarmStatus.ToString()));
                message += "; 详情：" + (pdu.GetVariableBinding(4).Variable).ToString();
                return new CTrap(NlogType.GetTrapLogType(byte.Parse(alarmStatus.ToString())),
                pdu.Address.ToString(), message, DateTime.Now);
            }
            else
            {
                return new CTrap(false);
            }
        }

        /// <summary>
        /// Maps WOS sub-device type codes to display names. Codes 3 and 65 share one name and so do
        /// 5 and 63; any unlisted code gets the generic unknown name.
        /// </summary>
        private static string GetWosSubDevName(int typenum)
        {
            switch (typenum)
            {
                case 2:
                    return "电源";
                case 3:
                    return "光发射机";
                case 4:
                    return "光接收机";
                case 5:
                    return "反向光接收机";
                case 6:
                    return "光切换开关";
                case 7:
                    return "射频切换开关";
                case 9:
                    return "EDFA";
                case 10:
                    return "双备份光接收机";
                case 12:
                    return "前置放大器";
                case 13:
                    return "插播光发机";
                case 61:
                    return "正向光接收机";
                case 63:
                    return "反向光接收机";
                case 65:
                    return "光发射机";
                default:
                    return "未知子设备类型";
            }
        }
        #region 参数库更新
        /// <summary>
        /// 添加参数信息
        /// </summary>
        public void AddParamInfo(CDataBasePropery.nojuParmsTableRow param)
        {
            // Locks the table, which is the same object GetParamInfo locks, so adding and reading
            // do not overlap. The first row stored for a label wins, and later rows with the same
            // ParamMibLabel are ignored.
            lock (ParamsHash)
            {
                if (!ParamsHash.Contains(param.ParamMibLabel))
                {
                    ParamsHash.Add(param.ParamMibLabel, param);
                }
            }
        }

        /// <summary>
        /// The Hashtable indexer returns null for an absent key, so callers get null for an unknown
        /// label.
        /// </summary>
        public CDataBasePropery.nojuParmsTableRow GetParamInfo(string miblabel)
        {
            CDataBasePropery.nojuParmsTableRow param;
            lock (ParamsHash)
            {
                param =
                    (CDataBasePropery.nojuParmsTableRow)ParamsHash[miblabel];
            }
            return param;
        }

        /// <summary>
        /// Enterprise OIDs that ProcessTrapRequestPduHandler compares against pdu.Enterprise with
        /// Equals; a trap whose enterprise matches none of them is rejected.
        /// </summary>
        public static class SupportedTrapEnterprises
        {
            public static SnmpOID wos2kIdent = new SnmpOID(".1.3.6.1.4.1.17409.8888.1");
            public static SnmpOID nscrtvHFCemsTree = new SnmpOID(".1.3.6.1.4.1.17409.1");
            public static SnmpOID wos3kIdent = new SnmpOID(".1.3.6.1.4.1.2000.1.3000");
            public static SnmpOID es10Ident = new SnmpOID(".1.3.6.1.4.1.5591.1");
            public static SnmpOID wos4000Ident = new SnmpOID(".1.3.6.1.4.1.5591.1.0");
        }
        #endregion
    }
}
