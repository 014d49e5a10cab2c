/*
 * Runs a single-instance tool that reads and writes a device's IP address, gateway and subnet mask
 * over SNMP. Main takes a named mutex, configures log4net, creates IPSetEngine with a PDUServer
 * that it also hands to DeviceSearchEngine, and then runs CDialogSearchDev, which it keeps in
 * logAppender. setIP reads the three addresses, shows FNewNetParam over a DgBkNetInfo, and may
 * then send new values and a restart. resetNmsCell and setIP write their success records through
 * logAppender and send through ipSetEngine, so Main must have set both before either helper runs.
 * Failures are reported in message boxes.
 */
using System;
using System.Windows.Forms;

using System.Net;

using quarania.commonComponent;
using quarania.hfc.common;
using adventnet.snmp.snmp2;
using log4net;

using System.Threading;
using System.Globalization;
namespace quarania.commonComponent
{
    /// <summary>
    /// Carries data both ways through FNewNetParam: setIP fills the addresses before the dialog,
    /// then reads the edited addresses and both flags back from the same object.
    /// </summary>
    public class DgBkNetInfo
    {
        public IPAddress IP, GW, SBT;

        public bool isResetDevice;

        public bool isAuthSuccess;

    }
    static class Program
    {

        /// <summary>
        /// Held in a static field for the life of the process so the single-instance name stays
        /// taken; it is exposed read-only through AppMutex.
        /// </summary>
        private static Mutex appMutex = null;



        public static Mutex AppMutex
        {
            get { return appMutex; }
        }


        /// <summary>
        /// IP收发工作引擎
        /// </summary>
        public static IPSetEngine ipSetEngine;


        /// <summary>
        /// 是否英文版
        /// </summary>
        public static bool isEnglishVersion = false;

        /// <summary>
        /// 是否启动日志引擎
        /// </summary>
        public static bool isStartLogEngine = false;

        /// <summary>
        /// log4net 
        /// </summary>
        private static ILog log = null;

        private static ILog errorLog = null;
        /// <summary>
        /// ErrorLog
        /// </summary>
        public static ILog ErrorLog
        {
            get { return errorLog; }
        }

        /// <summary>
        /// log对象
        /// </summary>
        public static ILog SysLog
        {
            get { return log; }
        }




        /// <summary>
        /// 发送一条复位的snmp信息
        /// </summary>
        /// <param name="destDeviceIP"></param>
        public static void resetNmsCell(string destDeviceIP)
        {
            // The restart goes out with "public" as the write community, and a log entry is
            // written only when the SET got a reply.
            if (!ipSetEngine.resetNmsCell(destDeviceIP, "public"))
            {
                MessageBox.Show(isEnglishVersion ? "Failed to restart the device！" : "重启设备失败！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (isEnglishVersion)
            {
                logAppender.appearOneLog("Restart device       Time： " + System.DateTime.Now.ToString() + "    Destination：" + destDeviceIP);
            }
            else
            {
                logAppender.appearOneLog("重启应答器记录      时间： " + System.DateTime.Now.ToString() + "    目标：" + destDeviceIP);
            }      
        }

        /// <summary>
        /// A null or empty name falls back to "en"; only CurrentCulture of the calling thread
        /// changes, not its UI culture.
        /// </summary>
        public static void SetCurrentCulture(string name)
        {
            if (string.IsNullOrEmpty(name))
                name = "en";
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
        }



        /// <summary>
        /// 设置目标设备
        /// </summary>
        /// <param name="destDeviceIP">目标设备的IP地址</param>
        public static void setIP(string destDeviceIP)
        {
            // "public" is passed as the read community to each of the three reads below.
            string RWString = "public";



            DgBkNetInfo nPamIP = new DgBkNetInfo();

            // isAuthSuccess is cleared before the dialog runs, so a SET is sent only if the dialog
            // sets it to true.
            nPamIP.isAuthSuccess = false;
            try
            {

                // Any null read makes Parse throw, so one failed read aborts the whole dialog.
                nPamIP.IP = IPAddress.Parse(ipSetEngine.getNetInfor(destDeviceIP, RWString, IPSetEngine.IPAddressStrOid));
                nPamIP.GW = IPAddress.Parse(ipSetEngine.getNetInfor(destDeviceIP, RWString, IPSetEngine.GatewayStrOid));
                nPamIP.SBT = IPAddress.Parse(ipSetEngine.getNetInfor(destDeviceIP, RWString, IPSetEngine.SubnetStrOid));
            }
            catch (Exception)
            {

                if (isEnglishVersion)
                {
                    MessageBox.Show("Failed to get IP Parameter values！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("获取IP信息失败！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                
                // Nothing has been shown or sent yet, so an early return leaves the device
                // untouched.
                return;
            }

            // The original values are kept as strings before the dialog runs, because the dialog
            // may overwrite nPamIP.
            string orgIP = nPamIP.IP.ToString();
            string orgGW = nPamIP.GW.ToString();
            string orgSBT = nPamIP.SBT.ToString();
 
            FNewNetParam fNewNet = new FNewNetParam(nPamIP, isEnglishVersion);
            fNewNet.ShowDialog();
            // The dialog sets isAuthSuccess and isResetDevice and also updates the address fields
            // in place.
            if (nPamIP.isAuthSuccess)
            {
                // Separator between the three addresses in the log text, with "---->" between the
                // old and new triples.
                string tmpstr = ",";

                // The values sent are the ones the dialog left in nPamIP.
                if (!ipSetEngine.setNMSNetInfo(nPamIP.IP, nPamIP.GW, nPamIP.SBT, destDeviceIP, "public"))
                {
                    MessageBox.Show(isEnglishVersion ? "Failed to set IP parameters！" : "设置IP信息失败！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (isEnglishVersion)
                {
                    logAppender.appearOneLog("Set IP parameters      Time： " + System.DateTime.Now.ToString() + "    Destination：" + destDeviceIP +
                   "   Content：" + orgIP + tmpstr + orgGW + tmpstr + orgSBT + "---->" + nPamIP.IP + tmpstr + nPamIP.GW + tmpstr + nPamIP.SBT);
                }
                else
                {
                    logAppender.appearOneLog("设置IP信息      时间： " + System.DateTime.Now.ToString() + "    目标：" + destDeviceIP +
                    "   内容：" + orgIP + tmpstr + orgGW + tmpstr + orgSBT + "---->" + nPamIP.IP + tmpstr + nPamIP.GW + tmpstr + nPamIP.SBT);
                }
                
            }

            // The restart happens after the set, so the new parameters are sent before the device
            // reboots.
            if (nPamIP.isResetDevice)
            {
                // resetNmsCell shows its own error or writes its own log entry.
                resetNmsCell(destDeviceIP);
            }

        }//set Ip

        /// <summary>
        /// Follows the flow of setIP, but reads IP and gateway from other objects. It writes the
        /// dialog result through setNMSNetInfo, which targets IPSetEngine's IP, gateway and mask
        /// OIDs, and it sends no restart.
        /// </summary>
        public static void setIDDDDDD(string destDeviceIP)
        {
            string RWString = "public";



            DgBkNetInfo nPamIP = new DgBkNetInfo();

            nPamIP.isAuthSuccess = false;
            try
            {
                // Only the mask is read from the same OID as in setIP.
                nPamIP.IP = IPAddress.Parse(ipSetEngine.getNetInfor(destDeviceIP, RWString, ".1.3.6.1.4.1.17409.1.3.1.3.0"));
                nPamIP.GW = IPAddress.Parse(ipSetEngine.getNetInfor(destDeviceIP, RWString, ".1.3.6.1.4.1.17409.1.3.1.19.0"));
                nPamIP.SBT = IPAddress.Parse(ipSetEngine.getNetInfor(destDeviceIP, RWString, IPSetEngine.SubnetStrOid));
            }
            catch (Exception)
            {

                if (isEnglishVersion)
                {
                    MessageBox.Show("Failed to get IP Parameter values！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("获取信息失败！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
            }

            string orgIP = nPamIP.IP.ToString();
            string orgGW = nPamIP.GW.ToString();
            string orgSBT = nPamIP.SBT.ToString();

            FNewNetParam fNewNet = new FNewNetParam(nPamIP, isEnglishVersion);
            fNewNet.ShowDialog();
            if (nPamIP.isAuthSuccess)
            {
                // The SET result is not checked, so neither a message box nor a log entry follows.
                ipSetEngine.setNMSNetInfo(nPamIP.IP, nPamIP.GW, nPamIP.SBT, destDeviceIP, "public");
            }
        }//set Ip

        /// <summary>
        /// The search dialog also serves as the log sink; it stays null until Main creates it.
        /// </summary>
        public static CDialogSearchDev logAppender;


        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            //mutex first
            bool createdNew = false;
            // A named mutex allows only one instance. createdNew is false when another process
            // already holds the name.
            appMutex = new Mutex(false,"Device IP Manager",out createdNew);
            // A second instance shows a message and ends the process before any logging or SNMP
            // setup.
            if (!createdNew)
            {
                if (isEnglishVersion)
                {
                    MessageBox.Show("The program has already been started!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("系统已经运行了另外一个实例", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }    
                
                Environment.Exit(0);
            }

            //UI界面开启
            Control.CheckForIllegalCrossThreadCalls = false;

            // 设置当前的CurrentCulture系统信息
            if (isEnglishVersion)
            {
                // The UI culture is set to the same culture, so both formatting and resources use
                // English.
                Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("en");
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;  
            }

            //log inits
            log4net.Config.XmlConfigurator.Configure();
            // Where these two loggers write depends on the appenders that the XML configuration
            // gives these names.
            log = LogManager.GetLogger("loginfo");
            errorLog = LogManager.GetLogger("logerror");

            // snmp engine inits
            ipSetEngine = new IPSetEngine();
            // The engine and the search code share one server, and so one session and one local
            // port.
            ipSetEngine.pduSevr = new PDUServer();
            // The search code and the IP engine send through the same server object.
            DeviceSearchEngine.searcher = ipSetEngine.pduSevr;

            try
            {
                // logAppender is assigned before Application.Run, so helpers called while the
                // dialog runs can use it.
                logAppender = new CDialogSearchDev(isEnglishVersion);
                Application.Run(logAppender);
            
            }
            catch (Exception e1)
            {
                // An exception escaping the message loop is written to the error logger before the
                // process ends.
                ErrorLog.InfoFormat(e1.ToString() + e1);
                Environment.Exit(0);
            }
            finally
            {
                // Exit is forced in every case, so the session's background threads do not keep
                // the process alive.
                Environment.Exit(0);
            }

        }


    }
}
