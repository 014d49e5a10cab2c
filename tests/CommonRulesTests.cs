/*
 * Pins down the rules of the quarania.hfc.BaseLog and quarania.hfc.common classes with xUnit,
 * calling their static helpers and a few constructors directly and asserting exact return values.
 * The areas covered are device-type selection from OID, lid, model and device-id strings;
 * parameter holders; type names; IPv4 arithmetic in NetDataProcess and DProcess; search-range
 * ordering; display helpers; alarm-code mapping; and the display modes of VariableSnmpVar. All
 * tests except the last build fresh inputs and share no state. The last test changes one
 * VariableSnmpVar's mode step by step, so its assertions hold only in the order written.
 */
using System;
using System.Net;
using adventnet.snmp.snmp2;
using quarania.hfc.BaseLog;
using quarania.hfc.common;
using Xunit;

namespace HfcSuite.Tests
{
    /// <summary>The rules of quarania.hfc.BaseLog and quarania.hfc.common that the search, the IP set and the trap jobs rest on.</summary>
    public class CommonRulesTests
    {
        /// <summary>
        /// In these rows the same .1.3.6.1.4.1.17409.1.11 OID gives HfcEdfa when lid, model and id
        /// are null. With the matching lid and model "WE1550", the id decides: "WE-HD-SWITCH" gives
        /// HfcEdfaWE_HD_SWITCH and "EDFA-22" gives HfcEdfa. Model "ZBL-EDFA" gives ZBLEDFA even
        /// with that same id. An empty OID defers to lid, then model, then id, and an OID under no
        /// listed prefix gives Unknown.
        /// </summary>
        [Theory]
        [InlineData(".1.3.6.1.4.1.5591.1.11", null, null, null, HFCTypes.wos4000)]
        [InlineData(".1.3.6.1.4.1.17409.1.11", ".1.3.6.1.4.1.17409.1.11", "ZBL-EDFA", "WE-HD-SWITCH", HFCTypes.ZBLEDFA)]
        [InlineData(".1.3.6.1.4.1.17409.1.11", ".1.3.6.1.4.1.17409.1.11", "WE1550", "WE-HD-SWITCH", HFCTypes.HfcEdfaWE_HD_SWITCH)]
        [InlineData(".1.3.6.1.4.1.17409.1.11", ".1.3.6.1.4.1.17409.1.11", "WE1550", "EDFA-22", HFCTypes.HfcEdfa)]
        [InlineData("", ".1.3.6.1.4.1.17409.1.10", "WR8602JDS", "WL00OR220000", HFCTypes.HfcEnhanceMinWorkStation)]
        [InlineData("", ".1.3.6.1.4.1.17409.1.10", "unknown", "ScanID                         ", HFCTypes.HfcMinWorkstation)]
        [InlineData("", ".1.3.6.1.4.1.17409.1.10", "HC-860", "ScanID                         ", HFCTypes.HfcPR0WorkStation)]
        [InlineData("", ".1.3.6.1.4.1.17409.1.10", "WR8602JL", "JL-86-2", HFCTypes.HfcMinWorkstation)]
        [InlineData("", ".1.3.6.1.4.1.17409.1.10", "x", "SJL-1G-4", HFCTypes.HfcWR1004SJL)]
        [InlineData("", ".1.3.6.1.4.1.17409.1.10", "x", "other", HFCTypes.HfcWorkstation)]
        [InlineData("", ".1.3.6.1.4.1.17409.1.9", "SXGDS8602J", "", HFCTypes.HfcOpticalReceiver)]
        [InlineData("", ".1.3.6.1.4.1.17409.1.9", "x", "RJ-1G-2-III-CQ", HFCTypes.HfcOptrvFofChongqin)]
        [InlineData("", ".1.3.6.1.4.1.17409.1.7", "x", "TRANS-1550", HFCTypes.HfcPrevail1550Trans)]
        [InlineData(".1.3.6.1.4.1.17409.1.8686", null, null, null, HFCTypes.HfcOSW)]
        [InlineData(".1.3.6.1.4.1.17409.1.11", null, null, null, HFCTypes.HfcEdfa)]
        [InlineData(".1.3.6.1.4.1.9999", null, null, null, HFCTypes.Unknown)]
        public void DeviceTypeFollowsOidLidModelAndId(string oid, string lid, string model, string deviceid, HFCTypes expected)
        {
            // The name argument is the same in every row, so these rows say nothing about how it
            // affects the result.
            Assert.Equal(expected, OidToHFCType.GetHFCTypeByOid(oid, lid, model, "name", deviceid));
        }

        [Fact]
        public void DeviceParamsKeepEachTableAndValue()
        {
            SnmpTableInfo dcPower = new SnmpTableInfo(), ports = new SnmpTableInfo();
            miniStationParam station = new miniStationParam(null, dcPower, ports, null);
            // Assert.Same requires the constructor to keep the very table instances it was given.
            Assert.Same(dcPower, station.TableViewDCPowerPDUTable1);
            Assert.Same(ports, station.TableViewPortTable1);

            // The first argument is null here, yet Type must still come out as SignalGenarator.
            SignalGParam generator = new SignalGParam(null, "10", "1");
            Assert.Equal("10", generator.DecreaseValue);
            Assert.Equal("1", generator.Modulator);
            Assert.Equal(HFCTypes.SignalGenarator, generator.Type);
        }

        [Fact]
        public void TypeNamesFallBackToUnknown()
        {
            // WR2G600R has no Chinese name and falls back to the unknown text, and wos4000 falls
            // back in the English table.
            Assert.Equal("光接收机", OidToHFCType.GetHFCTypeString(HFCTypes.HfcMinWorkstation));
            Assert.Equal("未知设备类型", OidToHFCType.GetHFCTypeString(HFCTypes.WR2G600R));
            Assert.Equal("Unknown device type", OidToHFCType.GetHFCTypeStringEnglish(HFCTypes.wos4000));
        }

        [Fact]
        public void AddressArithmeticCarriesAndBorrowsAcrossBytes()
        {
            IPAddress a = IPAddress.Parse("10.0.255.255");
            Assert.Equal(IPAddress.Parse("10.1.0.0"), NetDataProcess.IncIpAddress(a));
            Assert.Equal(IPAddress.Parse("10.0.255.255"), NetDataProcess.DecIpAddress(IPAddress.Parse("10.1.0.0")));
            Assert.Equal(-1, NetDataProcess.CompareIpAddress(IPAddress.Parse("10.0.0.9"), IPAddress.Parse("10.0.1.0")));
            Assert.Equal(1, NetDataProcess.CompareIpAddress(IPAddress.Parse("10.0.1.0"), IPAddress.Parse("10.0.0.9")));
            Assert.Equal(257L, NetDataProcess.IpAddressDispersion(IPAddress.Parse("192.168.0.255"), IPAddress.Parse("192.168.2.0")));
            Assert.Equal(11L, NetDataProcess.IpAddressDispersion(IPAddress.Parse("127.255.255.250"), IPAddress.Parse("128.0.0.5")));
            // Parsed bytes come back signed: 192 becomes -64 and 168 becomes -88.
            Assert.Equal(new sbyte[] { -64, -88, 1, 100 }, NetDataProcess.ParseIPAddress("192.168.1.100"));

            Assert.Equal(IPAddress.Parse("11.0.0.0"), DProcess.IncIpAddress(IPAddress.Parse("10.255.255.255")));
            Assert.Equal(IPAddress.Parse("9.255.255.255"), DProcess.DecIpAddress(IPAddress.Parse("10.0.0.0")));
            Assert.Equal(4294967295L, DProcess.IpAddressDispersion(IPAddress.Parse("0.0.0.0"), IPAddress.Parse("255.255.255.255")));
            Assert.Equal(0, DProcess.CompareIpAddress(IPAddress.Parse("1.2.3.4"), IPAddress.Parse("1.2.3.4")));
        }

        [Fact]
        public void SearchRangeIsOrderedAndCountedUpTo65536()
        {
            // The ends are given in reverse and come back swapped, and the count includes both
            // ends: 2 through 9 is 8.
            SearchIpInfo si = new SearchIpInfo(IPAddress.Parse("127.0.0.9"), IPAddress.Parse("127.0.0.2"), false, 1);
            Assert.Equal(IPAddress.Parse("127.0.0.2"), si.ipbegin);
            Assert.Equal(IPAddress.Parse("127.0.0.9"), si.ipend);
            Assert.Equal(8, si.searchnumbers);
            Assert.Equal(-1, new SearchIpInfo(IPAddress.Parse("10.0.0.0"), IPAddress.Parse("10.1.0.0"), false, 0).searchnumbers);
        }

        [Fact]
        public void DisplayHelpersOfDProcess()
        {
            Assert.Null(DProcess.MatchFormatIP("300.1.1"));
            // 9000000 hundredths of a second is 90000 seconds, which is exactly one day and one
            // hour.
            Assert.Equal("1天1小时0分0秒", DProcess.GetUptimeString(9000000));
            // Fewer than six bytes give twelve zeros; six bytes give two uppercase hex digits
            // each.
            Assert.Equal("000000000000", DProcess.GetPhyAddressString(new byte[] { 1, 2 }));
            Assert.Equal("00112233AABB", DProcess.GetPhyAddressString(new byte[] { 0, 0x11, 0x22, 0x33, 0xAA, 0xBB }));
            Assert.Equal("LOLO", DProcess.GetAlarmEnumString(5));
            // The fallback text is asserted with its spelling exactly as returned.
            Assert.Equal("Unkown Alarm", DProcess.GetAlarmEnumString(0));
        }

        [Fact]
        public void AlarmCodesMapToTypesAndLevels()
        {
            Assert.Equal(TrapLogTypes.HfcAlarmEventHiHi, NlogType.GetTrapLogType(2));
            Assert.Equal(TrapLogTypes.HfcAlarmEventMajor, NlogType.GetTrapLogType(6));
            Assert.Equal(TrapLogTypes.GenericInfor, NlogType.GetTrapLogType(0));
            Assert.Equal(0, NlogType.getAlarmLevel(TrapLogTypes.HfcAlarmEventNormal));
            Assert.Equal(1, NlogType.getAlarmLevel(TrapLogTypes.HfcAlarmEventLo));
            Assert.Equal(2, NlogType.getAlarmLevel(TrapLogTypes.TestOffline));
            // Minor maps to 99 rather than to a level next to its neighbours.
            Assert.Equal(99, NlogType.getAlarmLevel(TrapLogTypes.HfcAlarmEventMinor));
        }

        [Fact]
        public void VariableDisplayModesScaleAndOffset()
        {
            // The row's 0.1 scale, F1 format and dBm unit drive every mode below.
            VariableSnmpVar v = new VariableSnmpVar(new CDataBasePropery.nojuParmsTableRow("oaInputOpticalPower", ".1.3.6.1.4.1.17409.1.11.3", "输入光功率", true, 0.1f, "F1", "dBm"));
            SnmpVarBind raw = new SnmpVarBind(v.FullSnmpOid, new SnmpInt(-87));
            v.ToValueMode = VariableSnmpVar.ToValueModes.FmtInteger;
            // FmtInteger scales -87 by 0.1 to -8.7 and appends the unit, while
            // ToFmtdIntWithoutUnit omits it.
            Assert.Equal("-8.7dBm", v.ToDispString(raw));
            Assert.Equal("-8.7", v.ToFmtdIntWithoutUnit(raw));
            v.ToValueMode = VariableSnmpVar.ToValueModes.dbTodbuv;
            Assert.Equal("100.0dBm", v.ToDispString(raw));
            v.ToValueMode = VariableSnmpVar.ToValueModes.dbmvTodbuv;
            // dbmvTodbuv adds 60 to -8.7, giving 51.3. A string value gives an empty result
            // instead of a number.
            Assert.Equal("51.3dBm", v.ToDispString(raw));
            Assert.Equal(string.Empty, v.ToDispString(new SnmpVarBind(v.FullSnmpOid, new SnmpString("x"))));
            v.ToValueMode = VariableSnmpVar.ToValueModes.opsitATT;
            Assert.Equal("-6dB", v.ToDispString(new SnmpVarBind(v.FullSnmpOid, new SnmpInt(2))));
            v.ToValueMode = VariableSnmpVar.ToValueModes.Gugue;
            // Gugue shows the raw integer with the unit but without the 0.1 scale.
            Assert.Equal("-87dBm", v.ToDispString(raw));
            v.ToValueMode = VariableSnmpVar.ToValueModes.FmtString;
            v.StringFormatter = SignalGParam.ModuType;
            // FmtString looks the raw 1 up in the assigned StringFormatter.
            Assert.Equal("内调制", v.ToDispString(new SnmpVarBind(v.FullSnmpOid, new SnmpInt(1))));
            v.ToValueMode = VariableSnmpVar.ToValueModes.PhyAddr;
            Assert.Equal("0A0B0C0D0E0F", v.ToDispString(new SnmpVarBind(v.FullSnmpOid, new SnmpString(new sbyte[] { 10, 11, 12, 13, 14, 15 }))));
            v.ToValueMode = VariableSnmpVar.ToValueModes.Default;
            // Default gives the raw text with neither scale nor unit.
            Assert.Equal("-87", v.ToDispString(raw));
            // FullSnmpOid is the row's OID with a trailing .0.
            Assert.Equal(".1.3.6.1.4.1.17409.1.11.3.0", v.FullSnmpOid.ToString());
            // AlarmSatOid is a fixed prefix, then the arc count of the full OID (11), then those
            // 11 arcs.
            Assert.Equal(".1.3.6.1.4.1.17409.1.1.1.1.3.11.1.3.6.1.4.1.17409.1.11.3.0", v.AlarmSatOid.ToString());
        }
    }
}
