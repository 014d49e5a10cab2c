/*
 * Declares contracts for writing operation logs, sending SNMP PDUs and reading MIB tables, and
 * taking trap log rows, plus a logger that discards every entry.
 */
using System;
using quarania.hfc.common;

namespace pduItfc
{
    public interface LogSevr
    {
        void insertLog(quarania.hfc.BaseLog.OperLogTypes type, String content);
    }

    public interface PduSevr
    {
        adventnet.snmp.snmp2.SnmpPDU SyncSendSnmpPdu(adventnet.snmp.snmp2.SnmpPDU pdu);
        Boolean AyncSendSnmpPdu(adventnet.snmp.snmp2.SnmpPDU pdu);
        SnmpTableInfo GetMibTableVariables(adventnet.snmp.snmp2.SnmpPDU outpdu);

    }

    public interface trapAppender
    {
        void appenderTrap(quarania.hfc.BaseLog.NlogType.nojuTrapLogTableRow row);
        void positionTrap(quarania.hfc.BaseLog.NlogType.nojuTrapLogTableRow row);

    }

    public class VtrLogSvr : LogSevr
    {
        /// <summary>
        /// The empty body makes every call do nothing and raise no error.
        /// </summary>
        public void insertLog(quarania.hfc.BaseLog.OperLogTypes type, String content)
        {
        }
    }
}
