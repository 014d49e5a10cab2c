using System;
using System.Windows.Forms;

namespace trapPrcss {
    static class Program {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main() {
            new quarania.hfc.common.trapData();

            new TrapPduServer();
            // the session's receive thread is a background thread: keep the receiver running
            System.Threading.Thread.Sleep( System.Threading.Timeout.Infinite );

        }
    }
}
