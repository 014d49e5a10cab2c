/*
 * Maps an HFC network device to an HFCTypes value, and maps that value to a display label.
 * GetHFCTypeByOid works through identifiers read from a device in a fixed order. It tests oid
 * against two values first, then lid against a set of values, and falls back to further oid tests
 * only when lid matches none of them. Inside some lid branches, devicetype or deviceid picks a
 * subtype. The two string methods then turn the chosen HFCTypes into a Chinese or English label,
 * and each ends in an unknown-type default. Nothing is stored between calls.
 */
using System;

namespace quarania.hfc.common
{
    public class OidToHFCType
    {
        /// <summary>
        /// Every member is static and the instance holds no state, so callers can use the class
        /// name directly without constructing one.
        /// </summary>
        public OidToHFCType()
        {
        }

        /// <summary>
        /// Returns the Chinese label through a single switch. Several types share one label, so a
        /// label cannot be mapped back to a unique HFCTypes value.
        /// </summary>
        public static string GetHFCTypeString(HFCTypes type)
        {
            switch (type)
            {
                case HFCTypes.Wos2k8s:
                    return "星河8槽WOS2000";
                case HFCTypes.HfcEdfa:
                    return "掺铒光纤放大器";
                case HFCTypes.Trans1310:
                    return "光发射机";
                case HFCTypes.HfcOSW:
                    return "星河增强光开关";
                // HfcOptrv, HfcOptrvFofChongqin, HfcOpticalReceiver, HfcMinWorkstation and
                // HfcMinWorkstationJKQ1G1 all return this same receiver label.
                case HFCTypes.HfcOptrv:
                    return "光接收机";
                case HFCTypes.HfcOptrvFofChongqin:
                    return "光接收机";
                case HFCTypes.HfcOpticalReceiver:
                    return "光接收机";
                case HFCTypes.HfcWorkstation:
                    return "光工作站";
                case HFCTypes.Wos3k10s:
                    return "光平台";
                case HFCTypes.Hfc1550Trans:
                    return "1550光发射机";
                case HFCTypes.HfcPrevail1550Trans:
                    return "1550光发射机";
                case HFCTypes.HfcMinWorkstation:
                    return "光接收机";
                case HFCTypes.HfcEnhanceMinWorkStation:
                    return "带切换开关光接收机";
                case HFCTypes.HfcPR0WorkStation:
                    return "光工作站";
                case HFCTypes.HfcWorkStationWR8604HJ:
                    return "光AGC工作站";
                case HFCTypes.wa8200rp:
                    return "室内型前置放大器";
                case HFCTypes.HfcRFswitch:
                    return "射频切换开关";
                case HFCTypes.HfcFlyEdfa:
                    return "可调式EDFA";
                case HFCTypes.SignalGenarator:		//信号源
                    return "信号源";
                // This case and the few after it return model-code strings instead of a Chinese
                // description.
                case HFCTypes.RTL1550Transmitter:
                    return "RTL1550Transmitter";
                case HFCTypes.HfcWR1001JS:
                    return "带切换开关光接收机";
                case HFCTypes.HfcWR1004SJL:
                    return "带切换开关光工作站";
                case HFCTypes.HfcWR1004SJLofHJS1G2:
                    return "带切换开关光工作站";
                case HFCTypes.HfcWR1004SJLMLD1G4GD:
                    return "带切换开关光工作站";
                case HFCTypes.HfcRtnOpticalreceiver:
                    return "反向光接收机";
                case HFCTypes.HfcMinWorkstationJKQ1G1:
                    return "光接收机";
                case HFCTypes.ES26:
                    return "BKTEL-ES10";
                case HFCTypes.CiscoEDFA:
                    return "CISCO-64667C";
                case HFCTypes.Cisco_64657T:
                    return "Cisco_64657T";
                case HFCTypes.ZBLEDFA:
                    return "光纤放大器";
                case HFCTypes.wos4000:
                    return "Wos4000光平台";
                case HFCTypes.WR1082_ONU:
                    return "光机ONU一体机";
                case HFCTypes.HfcEdfaWE_HD_SWITCH:
                    return "带光开关光放大器";
                // Reached for Unknown and for any enum value that has no case above, so callers
                // always get a placeholder string instead of an exception.
                default:
                    return "未知设备类型";
            }
        }

        /// <summary>
        /// Built the same way as GetHFCTypeString, but with its own case list. When adding an
        /// HFCTypes value, check both switches, or one method may return its default for it.
        /// </summary>
        public static string GetHFCTypeStringEnglish(HFCTypes type)
        {
            switch (type)
            {
                case HFCTypes.Wos2k8s:
                    return "8 slot WOS2000";
                case HFCTypes.HfcEdfa:
                    return "EDFA";
                case HFCTypes.Trans1310:
                    return "1310nm Optical Transmitters";
                case HFCTypes.HfcOSW:
                    return "Enhanced optical switch";
                case HFCTypes.HfcOptrv:
                    return "Optical Receiver";
                case HFCTypes.HfcOpticalReceiver:
                    return "Optical Receiver";
                case HFCTypes.HfcWorkstation:
                    return "Optical Workstation";
                case HFCTypes.Wos3k10s:
                    return "Optical Platform";
                case HFCTypes.Hfc1550Trans:
                    return "1550 Optical Transmitters";
                case HFCTypes.HfcMinWorkstation:
                    return "Optical Receiver";
                case HFCTypes.HfcEnhanceMinWorkStation:
                    return "Optical Receiver with Switch";
                case HFCTypes.wa8200rp:
                    return "Indoor-type Preamplifier";
                case HFCTypes.HfcWorkStationWR8604HJ:
                    return "WorkStaton With Switch";
                case HFCTypes.HfcSTDWorkStation:
                    return "Optical WorkStation";
                case HFCTypes.HfcPR0WorkStation:
                    return "Optical WorkStation";
                case HFCTypes.HfcRFswitch:
                    return "RF-SWITCH";
                case HFCTypes.HfcWR1001JS:
                    return "Optical Reveiver with A/B Switch";
                case HFCTypes.HfcWR1004SJL:
                    return "Outdoor Optical Workstation";
                case HFCTypes.HfcWR1004SJLofHJS1G2:
                    return "Outdoor Optical Workstation";
                case HFCTypes.HfcEdfaWE_HD_SWITCH:
                    return "EDFA with Switch";
                case HFCTypes.HfcRtnOpticalreceiver:
                    return "Return Optical Receiver ";
                // Any value without a case here, including Unknown, returns this fixed English
                // placeholder.
                default:
                    return "Unknown device type";
            }
        }

        /// <summary>
        /// The first match wins, so a device whose lid matches is classified by lid even if its oid
        /// would match a later test. devicetype and deviceid are compared by exact, case-sensitive
        /// equality, so a stray space or a change of case sends a value down a different branch.
        /// When nothing matches, the method returns Unknown rather than throwing.
        /// </summary>
        public static HFCTypes GetHFCTypeByOid(string oid, string lid, string devicetype, string sysname, string deviceid)
        {
            // These two oid values are tested before lid is looked at, so they return wos4000
            // whatever lid holds.
            if (oid == ".1.3.6.1.4.1.5591.1")
            {	//wos4000设备
                return HFCTypes.wos4000;
            }
            if (oid == ".1.3.6.1.4.1.5591.1.11") {//wos4000设备
                return HFCTypes.wos4000;
            }
            if (lid == ".1.3.6.1.4.1.17409.1.11")
            { //固定方式工作站 EDFA
                // On this path devicetype must not be null, because calling Contains on null
                // throws NullReferenceException. The == comparisons elsewhere accept null. Any
                // devicetype holding "ZBL" anywhere, for example "AB-ZBL-2", takes priority over
                // the deviceid test.
                if (devicetype.Contains("ZBL"))
                {
                    return HFCTypes.ZBLEDFA;
                }
                else if (deviceid == "WE-HD-SWITCH") {
                    return HFCTypes.HfcEdfaWE_HD_SWITCH;
                }
                else
                {
                    return HFCTypes.HfcEdfa;
                }
            }
            else if (lid == ".1.3.6.1.4.1.17409.1.6")
            { //固定方式1310 transmitter
                return HFCTypes.Trans1310;
            }
            else if (lid == ".1.3.6.1.4.1.17409.1.12")
            { //433 wa8200rp
                return HFCTypes.wa8200rp;
            }
            else if (lid == ".1.3.6.1.4.1.17409.1.8")
            {
                return HFCTypes.HfcRtnOpticalreceiver;
            }
            else if (lid == ".1.3.6.1.4.1.17409.1.10")
            { //固定方式工作站 ligthnode power workstation
                // The first deviceid value carries trailing spaces that must match character for
                // character. For these two deviceid values, the choice is handed to devicetype.
                // Example: deviceid "WL00OR220000" with devicetype "WR8602JDS" returns
                // HfcEnhanceMinWorkStation.
                if (deviceid == "ScanID                         " || deviceid == "WL00OR220000")
                {
                    if (devicetype == "WR8602JL" || devicetype == "WR8604JL" || devicetype == "WR8602RJ" || devicetype == "WR8602RJL" || devicetype == "WR8604RJL" || devicetype == "WR8604DJ" || devicetype == "WR8602JL-CM" || devicetype == "WR8600" || devicetype == "WR1004DJ" || devicetype == "WR1002RJ" || devicetype == "SCN-1000-2" || devicetype == "SCN-870-2" || devicetype == "WR8602ML" || devicetype == "WR8602JLE" || devicetype == "WR8602ME" || devicetype == "FMAU1121" || devicetype == "WR8602MF-B" || devicetype == "WR8602M-B"|| devicetype == "WR8604DJ-1G" || devicetype == "OPS2600" || devicetype == "WR8602MFH-B")
                    {
                        return HFCTypes.HfcMinWorkstation;
                    }
                    else if (devicetype == "WR8602JDS")
                    {
                        return HFCTypes.HfcEnhanceMinWorkStation;
                    }
                    else if (devicetype == "WR8604HA" || devicetype == "WR8604G-S" || devicetype == "WR8602G-S" || devicetype == "WR8604HC" || devicetype == "HC-860")
                    {
                        return HFCTypes.HfcPR0WorkStation;
                    }
                    else if (devicetype == "WR8604HJ" || devicetype == "SCN-1000-4" || devicetype == "SCN-870-4" || devicetype == "WR8604HJ-1G" || devicetype == "OPS2500" || devicetype == "WR8604HJ-1G-2P" || devicetype == "OPS2500-D2R" || devicetype == "WR8604")
                    {
                        return HFCTypes.HfcWorkStationWR8604HJ;
                    }
                    else
                    {
                        // A devicetype outside all four lists still gives HfcMinWorkstation, the
                        // same result as the first list.
                        return HFCTypes.HfcMinWorkstation;
                    }
                }
                else if (deviceid == "JLE-86-2" || deviceid == "CEAM-1G-2" || deviceid == "JL-86-2" || deviceid == "DJ-1G-4" || deviceid == "DJ-1G-4-R" || deviceid == "DJ-86-4" || deviceid == "JL-86-4" || deviceid == "RJL-86-4" || deviceid == "RJL-86-2" || deviceid == "RJ-86-2"  || deviceid == "RJ-1G-2" || deviceid == "J-1G-2S" || deviceid == "ML-86-2" || deviceid == "JE-1G-2" || deviceid == "JLE-1G-2" || deviceid == "DM-86-2" || deviceid == "ME-86-2" || deviceid == "JL-CM-2" || deviceid == "J-1G-2" || deviceid == "JL-1G-2S" || deviceid == "JL-1G-2" || deviceid == "JL-1G-4" || deviceid == "J-B-1G-2" || deviceid == "M-B-86-2" || deviceid == "CEAM-1G-2" || deviceid == "RJ-1G-2-II" || deviceid == "RJ-1G-2-III" || deviceid == "ID-FMAU" || deviceid == "ID-FMAU-2")
                {
                    // Reached when deviceid is one of the listed codes. On this path and the
                    // deviceid tests below it, devicetype is not read.
                    return HFCTypes.HfcMinWorkstation;
                }
                else if (deviceid == "JDS-86-2")
                {
                    return HFCTypes.HfcEnhanceMinWorkStation;
                }
                else if (deviceid == "HJ-1G" || deviceid == "HJ-860")
                {
                    return HFCTypes.HfcWorkStationWR8604HJ;
                }
                else if (deviceid == "JS-1G-2" || deviceid == "JS-1G-2S" || deviceid == "JSE-1G-2")
                {
                    return HFCTypes.HfcWR1001JS;// WR1001JS\WR1002JS
                }
                else if (deviceid == "SJL-1G-4")
                {
                    return HFCTypes.HfcWR1004SJL;//WR1004SJL 切换开关光工作站
                }
                else if (deviceid == "HJS-1G-4")
                {
                    return HFCTypes.HfcWR1004SJLofHJS1G2;//WR1004SJL 切换开关光工作站
                }
                else if (deviceid == "JK-1G-1")
                {
                    return HFCTypes.HfcMinWorkstationJKQ1G1;
                }
                else if (deviceid == "MLD-1G-4-GD")
                {
                    return HFCTypes.HfcWR1004SJLMLD1G4GD;
                }
                else if (deviceid == "ID-1082M-ONU")
                {
                    return HFCTypes.WR1082_ONU;
                }
                else
                {
                    // Any other deviceid under this lid, null included, falls back to
                    // HfcWorkstation. Because matching is exact, "HJ-1G " with a trailing space
                    // lands here rather than on HfcWorkStationWR8604HJ.
                    return HFCTypes.HfcWorkstation;
                }
            }
            else if (lid == ".1.3.6.1.4.1.17409.1.9")
            { //固定方式光接收机
                // devicetype is tested before deviceid, so devicetype "SXGDS8602J" returns
                // HfcOpticalReceiver even when deviceid is "WR2G600R".
                if (devicetype == "SXGDS8602J")
                {
                    return HFCTypes.HfcOpticalReceiver;
                }
                else if (deviceid == "WR2G600R")
                {
                    return HFCTypes.WR2G600R;
                }
                else if (deviceid == "RJ-1G-2-III-CQ")
                {
                    return HFCTypes.HfcOptrvFofChongqin;
                }
                else
                {
                    return HFCTypes.HfcOptrv;
                }
            }
            else if (lid == ".1.3.6.1.4.1.17409.1.7")
            { //固定方式1550传输机
                if (deviceid == "TRANS-1550")
                {
                    // Only the exact deviceid "TRANS-1550" gives HfcPrevail1550Trans. The oid
                    // fallback below repeats the same split for the same value.
                    return HFCTypes.HfcPrevail1550Trans;
                }
                else
                {
                    return HFCTypes.Hfc1550Trans;
                }
            }
            else if (oid == ".1.3.6.1.4.1.2000.1.3000")
            { //wis2k平台
                // From this branch on, oid is tested only because lid matched none of the values
                // above.
                return HFCTypes.Wos3k10s;
            }
            else if (oid == ".1.3.6.1.4.1.17409.8888.1")
            { //随身舱控板
                return HFCTypes.Wos2k8s;
            }
            else if (oid == ".1.3.6.1.4.1.17409.1.8686")
            {
                return HFCTypes.HfcOSW;
            }
            else if (oid == ".1.3.6.1.4.1.17409.1.11")
            {//固定方式工作站 EDFA
                // Unlike the lid branch with the same value, this path returns HfcEdfa without the
                // ZBL or WE-HD-SWITCH subtype checks.
                return HFCTypes.HfcEdfa;
            }
            else if (oid == ".1.3.6.1.4.1.17409.1.6")
            {//固定方式1310 transmitter
                return HFCTypes.Trans1310;
            }
            else if (oid == ".1.3.6.1.4.1.17409.1.9")
            {//固定方式光接收机
                return HFCTypes.HfcOptrv;
            }
            else if (oid == ".1.3.6.1.4.1.17409.1.10")
            {//固定方式工作站 ligthnode power workstation
                // No subtype is chosen here. Example: an empty lid with this oid and deviceid
                // "HJ-1G" returns HfcWorkstation, whereas the same deviceid under the matching lid
                // returns HfcWorkStationWR8604HJ.
                return HFCTypes.HfcWorkstation;
            }
            else if (oid == ".1.3.6.1.4.1.17409.1.7")
            {//固定方式1550传输机
                if (deviceid == "TRANS-1550")
                {
                    return HFCTypes.HfcPrevail1550Trans;
                }
                else
                {
                    return HFCTypes.Hfc1550Trans;
                }
            }
            else if (oid == ".1.3.6.1.4.1.17409.1.66")
            {
                return HFCTypes.HfcRFswitch;
            }
            else if (oid == ".1.3.6.1.4.1.17409.1.67")
            {
                return HFCTypes.SignalGenarator;
            }
            // Reached when neither oid nor lid matched. Both label methods map Unknown to their
            // default strings.
            return HFCTypes.Unknown;
        }
    }
}
