using System;
using System.Windows.Forms;
using JRO;

namespace logDataEngine
{
    // Main program
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
			// Constructing the engine runs the load, trim and compaction steps; Main then ends
			// without keeping or disposing it.
			new LogDatabaseEngine();
        }//end Main()
        //Program

    }
}
