/*
 * On construction, fills the static trapParamOiDLib table, which maps fixed dotted OID strings to
 * device attribute names. The names come from the local temp array by index. The index is reset so
 * that the three pump groups share the same three names.
 */
using System.Collections;

namespace trapPrcss
{
    /// <summary>
    /// 手动添加的许多东西
    /// </summary>
    public class PlusTrapOids
    {

        #region 加的

        /// <summary>
        /// The table is static and Hashtable.Add throws ArgumentException for a key that is already
        /// present, so this constructor can run at most once per process.
        /// </summary>
        public PlusTrapOids()
        {
            string[] temp = { "oaInputOpticalPower", "oaOutputOpticalPower", "oaPumpTemp", "oaPumpBIAS","oaPumpTEC","oaDCPowerVoltage"};
            
            
            // i walks temp: entries 0 and 1 go to the input and output power OIDs, then each reset
            // to 2 maps one pump's temperature, bias and TEC OIDs to entries 2, 3 and 4.
            int i = 0;
            trapParamOiDLib.Add( oaInputOpticalPower, temp[i++] );
            trapParamOiDLib.Add( oaOutputOpticalPower, temp[i++] );

            i = 2;
            trapParamOiDLib.Add( oaPumpTemp1, temp[i++] );
            trapParamOiDLib.Add( oaPumpBIAS1, temp[i++] );
            trapParamOiDLib.Add( oaPumpTEC1, temp[i++] );

            i = 2;
            trapParamOiDLib.Add( oaPumpTemp2, temp[i++] );
            trapParamOiDLib.Add( oaPumpBIAS2, temp[i++] );
            trapParamOiDLib.Add( oaPumpTEC2, temp[i++] );

            i = 2;
            trapParamOiDLib.Add( oaPumpTemp3, temp[i++] );
            trapParamOiDLib.Add( oaPumpBIAS3, temp[i++] );
            trapParamOiDLib.Add( oaPumpTEC3, temp[i++] );

            // After the third pump group i is 5, so p5V and v5V both map to "oaDCPowerVoltage"; i
            // is not advanced between them.
            trapParamOiDLib.Add( p5V, temp[i] );
            trapParamOiDLib.Add( v5V, temp[i] );
        }

        /// <summary>
        /// Static initializers run before the constructor, so these strings are already set when it
        /// calls Add. Keys match only on the exact string, leading dot included.
        /// </summary>
        private static string oaInputOpticalPower = ".1.3.6.1.4.1.5591.1.11.1.3.1.1.2.1.2.7.1";
        private static string oaOutputOpticalPower = ".1.3.6.1.4.1.5591.1.11.1.3.1.1.4.1.4.8.1";
        private static string oaPumpTemp1 = ".1.3.6.1.4.1.5591.1.11.1.3.1.1.3.1.2.9.1";
        private static string oaPumpBIAS1 = ".1.3.6.1.4.1.5591.1.11.1.3.1.1.3.1.3.9.1";
        private static string oaPumpTEC1 = ".1.3.6.1.4.1.5591.1.11.1.3.1.1.3.1.5.9.1";

        private static string oaPumpTemp2 = ".1.3.6.1.4.1.5591.1.11.1.3.1.1.3.1.2.10.2";
        private static string oaPumpBIAS2 = ".1.3.6.1.4.1.5591.1.11.1.3.1.1.3.1.3.10.2";
        private static string oaPumpTEC2 = ".1.3.6.1.4.1.5591.1.11.1.3.1.1.3.1.5.10.2";

        private static string oaPumpTemp3 = ".1.3.6.1.4.1.5591.1.11.1.3.1.1.3.1.2.11.3";
        private static string oaPumpBIAS3 = ".1.3.6.1.4.1.5591.1.11.1.3.1.1.3.1.3.11.3";
        private static string oaPumpTEC3 = ".1.3.6.1.4.1.5591.1.11.1.3.1.1.3.1.5.11.3";
        //wos2000
        private static string p5V=".1.3.6.1.4.1.5591.1.11.2.2.1.1.2.1.2.4.1";
        private static string v5V=".1.3.6.1.4.1.5591.1.11.2.2.1.1.2.1.2.5.2";
        #endregion


        /// <summary>
        /// 用OID索引该OID对设备属性名
        /// </summary>
        public static Hashtable trapParamOiDLib = new System.Collections.Hashtable();

    }
}
