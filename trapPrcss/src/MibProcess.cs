/*
 * Loads a fixed set of MIB module files into one static MibOperations object and answers OID
 * lookups against it. Construction, or a direct call to initMibOperObj, must come before any
 * lookup, because getLabel, isNodeExist and getOID all dereference the shared static field, which
 * is null until then. Every lookup goes through getNearestNode. getLabel and isNodeExist turn a
 * missing node into an empty string or false, while getOID does not guard against it.
 */
using adventnet.snmp.mibs;
using adventnet.snmp.snmp2;

namespace trapPrcss
{
    public class MibProcess
    {
        /// <summary>
        /// Shared by every instance and by the static methods; each call to initMibOperObj replaces
        /// it with a freshly loaded object.
        /// </summary>
        private static MibOperations _MibOperObj;

        public static MibOperations MibOperObj
        {
            get { return _MibOperObj; }
        }

        /// <summary>
        /// Only forwards to initMibOperObj, so constructing a second MibProcess reloads every
        /// module and swaps the shared object for all callers.
        /// </summary>
        public MibProcess( string path )
        {
            initMibOperObj( path );
        }   // MibProcess

        /// <summary>
        /// Each file name is appended to StartupPath after a backslash, so "C:\app" gives
        /// "C:\app\mibs\NSCRTV-HFCEMS-ALARMS-MIB". Modules load in the order written, with the mibs
        /// folder first and then the wos4000 folder.
        /// </summary>
        public static void initMibOperObj( string StartupPath )
        {
            _MibOperObj = new adventnet.snmp.mibs.MibOperations();
            MibOperObj.loadMibModule( StartupPath + @"\mibs\NSCRTV-FOBETMOC-WOS2000-MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\mibs\NSCRTV-HFCEMS-ALARMS-MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\mibs\NSCRTV-HFCEMS-COMMON-MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\mibs\NSCRTV-HFCEMS-PROPERTY-MIB" );

            MibOperObj.loadMibModule( StartupPath + @"\mibs\NSCRTV-HFCEMS-OPTICALSWITCH-MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\mibs\NSCRTV-HFCEMS-OPTICALAMPLIFIER-MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\mibs\NSCRTV-HFCEMS-OPTICALTRANSMITTERDIRECTLY-MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\mibs\NSCRTV-HFCEMS-DOWNSTREAMOPTICALRECEIVER-MIB" );

            MibOperObj.loadMibModule( StartupPath + @"\mibs\NSCRTV-HFCEMS-DOWNSTREAMOPTICALRECEIVER-MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\mibs\NSCRTV-HFCEMS-FIBERNODE-MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\mibs\NSCRTV-HFCEMS-AMPLIFIER-MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\mibs\NSCRTV-HFCEMS-RFSWITCH-MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\mibs\NSCRTV-HFCEMS-EXTERNALOPTICALTRANSMITTER-MIB" );

            // The wos4000 names include a file extension, unlike those in the mibs folder, so each
            // string must match the file name on disk exactly.
            MibOperObj.loadMibModule( StartupPath + @"\wos4000\ENTITY-MIB.mib" );
            MibOperObj.loadMibModule( StartupPath + @"\wos4000\SCTE-HMS-COMMON-MIB.MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\wos4000\SCTE-HMS-HE-COMMON-MIB.MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\wos4000\SCTE-HMS-HE-FAN-MIB.MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\wos4000\SCTE-HMS-HE-OPTICAL-AMPLIFIER-MIB.MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\wos4000\SCTE-HMS-HE-OPTICAL-RECEIVER-MIB.MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\wos4000\SCTE-HMS-HE-OPTICAL-SWITCH-MIB.MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\wos4000\SCTE-HMS-HE-OPTICAL-TRANSMITTER-MIB.MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\wos4000\SCTE-HMS-HE-OPTICS-MIB.MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\wos4000\SCTE-HMS-HE-POWER-SUPPLY-MIB.MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\wos4000\SCTE-HMS-HE-RF-AMP-MIB.MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\wos4000\SCTE-HMS-HE-RF-MIB.MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\wos4000\SCTE-HMS-HE-RF-SWITCH-MIB.MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\wos4000\SCTE-HMS-HEADENDIDENT-MIB.MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\wos4000\SCTE-HMS-PROPERTY-MIB.MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\wos4000\SCTE-HMS-ROOTS.MIB" );
            MibOperObj.loadMibModule( StartupPath + @"\wos4000\SCTE-ROOT.MIB" );

        }

        /// <summary>
        /// Looks the node up twice, once to test for null and once to read its label; an OID with
        /// no matching node yields string.Empty rather than null.
        /// </summary>
        public static string getLabel( SnmpOID oid )
        {
            if ( null == MibOperObj.getNearestNode( oid ) )
            {
                return string.Empty;
            }
            else
            {
                return MibOperObj.getNearestNode( oid ).label;
            }
        }

        public static bool isNodeExist( SnmpOID oid )
        {
            MibNode objMibNode = MibOperObj.getNearestNode( oid );
            if ( null == objMibNode )
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Unlike the other lookups this has no null check, so an OID with no matching node throws
        /// NullReferenceException; isNodeExist can be checked first.
        /// </summary>
        public static int[] getOID( SnmpOID oid )
        {
            return MibOperObj.getNearestNode( oid ).getOID();
        }
    }
}
