/*
 * Provides a WinForms base control for device views that read and write SNMP parameters. Each
 * setting method opens a modal dialog seeded with the current value, then reads the dialog's
 * static isOked flag and the intBackInfo it filled. The entered text is scaled into raw integers
 * by dividing by VarInfo.FormatCoff, and some overloads also subtract an offset. The result is
 * packed into var binds by SnmpEngine helpers, and basicSnmp.setParam sends them on a new thread,
 * so basicSnmp must be assigned before any setter runs. Threshold edits first load sub-variables
 * through basicSnmp to fill the dialog, and the status helpers colour cells from alarm codes.
 */
using System;
using quarania.hfc.common;
using System.Threading;
using System.Windows.Forms;
using quarania.hfc.BaseLog;
using System.Drawing;
using pduItfc;
using adventnet.snmp.snmp2;
using System.Net;


namespace quarania.hfc.devBase
{
    /// <summary>
    /// 标准的设备基类
    /// </summary>
    public class CompntDevBase : UserControl, IisNewTypeDev
    {

        #region 定义、初始化

        /// <summary>
        /// Shown in a message box whenever loading the threshold sub-variables throws, or when
        /// parsing them yields no threshold strings.
        /// </summary>
        private String sGetParamFailue = "获取参数失败!";

        public LogSevr logSvr;
        /// <summary>
        /// linux适配
        /// </summary>
        public String TopdPath;


        /// <summary>
        /// The control starts at 100x100 but AutoSize lets it grow to fit its children.
        /// AutoScaleMode None keeps WinForms from rescaling it for font or DPI differences.
        /// </summary>
        public CompntDevBase()
        {
            AutoScaleMode = AutoScaleMode.None; //控件的自放大模式
            Size = new Size(100,100);
            BorderStyle = BorderStyle.FixedSingle;
            AutoSize = true;
            AutoScroll = false;
            BackColor = SystemColors.Control;

            // devDelegate1 is bound to fillView on this instance, so invoking it reaches a
            // subclass's override rather than the empty base body.
            devDelegate1 = fillView;
        }

        /// <summary>
        /// Chains to the default constructor first, so the layout defaults and devDelegate1 are set
        /// before the SNMP engine and log service are stored.
        /// </summary>
        public CompntDevBase(WosBaseSnmp pWosBaseSnmp, LogSevr pLogSevr)
            : this()
        {
            basicSnmp = pWosBaseSnmp;
            logSvr = pLogSevr;
        }
        /// <summary>
        /// Passed to every value and threshold dialog these methods open.
        /// </summary>
        public bool isAdmin
        {
            get;
            set;
        }
        /// <summary>
        /// Fetches threshold sub-variables, and its setParam is the thread entry for every write
        /// started here. It must be non-null before any set method is called.
        /// </summary>
        public WosBaseSnmp basicSnmp
        {
            get;
            set;
        }
        #endregion

        #region IisNewTypeDev 成员

        /// <summary>
        /// 是否为分组得tap
        /// </summary>
        /// <returns></returns>
        public DevGroupTabPage isNewTp()
        {
            // Reports the NewTypeDev tab kind for every instance of this class.
            return DevGroupTabPage.NewTypeDev;
        }

        #endregion

        /// <summary>
        /// Stays null until _pmEngine is assigned. Until then SetAgentVariables does nothing and
        /// returns false.
        /// </summary>
        protected PmPrc pmEngine;

        /// <summary>
        /// Write-only, so subclasses reach the engine through the protected field.
        /// </summary>
        public PmPrc _pmEngine
        {
            set { pmEngine = value; }
        }

        /// <summary>
        /// 参数设置线程
        /// </summary>
        /// <param name="vblist"></param>
        /// <param name="ip"></param>
        /// <param name="rwcommu"></param>
        /// <returns></returns>
        public bool SetAgentVariables(SnmpVarBind[] vblist, IPAddress ip, string rwcommu)
        {
            // A false result here means nothing was sent, not that the device rejected the values.
            if (pmEngine == null)
                return false;

            // Unlike the setDB* methods, this call runs on the caller's thread and returns
            // setParam's own result.
            return pmEngine.setParam(vblist, ip, rwcommu);
        }

        /// <summary>
        /// 读取运行时参数
        /// </summary>
        /// <param name="pm"></param>
        /// <param name="tabIndex"></param>
        public delegate void runTimeParamTask(CDeviceParam pm, int tabIndex);
        /// <summary>
        /// Public so callers can invoke it with a parameter set and tab index, or replace it. The
        /// constructor points it at fillView.
        /// </summary>
        public runTimeParamTask devDelegate1;
        public void achieveRuntimeParam(CDeviceParam pm)
        {
            
        }

        /// <summary>
        /// Empty in the base class. Subclasses override it to put a CDeviceParam's values onto the
        /// given tab.
        /// </summary>
        protected virtual void fillView(CDeviceParam pm, int tabIndex) { 
        
        }
        public virtual void paraMReflash(CDeviceParam pm, int tabIndex)
        {

        }

        /// <summary>
        /// A single static var bind holding a fixed OID with integer value 1. The getter hands this
        /// same instance to every caller.
        /// </summary>
        private static SnmpVarBind _HFCAgentResetVarBind = new SnmpVarBind(
            new SnmpOID(".1.3.6.1.4.1.17409.1.3.3.1.2.0"),
            new SnmpInt(1));
        /// <summary>
        /// agent控制变量
        /// </summary>
        public static SnmpVarBind HFCAgentResetVarBind
        {
            get { return CompntDevBase._HFCAgentResetVarBind; }
        }

        /// <summary>
        /// 是否已经填充参数值
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public bool isParamFilled(VariableSnmpVar param)
        {
            // Reports only whether a var bind has been read into the variable; the bound value
            // itself is not checked. A null param throws NullReferenceException.
            if (param.CurrentVarBind == null)
                return false;
            return true;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CViewDev
            // 
            this.Name = "CViewDev";
            this.ResumeLayout(false);

        }



        /// <summary>
        /// 设置ntp广播
        /// </summary>
        /// <param name="timeValue"></param>
        public virtual void applyNTPSet(DateTime timeValue)
        {

        }
        /// <summary>
        /// 每种设备至少有三个参数表格

        /// </summary>
        public virtual int paramModelIndex()
        {
            // Base default is 0. Device subclasses override it to choose their parameter model.
            return 0;
        }

        #region 列表值填充状态

        /// <summary>
        /// Maps an alarm code to a background colour: NORMAL is green, MINOR and WARNNING are
        /// yellow, MAJOR and CRITICAL are red. Any other code, such as 0, leaves the text box's
        /// current colour unchanged.
        /// </summary>
        public void fillAlarmStatus(int valueStuts, TextBox tTarget)
        {
             switch (valueStuts)
            {
                case (int)AlarmStatus.NORMAL:// 1:
                    tTarget.BackColor = Color.Green;
                    break;
                case (int)AlarmStatus.MAJOR: //2:
                    tTarget.BackColor = Color.Red;
                    break;
                case (int)AlarmStatus.MINOR: //3:
                    tTarget.BackColor = Color.Yellow;
                    break;
                case (int)AlarmStatus.WARNNING: //4:
                    tTarget.BackColor = Color.Yellow;
                    break;
                case (int)AlarmStatus.CRITICAL: //5:
                    tTarget.BackColor = Color.Red;
                    break;
            }
        }

        /// <summary>
        /// Uses the same colour mapping for a list cell. WinForms only draws a sub-item's own
        /// BackColor when the item's UseItemStyleForSubItems is false.
        /// </summary>
        public void fillListItemStatus(int valueStuts, ListViewItem.ListViewSubItem tTarget)
        {
            switch ( valueStuts)
            {
                case (int)AlarmStatus.NORMAL: // 1:
                    tTarget.BackColor = Color.Green;
                    break;
                case (int)AlarmStatus.MAJOR: //2:
                    tTarget.BackColor = Color.Red;
                    break;
                case (int)AlarmStatus.MINOR: //3:
                    tTarget.BackColor = Color.Yellow;
                    break;
                case (int)AlarmStatus.WARNNING: //4:
                    tTarget.BackColor = Color.Yellow;
                    break;
                case (int)AlarmStatus.CRITICAL: //5:
                    tTarget.BackColor = Color.Red;
                    break;
            }
        }
        /// <summary>
        /// Repaints status colours for pcolumsTotal columns across every row of the table view,
        /// starting at sub-item column pcolumsBegain.
        /// </summary>
        public void refillTableStatus(SnmpTableInfo dataModel, CompntParamTable pTableView, int pcolumsTotal,int pcolumsBegain)
        {
            //填充状态
            for (int j = 0; j < pcolumsTotal; j++)
            {
                for (int i = 0; i < pTableView.Items.Count; i++)
                {
                    ListViewItem tItem = pTableView.Items[i];

                    // StatusTableCells is laid out column by column. With 4 rows, column j=2 and
                    // row i=1 read cell 1 + 2*4 = 9, so the list needs at least pcolumsTotal times
                    // the row count entries.
                    SnmpVarBind tmpVarBind =
                        (SnmpVarBind)dataModel.StatusTableCells[i + j * pTableView.Items.Count];

                    //整型变量
                    if (tmpVarBind.Variable.GetType() == SnmpVar.INTEGER)
                    {
                        int valueStuts = (int)tmpVarBind.Variable.ToValue();
                        // Only INTEGER cells are coloured. Cells of other types keep their
                        // existing look.
                        fillListItemStatus(valueStuts,
                        tItem.SubItems[ j+pcolumsBegain]);
                    }
                }
            }
        }
        #endregion

        #region 设置逻辑

        /// <summary>
        /// 处理需要门限值设置
        /// </summary>
        /// <param name="tmpTagInfo"></param>
        /// <param name="currentValue"></param>
        /// <returns>GET BACK  null 表示失败  否则表示更新好的MIB VAR</returns>
        public WosParamForSetInfo processTholdValueForSet(VariableSnmpVar tmpTagInfo, String currentValue)
        {
            // Returns a filled WosParamForSetInfo when the user confirms valid values. It returns
            // null after a fetch failure, a parse failure or a cancel, so the caller cannot tell
            // these cases apart.
            WosParamForSetInfo wos = new WosParamForSetInfo();
            int pmindex = 0;

            //加载子节点
            try
            {
                // Loads the threshold sub-variables into tmpTagInfo.subVariableSnmpVarS, which
                // both parse calls below read. Any exception shows the error message and aborts.
                basicSnmp.getSubVarsWithTagInfo(tmpTagInfo);
            }
            catch (Exception)
            {
                MessageBox.Show(sGetParamFailue, "错误");
                return null;
            }

            // When non-null, this array is indexed 0 to 4 to seed the dialog, so it must hold at
            // least five strings.
            String[] valueStr = SnmpEngine.parseTholdValueFromTmpTagInfo(tmpTagInfo.subVariableSnmpVarS);

            sbyte alarmEnAble = SnmpEngine.parseAlarmEnableFromTmpTagInfo(tmpTagInfo.subVariableSnmpVarS);

            if (valueStr == null)
            {
                MessageBox.Show(sGetParamFailue, "错误");
                return null;
            }

            // After the dialog closes, rString to rString4 are read as the five threshold texts,
            // and ch1 to ch4 as the alarm enable flags.
            intBackInfo paraBack = new intBackInfo();

                 using (CFVarAlarmForWos4000 alarmForm = new CFVarAlarmForWos4000(paraBack, currentValue,
               valueStr[0], valueStr[1], valueStr[2], valueStr[3], valueStr[4], alarmEnAble, true,isAdmin))
                 {
                     // ShowDialog blocks until the dialog closes. The using block disposes the
                     // form before isOked is read.
                     alarmForm.ShowDialog(this);
                 }

            sbyte tmpCheckBit = 0;
            float tmpFloat;
            // isOked is a static field on the dialog class. It is read after disposal and holds
            // whatever the last closed dialog of that type stored.
            if (CFVarAlarmForWos4000.isOked == 1)
            {
                try
                {
                    // Each text is divided by FormatCoff and rounded to the nearest integer, with
                    // ties going to even. With FormatCoff 0.1, "12.5" gives 125 even if the
                    // division lands on 124.99998.
                    tmpFloat = float.Parse(paraBack.rString);
                    // pmSetList must have room for five entries. A parse error or an Int32
                    // overflow in any of the five jumps to the catch and returns null.
                    wos.pmSetList[pmindex++] = Convert.ToInt32(tmpFloat / tmpTagInfo.VarInfo.FormatCoff);


                    tmpFloat = float.Parse(paraBack.rString1);
                    wos.pmSetList[pmindex++] = Convert.ToInt32(tmpFloat / tmpTagInfo.VarInfo.FormatCoff);


                    tmpFloat = float.Parse(paraBack.rString2);
                    wos.pmSetList[pmindex++] = Convert.ToInt32(tmpFloat / tmpTagInfo.VarInfo.FormatCoff);


                    tmpFloat = float.Parse(paraBack.rString3);
                    wos.pmSetList[pmindex++] = Convert.ToInt32(tmpFloat / tmpTagInfo.VarInfo.FormatCoff);


                    tmpFloat = float.Parse(paraBack.rString4);
                    wos.pmSetList[pmindex++] = Convert.ToInt32(tmpFloat / tmpTagInfo.VarInfo.FormatCoff);



                    // Builds a 4-bit enable mask from ch1 to ch4. For example, ch1 and ch3 checked
                    // gives 0x5. Any flag value other than 1 counts as unchecked.
                    if (paraBack.ch1 == 1)
                    {
                        tmpCheckBit |= 0x1;
                    }
                    if (paraBack.ch2 == 1)
                    {
                        tmpCheckBit |= 0x2;
                    }
                    if (paraBack.ch3 == 1)
                    {
                        tmpCheckBit |= 0x4;
                    }
                    if (paraBack.ch4 == 1)
                    {
                        tmpCheckBit |= 0x8;
                    }
                    wos.sByte = tmpCheckBit;
                    return wos;
                }
                catch (Exception)
                {
                    MessageBox.Show("请输入有效的参数值!", "错误提示");
                    return null;
                }

            }
            else
            {
                // A cancelled dialog returns null without showing any message.
                return null;
            }
        }


        /// <summary>
        /// 处理需要门限值设置
        /// </summary>
        /// <param name="tmpTagInfo"></param>
        /// <param name="currentValue"></param>
        /// <returns>GET BACK  null 表示失败  否则表示更新好的MIB VAR</returns>
        public WosParamForSetInfo processTholdValueTableForSet(VariableSnmpVar tmpTagInfo, String currentValue, int rowNumber)
        {
            // Works like the scalar threshold flow, except the sub-variables are fetched for one
            // table row. Callers pass a 1-based row, which setTholdTableValue builds as row + 1.
            WosParamForSetInfo wos = new WosParamForSetInfo();
            int pmindex = 0;

            //加载子节点
            //因为设置表格门限采用另外一种策略

            try
            {

                // Any exception from the row fetch shows the error message and returns null before
                // a dialog appears.
                basicSnmp.getSubvarsTableWithTagInfo(tmpTagInfo, rowNumber);
            }
            catch (Exception)
            {
                MessageBox.Show(sGetParamFailue, "错误");
                return null;
            }

            String[] valueStr = SnmpEngine.parseTholdValueFromTmpTagInfo(tmpTagInfo.subVariableSnmpVarS);

            sbyte alarmEnAble = SnmpEngine.parseAlarmEnableFromTmpTagInfo(tmpTagInfo.subVariableSnmpVarS);

            if (valueStr == null)
            {
                MessageBox.Show(sGetParamFailue, "错误");
                return null;
            }

            intBackInfo paraBack = new intBackInfo();
            using (CFVarAlarmForWos4000 alarmForm = new CFVarAlarmForWos4000(paraBack, currentValue,
           valueStr[0], valueStr[1], valueStr[2], valueStr[3], valueStr[4], alarmEnAble, true,this.isAdmin))
            {
                alarmForm.ShowDialog(this);
            }

            sbyte tmpCheckBit = 0;
            float tmpFloat;
            if (CFVarAlarmForWos4000.isOked == 1)
            {
                try
                {
                    // Same scaling as the scalar version: the text is divided by FormatCoff and
                    // rounded to the nearest integer.
                    tmpFloat = float.Parse(paraBack.rString);
                    wos.pmSetList[pmindex++] = Convert.ToInt32(tmpFloat / tmpTagInfo.VarInfo.FormatCoff);


                    tmpFloat = float.Parse(paraBack.rString1);
                    wos.pmSetList[pmindex++] = Convert.ToInt32(tmpFloat / tmpTagInfo.VarInfo.FormatCoff);


                    tmpFloat = float.Parse(paraBack.rString2);
                    wos.pmSetList[pmindex++] = Convert.ToInt32(tmpFloat / tmpTagInfo.VarInfo.FormatCoff);


                    tmpFloat = float.Parse(paraBack.rString3);
                    wos.pmSetList[pmindex++] = Convert.ToInt32(tmpFloat / tmpTagInfo.VarInfo.FormatCoff);


                    tmpFloat = float.Parse(paraBack.rString4);
                    wos.pmSetList[pmindex++] = Convert.ToInt32(tmpFloat / tmpTagInfo.VarInfo.FormatCoff);



                    // Same bit layout as the scalar version, with ch1 in bit 0 through ch4 in bit
                    // 3.
                    if (paraBack.ch1 == 1)
                    {
                        tmpCheckBit |= 0x1;
                    }
                    if (paraBack.ch2 == 1)
                    {
                        tmpCheckBit |= 0x2;
                    }
                    if (paraBack.ch3 == 1)
                    {
                        tmpCheckBit |= 0x4;
                    }
                    if (paraBack.ch4 == 1)
                    {
                        tmpCheckBit |= 0x8;
                    }
                    wos.sByte = tmpCheckBit;
                    return wos;
                }catch (Exception)
                        {
                            MessageBox.Show("请输入有效的参数值!", "错误提示");
                            return null;
                        }

            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// The same flow, except OffsetValue is subtracted after rounding from the first four
        /// threshold values only.
        /// </summary>
        public WosParamForSetInfo processTholdValueTableForSet(VariableSnmpVar tmpTagInfo, String currentValue, int rowNumber, int OffsetValue)
        {
            WosParamForSetInfo wos = new WosParamForSetInfo();
            int pmindex = 0;

            //加载子节点
            //因为设置表格门限采用另外一种策略

            try
            {

                basicSnmp.getSubvarsTableWithTagInfo(tmpTagInfo, rowNumber);
            }
            catch (Exception)
            {
                MessageBox.Show(sGetParamFailue, "错误");
                return null;
            }

            String[] valueStr = SnmpEngine.parseTholdValueFromTmpTagInfo(tmpTagInfo.subVariableSnmpVarS);

            sbyte alarmEnAble = SnmpEngine.parseAlarmEnableFromTmpTagInfo(tmpTagInfo.subVariableSnmpVarS);

            if (valueStr == null)
            {
                MessageBox.Show(sGetParamFailue, "错误");
                return null;
            }

            intBackInfo paraBack = new intBackInfo();
            using (CFVarAlarmForWos4000 alarmForm = new CFVarAlarmForWos4000(paraBack, currentValue,
           valueStr[0], valueStr[1], valueStr[2], valueStr[3], valueStr[4], alarmEnAble, true,isAdmin))
            {
                alarmForm.ShowDialog(this);
            }

            sbyte tmpCheckBit = 0;
            float tmpFloat;
            if (CFVarAlarmForWos4000.isOked == 1)
            {

                try
                {
                    tmpFloat = float.Parse(paraBack.rString);
                    // Example with FormatCoff 1 and OffsetValue 40: "50" becomes 10.
                    wos.pmSetList[pmindex++] = Convert.ToInt32(tmpFloat / tmpTagInfo.VarInfo.FormatCoff) - OffsetValue;


                    tmpFloat = float.Parse(paraBack.rString1);
                    wos.pmSetList[pmindex++] = Convert.ToInt32(tmpFloat / tmpTagInfo.VarInfo.FormatCoff) - OffsetValue;


                    tmpFloat = float.Parse(paraBack.rString2);
                    wos.pmSetList[pmindex++] = Convert.ToInt32(tmpFloat / tmpTagInfo.VarInfo.FormatCoff) - OffsetValue;


                    tmpFloat = float.Parse(paraBack.rString3);
                    wos.pmSetList[pmindex++] = Convert.ToInt32(tmpFloat / tmpTagInfo.VarInfo.FormatCoff) - OffsetValue;


                    tmpFloat = float.Parse(paraBack.rString4);
                    // The fifth threshold is scaled without the offset, so "3" becomes 3 in the
                    // example above.
                    wos.pmSetList[pmindex++] = Convert.ToInt32(tmpFloat / tmpTagInfo.VarInfo.FormatCoff);



                    if (paraBack.ch1 == 1)
                    {
                        tmpCheckBit |= 0x1;
                    }
                    if (paraBack.ch2 == 1)
                    {
                        tmpCheckBit |= 0x2;
                    }
                    if (paraBack.ch3 == 1)
                    {
                        tmpCheckBit |= 0x4;
                    }
                    if (paraBack.ch4 == 1)
                    {
                        tmpCheckBit |= 0x8;
                    }
                    // The enable mask is built the same way and is not affected by the offset.
                    wos.sByte = tmpCheckBit;
                    return wos;
                }
                catch (Exception)
                {
                    MessageBox.Show("请输入有效的参数值!", "错误提示");
                    return null;
                }


            }
            else
            {
                return null;
            }
        }

        #endregion

        #region 列表索引添加
        /// <summary>
        /// 增加索引行
        /// </summary>
        /// <param name="pTable"></param>
        public void addIndex(CompntParamTable pTable)
        {
            // Writes a 1-based channel label into each row's first column, so the third row reads
            // "第3路".
            int i = 1;
            //添加索引    

            foreach (ListViewItem tmpLine in pTable.Items)
            {
                tmpLine.Text =
                    "第" + i.ToString() + "路";
                i++;
            }

            i = 1;
            //添加索引    
            foreach (ListViewItem tmpLine in pTable.Items)
            {
                tmpLine.Text =
                    "第" + i.ToString() + "路";
                i++;
            }
        }


        /// <summary>
        /// Gives every row the same fixed label, used for tables of non-indexed parameters.
        /// </summary>
        public void addIndexUNTABLE(CompntParamTable pTable)
        {
            foreach (ListViewItem tmpLine in pTable.Items)
            {
                tmpLine.Text =
                    "参数值";
            }
        }
        /// <summary>
        /// 由9位数字转化为序列号
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public string getWosSN(sbyte[] result)
        {
            // A null array or one whose length is not 9 yields an empty string.
            if (result == null)
                return String.Empty;
            if (result.Length != 9)
            {
                return String.Empty;
            }

            int[] orderIndex = new int[result.Length];
            for (int i = 0; i < result.Length; i++)
            {
                // Each sbyte becomes its decimal text, so the segments are fixed width only when
                // every byte is 0 to 9.
                orderIndex[i] = Convert.ToInt32(result[i]);

            }

            //设备类型
            String devType = orderIndex[0].ToString() + orderIndex[1].ToString();
            String ySN = orderIndex[2].ToString() + orderIndex[3].ToString() + orderIndex[4].ToString() + orderIndex[5].ToString();
            String xSN = orderIndex[6].ToString() + orderIndex[7].ToString() + orderIndex[8].ToString();

            // Joins the groups as 2-4-3 digits: bytes {1,2,0,0,1,5,0,0,7} give "12-0015-007".
            return devType + "-" + ySN + "-" + xSN;
        }
        #endregion

        #region 设置参数通用
        /// <summary>
        /// 说明：通用修改表格变量的函数
        /// </summary>
        /// <param name="txtValue"></param>
        /// <param name="tmpTagInfo"></param>
        /// <param name="row"></param>
        public void setDBTableValue(String txtValue,VariableSnmpVar tmpTagInfo, int row)
        { 
            // Edits one cell of a table variable. It takes a 0-based row and returns as soon as
            // the write thread starts, without reporting whether the write succeeded.
            intBackInfo paraBack = new intBackInfo();
            using (FVarValue valueForm = new FVarValue(paraBack, txtValue,isAdmin))
            {
                valueForm.ShowDialog(this);
            }
            if (FVarValue.isOked == 1)
            {
                int valueindex = 0;
                // A one-element array, because the SnmpEngine cut helpers take an array of raw
                // values.
                int[] valueItem = new int[1];
                valueItem[0] = 0;
                float floatValue;
                try
                {
                    floatValue = float.Parse(paraBack.rString);
                    // For example, "2.5" with FormatCoff 0.5 becomes 5. Empty or non-numeric text
                    // shows a message and sends nothing.
                    valueItem[valueindex++] = Convert.ToInt32(floatValue / tmpTagInfo.VarInfo.FormatCoff);
                }
                catch (Exception)
                {
                    MessageBox.Show("请输入有效的参数值!", "错误提示");
                    return;
                }
                ParameterizedThreadStart ParStart = new ParameterizedThreadStart(basicSnmp.setParam);
                Thread setParamThread = new Thread(ParStart);
                // The new thread is a foreground thread, so the process stays alive until setParam
                // returns. The row is converted to the 1-based index the cut helper expects.
                setParamThread.Start(SnmpEngine.cutTableVariableSingle(valueItem, tmpTagInfo, row + 1));
            }
        }

        /// <summary>
        /// 说明：通用修改表格变量的函数
        /// </summary>
        /// <param name="txtValue"></param>
        /// <param name="tmpTagInfo"></param>
        /// <param name="row"></param>
        public void setDBTableValue(String txtValue,VariableSnmpVar tmpTagInfo, int row,string title)
        { 
            intBackInfo paraBack = new intBackInfo();
            // Passes the title to the dialog through rString1 before it opens. The entered value
            // is still read from rString.
            paraBack.rString1 = title;
            using (FVarValue valueForm = new FVarValue(paraBack, txtValue, isAdmin))
            {
                valueForm.ShowDialog(this);
            }
            if (FVarValue.isOked == 1)
            {
                int valueindex = 0;
                int[] valueItem = new int[1];
                valueItem[0] = 0;
                float floatValue;
                try
                {
                    floatValue = float.Parse(paraBack.rString);
                    valueItem[valueindex++] = Convert.ToInt32(floatValue / tmpTagInfo.VarInfo.FormatCoff);
                }
                catch (Exception)
                {
                    MessageBox.Show("请输入有效的参数值!", "错误提示");
                    return;
                }
                ParameterizedThreadStart ParStart = new ParameterizedThreadStart(basicSnmp.setParam);
                Thread setParamThread = new Thread(ParStart);
                setParamThread.Start(SnmpEngine.cutTableVariableSingle(valueItem, tmpTagInfo, row + 1));
            }
        }

        /// <summary>
        /// 说明：通用修改表格变量的函数
        /// </summary>
        /// <param name="txtValue"></param>
        /// <param name="tmpTagInfo"></param>
        /// <param name="row"></param>
        public void setDBTableValue(String txtValue,VariableSnmpVar tmpTagInfo, int row, int offset)
        {
      
            // The same table-cell edit, except offset is subtracted after rounding. For example,
            // "25" with FormatCoff 0.5 and offset 10 gives 50 - 10 = 40.
            intBackInfo paraBack = new intBackInfo();
            using (FVarValue valueForm = new FVarValue(paraBack, txtValue, isAdmin))
            {
                valueForm.ShowDialog(this);
            }
            if (FVarValue.isOked == 1)
            {
                int valueindex = 0;
                int[] valueItem = new int[1];
                valueItem[0] = 0;
                float floatValue;
                try
                {
                    floatValue = float.Parse(paraBack.rString);
                    valueItem[valueindex++] = Convert.ToInt32(floatValue / tmpTagInfo.VarInfo.FormatCoff) - offset;
                }
                catch (Exception)
                {
                    MessageBox.Show("请输入有效的参数值!", "错误提示");
                    return;
                }
                ParameterizedThreadStart ParStart = new ParameterizedThreadStart(basicSnmp.setParam);
                Thread setParamThread = new Thread(ParStart);
                setParamThread.Start(SnmpEngine.cutTableVariableSingle(valueItem, tmpTagInfo, row + 1));
            }
        }


        /// <summary>
        /// 说明：通用修改非表格变量的函数
        /// </summary>
        /// <param name="txtValue"></param>
        /// <param name="tmpTagInfo"></param>
        /// 
        public void setDBValue(String txtValue,VariableSnmpVar tmpTagInfo)
        {

            // Edits a non-table variable. Its var binds come from cutMajorVariableSingle, which
            // takes no row index.
            intBackInfo paraBack = new intBackInfo();
            using (FVarValue valueForm = new FVarValue(paraBack, txtValue, isAdmin))
            {
                valueForm.ShowDialog(this);
            }
            if (FVarValue.isOked == 1)
            {
                int valueindex = 0;
                int[] valueItem = new int[1];
                valueItem[0] = 0;
                float floatValue;
                try
                {
                    floatValue = float.Parse(paraBack.rString);
                    valueItem[valueindex++] = Convert.ToInt32(floatValue / tmpTagInfo.VarInfo.FormatCoff);
                }
                catch (Exception)
                {
                    MessageBox.Show("请输入有效的参数值!", "错误提示");
                    return;
                }
                ParameterizedThreadStart ParStart = new ParameterizedThreadStart(basicSnmp.setParam);
                Thread setParamThread = new Thread(ParStart);
                setParamThread.Start(SnmpEngine.cutMajorVariableSingle(valueItem, tmpTagInfo));
            }
        }

        public void setDBValue(String txtValue, VariableSnmpVar tmpTagInfo, String title)
        {

            intBackInfo paraBack = new intBackInfo();
            // Title travels to the dialog in rString1, exactly as in the table overload.
            paraBack.rString1 = title;
            using (FVarValue valueForm = new FVarValue(paraBack, txtValue, isAdmin))
            {
                valueForm.ShowDialog(this);
            }
            if (FVarValue.isOked == 1)
            {
                int valueindex = 0;
                int[] valueItem = new int[1];
                valueItem[0] = 0;
                float floatValue;
                try
                {
                    floatValue = float.Parse(paraBack.rString);
                    valueItem[valueindex++] = Convert.ToInt32(floatValue / tmpTagInfo.VarInfo.FormatCoff);
                }
                catch (Exception)
                {
                    MessageBox.Show("请输入有效的参数值!", "错误提示");
                    return;
                }
                ParameterizedThreadStart ParStart = new ParameterizedThreadStart(basicSnmp.setParam);
                Thread setParamThread = new Thread(ParStart);
                setParamThread.Start(SnmpEngine.cutMajorVariableSingle(valueItem, tmpTagInfo));
            }
        }

        public void setDBValue(String txtValue, VariableSnmpVar tmpTagInfo, String title,int offset)
        {

            // Here offset is subtracted before rounding, unlike the table overload. The results
            // match except on .5 ties, where ties-to-even rounding can differ by one.
            intBackInfo paraBack = new intBackInfo();
            paraBack.rString1 = title;
            using (FVarValue valueForm = new FVarValue(paraBack, txtValue, isAdmin))
            {
                valueForm.ShowDialog(this);
            }
            if (FVarValue.isOked == 1)
            {
                int valueindex = 0;
                int[] valueItem = new int[1];
                valueItem[0] = 0;

                try
                {
                    float floatValue = float.Parse(paraBack.rString);
                    valueItem[valueindex++] = Convert.ToInt32(floatValue / tmpTagInfo.VarInfo.FormatCoff - offset);
                }
                catch (Exception)
                {
                    MessageBox.Show("请输入有效的参数值!", "错误提示");
                    return;
                }
                ParameterizedThreadStart ParStart = new ParameterizedThreadStart(basicSnmp.setParam);

                Thread setParamThread = new Thread(ParStart);
                setParamThread.Start(SnmpEngine.cutMajorVariableSingle(valueItem, tmpTagInfo));
            }
        }
        public void setONOFFValue(String txtValue, VariableSnmpVar tmpTagInfo, Object[] items)
        {
      
            // Finds the current text's 1-based position in items and uses it as the dialog's
            // preselection. It defaults to 1 when nothing matches, and the last match wins if
            // items repeat.
            intBackInfo paraBack = new intBackInfo();
            int currentIndex = 1;
            for (int i = 0; i < items.Length; i++)
            {
                // Every element of items must be a string or this cast throws. A null txtValue
                // throws on Equals when items is non-empty.
                String tmpString = (String)items[i];
                if (txtValue.Equals(tmpString))
                {
                    currentIndex = i + 1;
                }
            }
            using (FVarValueOnOff valueForm = new FVarValueOnOff(paraBack,
                currentIndex,
                isAdmin,
                items))
            {
                valueForm.ShowDialog(this);
            }

            if (FVarValueOnOff.isOked == 1)
            {
                int valueindex = 0;
                int[] valueItem = new int[1];
                valueItem[0] = 0;

                // Writes ch1 plus one, so a ch1 of 0 is sent as 1.
                valueItem[valueindex++] = paraBack.ch1 + 1;

                ParameterizedThreadStart ParStart = new ParameterizedThreadStart(basicSnmp.setParam);
                Thread setParamThread = new Thread(ParStart);
                setParamThread.Start(SnmpEngine.cutMajorVariableSingle(valueItem, tmpTagInfo));
            }
        }
        public void setONOFFValueTable(String txtValue, VariableSnmpVar tmpTagInfo, Object[] items,int row)
        {

            // The same choice-list flow as setONOFFValue, but the value is written to one table
            // row, given 0-based and sent as row + 1.
            intBackInfo paraBack = new intBackInfo();
            int currentIndex = 1;
            for (int i = 0; i < items.Length; i++)
            {
                String tmpString = (String)items[i];
                if (txtValue.Equals(tmpString))
                {
                    currentIndex = i + 1;
                }
            }
            using (FVarValueOnOff valueForm = new FVarValueOnOff(paraBack,
                currentIndex,
                isAdmin,
                items))
            {
                valueForm.ShowDialog(this);
            }

            if (FVarValueOnOff.isOked == 1)
            {
                int valueindex = 0;
                int[] valueItem = new int[1];
                valueItem[0] = 0;

                valueItem[valueindex++] = paraBack.ch1 + 1;

                ParameterizedThreadStart ParStart = new ParameterizedThreadStart(basicSnmp.setParam);
                Thread setParamThread = new Thread(ParStart);
                setParamThread.Start(SnmpEngine.cutTableVariableSingle(valueItem, tmpTagInfo, row + 1));
            }
        }
        /// <summary>
        /// 说明：修改整形变量的值
        /// </summary>
        /// <param name="txtValue"></param>
        /// <param name="tmpTagInfo"></param>
        public void setIntValue(String txtValue,VariableSnmpVar tmpTagInfo)
        {
            // Parses the text directly as an integer with no FormatCoff scaling. Input such as
            // "12.5" is rejected with a message.
            intBackInfo paraBack = new intBackInfo();
            using (FVarValue valueForm = new FVarValue(paraBack, txtValue, isAdmin))
            {
                valueForm.ShowDialog(this);
            }
            if (FVarValue.isOked == 1)
            {
                int valueindex = 0;
                int[] valueItem = new int[1];
                valueItem[0] = 0;
                try
                {
                    valueItem[valueindex++] = int.Parse(paraBack.rString);
                }
                catch (Exception)
                {
                    MessageBox.Show("请输入有效的参数值!", "错误提示");
                    return;
                }
                ParameterizedThreadStart ParStart = new ParameterizedThreadStart(basicSnmp.setParam);
                Thread setParamThread = new Thread(ParStart);
                setParamThread.Start(SnmpEngine.cutMajorVariableSingle(valueItem, tmpTagInfo));
            }
        }
        /// <summary>
        /// 门限值设置
        /// </summary>
        /// <param name="txtValue"></param>
        /// <param name="tmpTagInfo"></param>
        public void setTholdValue(String txtValue,VariableSnmpVar tmpTagInfo)
        { 
            // A null result covers fetch failure, bad input and cancel. In each case nothing is
            // sent.
            WosParamForSetInfo tmpTagWithInfo = processTholdValueForSet(tmpTagInfo, txtValue);
            if (tmpTagWithInfo == null)
                return;

            ParameterizedThreadStart ParStart = new ParameterizedThreadStart(basicSnmp.setParam);
            Thread setParamThread = new Thread(ParStart);
            setParamThread.Start(SnmpEngine.cutMajorVariableWithThold(tmpTagWithInfo, tmpTagInfo));
        }

        /// <summary>
        /// 设置拥有门限值表格的拥右键菜单条目
        /// </summary>
        /// <param name="txtValue"></param>
        /// <param name="tmpTagInfo"></param>
        public void setTholdTableValue(String txtValue,VariableSnmpVar tmpTagInfo, int row)
        {
            //无数据获取到  
            if (tmpTagInfo.CurrentVarBind == null)
                return;
            // Rows with no var bind read yet are skipped before any fetch or dialog. The same
            // 1-based row is used both to load the thresholds and to build the var binds.
            WosParamForSetInfo pmSetInfo = processTholdValueTableForSet(tmpTagInfo, txtValue, row + 1);
            if (pmSetInfo == null)
                return;

            ParameterizedThreadStart ParStart = new ParameterizedThreadStart(basicSnmp.setParam);
            Thread setParamThread = new Thread(ParStart);
            setParamThread.Start(SnmpEngine.cutTableVariableWithThold(pmSetInfo, tmpTagInfo, row + 1));
        }
        public void setTholdTableValue(String txtValue, VariableSnmpVar tmpTagInfo, int row,int offset)
        { 
            //无数据获取到  
            if (tmpTagInfo.CurrentVarBind == null)
                return;
            // The offset overload subtracts the offset from the first four thresholds before the
            // var binds are built for the same 1-based row.
            WosParamForSetInfo pmSetInfo = processTholdValueTableForSet(tmpTagInfo, txtValue, row + 1, offset);
            if (pmSetInfo == null)
                return;

            ParameterizedThreadStart ParStart = new ParameterizedThreadStart(basicSnmp.setParam);
            Thread setParamThread = new Thread(ParStart);
            setParamThread.Start(SnmpEngine.cutTableVariableWithThold(pmSetInfo, tmpTagInfo, row + 1));
        }
        #endregion


    }

}
