/*
 * Builds a shared lookup table of monitored SNMP parameters keyed by name. Each trapData
 * constructor call replaces the static paramNamesHash with a new Hashtable and fills it with 27
 * entries. Each entry pairs a key string with a nojuParmsTableRow that carries a label, one of the
 * OID strings declared below and a paramInfor holding a flag, a number, a format string and a
 * unit. Code that reads paramNamesHash must run after at least one trapData has been constructed.
 */
namespace quarania.hfc.common
{
	using System.Collections;
	using nojuParmsTableRow = CDataBasePropery.nojuParmsTableRow;
	using paramInfor = CDataBasePropery.paramInfor;

	/// <summary>
	/// Summary description for trapData.
	/// </summary>
	public class trapData
	{
		/// <summary>
		/// Null until the first trapData is constructed; each later construction swaps in a new
		/// table, so a reference held from an earlier one keeps the old entries. Keys equal the
		/// names of the OID fields below, e.g. "heOpAmpInputPower"; a key spelled any other way
		/// misses, and the Hashtable indexer then returns null.
		/// </summary>
		public static Hashtable paramNamesHash;

		/// <summary>
		/// Dotted SNMP object identifiers under the private-enterprise arc 1.3.6.1.4.1, written
		/// with a leading dot; the constructor copies them into the table entries.
		/// </summary>
		static string hePsOutputVoltage = ".1.3.6.1.4.1.5591.1.11.2.2.1.1.2.1.2";
		static string heCommonTemperature = ".1.3.6.1.4.1.5591.1.11.2.1.1.1.1.1.1.2";
		static string heOpRxInputPower = ".1.3.6.1.4.1.5591.1.11.1.2.1.1.1.1.2";
		static string heOpRxOutputPower = ".1.3.6.1.4.1.5591.1.11.1.2.1.1.2.1.4";
		static string hePsOutputCurrent = ".1.3.6.1.4.1.5591.1.11.2.2.1.1.2.1.3";
		static string hePsOutputPower = ".1.3.6.1.4.1.5591.1.11.2.2.1.1.2.1.4";
		static string heOpRxOutputRFLevel = ".1.3.6.1.4.1.5591.1.11.1.2.1.1.2.1.33";
		static string heOpRxOutputRFLevelPrevail = ".1.3.6.1.4.1.5591.1.11.1.2.1.1.2.1.101";
		static string heOpTxLaserTemp = ".1.3.6.1.4.1.5591.1.11.1.1.1.1.3.1.2";
		static string heOpTxLaserBiasCurrent = ".1.3.6.1.4.1.5591.1.11.1.1.1.1.3.1.3";
		static string heOpTxLaserOutputPower = ".1.3.6.1.4.1.5591.1.11.1.1.1.1.3.1.4";
		static string heOpTxLaserTECCurrent = ".1.3.6.1.4.1.5591.1.11.1.1.1.1.3.1.5";
		static string heOpAmpInputPower = ".1.3.6.1.4.1.5591.1.11.1.3.1.1.2.1.2";
		static string heOpAmpLaserTemp = ".1.3.6.1.4.1.5591.1.11.1.3.1.1.3.1.2";
		static string heOpAmpLaserBiasCurrent = ".1.3.6.1.4.1.5591.1.11.1.3.1.1.3.1.3";
		static string heOpAmpLaserTECCurrent = ".1.3.6.1.4.1.5591.1.11.1.3.1.1.3.1.5";
		static string heOpAmpLaserOutputPower = ".1.3.6.1.4.1.5591.1.11.1.3.1.1.3.1.4";
		static string heOpAmpLaserType = ".1.3.6.1.4.1.5591.1.11.1.3.1.1.3.1.6";
		static string heOpAmpSetOpticalOutputPower = ".1.3.6.1.4.1.5591.1.11.1.3.1.1.4.1.2";
		static string heOpAmpOutputPower = ".1.3.6.1.4.1.5591.1.11.1.3.1.1.4.1.4";
		static string heOpAmpGainPerWavelength = ".1.3.6.1.4.1.5591.1.11.1.3.1.1.4.1.3";
		static string heOpAmpOutputGainType = ".1.3.6.1.4.1.5591.1.11.1.3.1.1.4.1.5";
		static string heOpTxInputRFPower = ".1.3.6.1.4.1.5591.1.11.1.1.1.1.2.1.2";
		static string heOpTxInputModulatorBias = ".1.3.6.1.4.1.5591.1.11.1.1.1.1.2.1.3";
		/// <summary>
		/// This, heOpTxInputModulationMode and heOpTxInputRFStatus are public, unlike the other
		/// OIDs here, so other classes can read them directly; none of the three gets an entry in
		/// paramNamesHash.
		/// </summary>
		public static string heOpTxInputAGCMode = ".1.3.6.1.4.1.5591.1.11.1.1.1.1.2.1.4";
		public static string heOpTxInputModulationMode = ".1.3.6.1.4.1.5591.1.11.1.1.1.1.2.1.5";
		static string heOpRxOutputRFPadLevel = ".1.3.6.1.4.1.5591.1.11.1.2.1.1.2.1.5";
		public static string heOpTxInputRFStatus = ".1.3.6.1.4.1.5591.1.11.1.1.1.1.2.1.7";
		static string heOpTxInputRFPowerDbuv = ".1.3.6.1.4.1.5591.1.11.1.1.1.1.2.1.101";
		static string heOpTxInputRFAGCOffset = ".1.3.6.1.4.1.5591.1.11.1.1.1.1.2.1.102";
		static string heOpTxInputRFMGCAtt = ".1.3.6.1.4.1.5591.1.11.1.1.1.1.2.1.103";
		static string heOpTxInputOptPower = ".1.3.6.1.4.1.5591.1.11.1.1.1.1.2.1.104";

		static string heOpTxLaserOutputPowerAfterAtt = ".1.3.6.1.4.1.5591.1.11.1.1.1.1.3.1.103";
		static string heOpSwitchInputOpticalLevel = ".1.3.6.1.4.1.5591.1.11.1.4.1.1.2.1.2";
		static string heRFSwitchInputRFLevel = ".1.3.6.1.4.1.5591.1.11.4.2.1.1.2.1.2";
		static string heRFAmpOutputLevel = ".1.3.6.1.4.1.5591.1.11.4.1.1.1.2.1.3";

		/// <summary>
		/// Hashtable.Add throws ArgumentException on a repeated key, so every key added here must
		/// stay distinct; the table is new on each call, so earlier constructions never cause a
		/// clash.
		/// </summary>
		public trapData()
		{
			paramNamesHash = new System.Collections.Hashtable();
			// Entries use two constructor forms: this three-argument one passes a label, the OID
			// and the paramInfor, while the four-argument form from the next entry also passes a
			// name string ahead of the label. The first paramInfor argument is true in every
			// entry.
			nojuParmsTableRow nojuBox = new nojuParmsTableRow("模块温度",heCommonTemperature,new paramInfor(true,0.1f,"F1","℃"));
			paramNamesHash.Add("heCommonTemperature",nojuBox);

			nojuBox = new nojuParmsTableRow("hePsOutputVoltage","输出电压",hePsOutputVoltage,new paramInfor(true,0.1f,"F1","V"));
			paramNamesHash.Add("hePsOutputVoltage",nojuBox);

			nojuBox = new nojuParmsTableRow("heOpRxInputPower","光接收机输入光功率",heOpRxInputPower,new paramInfor(true,0.1f,"F1","dBm"));
			paramNamesHash.Add("heOpRxInputPower",nojuBox);

			nojuBox = new nojuParmsTableRow("光接收机RF输出电平",heOpRxOutputRFLevel,new paramInfor(true,0.1f,"F1","dBuV"));
			paramNamesHash.Add("heOpRxOutputRFLevel",nojuBox);		

			nojuBox = new nojuParmsTableRow("heOpRxOutputPower","RF输出电平",heOpRxOutputPower,new paramInfor(true,0.1f,"F1","dBuV"));
			// nojuBox is reused for each entry, so offset must be set between creating this row
			// and creating the next one, or it lands on the wrong entry. Only four entries set
			// offset: 1087 here and for heOpTxInputRFPower, 600 for the two RF level entries at
			// the end; the rest keep the row's default.
			nojuBox.offset=1087;
			paramNamesHash.Add("heOpRxOutputPower",nojuBox);							

			nojuBox = new nojuParmsTableRow("heOpTxLaserTemp","光发射机激光器温度",heOpTxLaserTemp,new paramInfor(true,0.1f,"F1","℃"));
			paramNamesHash.Add("heOpTxLaserTemp",nojuBox);

			// Entries in mA pass 1.0f where most others pass 0.1f, while the format stays "F1",
			// which in .NET numeric formatting means one decimal place.
			nojuBox = new nojuParmsTableRow("heOpTxLaserBiasCurrent","光发射机偏置电流",heOpTxLaserBiasCurrent,new paramInfor(true,1.0f,"F1","mA"));
			paramNamesHash.Add("heOpTxLaserBiasCurrent",nojuBox);

			nojuBox = new nojuParmsTableRow("heOpTxLaserOutputPower","光发射机输出功率",heOpTxLaserOutputPower,new paramInfor(true,0.1f,"F1","dBm"));
			paramNamesHash.Add("heOpTxLaserOutputPower",nojuBox);

			nojuBox = new nojuParmsTableRow("heOpTxLaserTECCurrent","光发射机制冷电流",heOpTxLaserTECCurrent,new paramInfor(true,1.0f,"F1","mA"));
			paramNamesHash.Add("heOpTxLaserTECCurrent",nojuBox);

			nojuBox = new nojuParmsTableRow("heOpAmpInputPower","EDFA输入光功率",heOpAmpInputPower,new paramInfor(true,0.1f,"F1","dBm"));
			paramNamesHash.Add("heOpAmpInputPower",nojuBox);

			nojuBox = new nojuParmsTableRow("heOpAmpLaserTemp","EDFA激光器温度",heOpAmpLaserTemp,new paramInfor(true,0.1f,"F1","℃"));
			paramNamesHash.Add("heOpAmpLaserTemp",nojuBox);

			nojuBox = new nojuParmsTableRow("heOpAmpLaserBiasCurrent","EDFA偏置电流",heOpAmpLaserBiasCurrent,new paramInfor(true,1.0f,"F1","mA"));
			paramNamesHash.Add("heOpAmpLaserBiasCurrent",nojuBox);

			nojuBox = new nojuParmsTableRow("heOpAmpLaserTECCurrent","EDFA制冷电流",heOpAmpLaserTECCurrent,new paramInfor(true,1.0f,"F1","mA"));
			paramNamesHash.Add("heOpAmpLaserTECCurrent",nojuBox);

			nojuBox = new nojuParmsTableRow("EDFA输出功率设置",heOpAmpSetOpticalOutputPower,new paramInfor(true,0.1f,"F1","dBm"));
			paramNamesHash.Add("heOpAmpSetOpticalOutputPower",nojuBox);

			nojuBox = new nojuParmsTableRow("heOpAmpOutputPower","EDFA输出光功率",heOpAmpOutputPower,new paramInfor(true,0.1f,"F1","dBm"));
			paramNamesHash.Add("heOpAmpOutputPower",nojuBox);

			nojuBox = new nojuParmsTableRow("heOpTxInputRFPower","RF输入电平",heOpTxInputRFPower,new paramInfor(true,0.1f,"F1","dBuV"));
			nojuBox.offset=1087;
			paramNamesHash.Add("heOpTxInputRFPower",nojuBox);

			nojuBox = new nojuParmsTableRow("光发射机偏置电流",heOpTxInputModulatorBias,new paramInfor(true,1.0f,"F1","mA"));
			paramNamesHash.Add("heOpTxInputModulatorBias",nojuBox);

			// Here the label argument repeats the key instead of giving a separate label, as in
			// the next three entries and heOpRxOutputRFLevelPrevail.
			nojuBox = new nojuParmsTableRow("heOpRxOutputRFPadLevel",heOpRxOutputRFPadLevel,new paramInfor(true,0.1f,"F1","dB"));
			paramNamesHash.Add("heOpRxOutputRFPadLevel",nojuBox);

			nojuBox = new nojuParmsTableRow("heOpTxInputRFPowerDbuv",heOpTxInputRFPowerDbuv,new paramInfor(true,0.1f,"F1","dBuV"));
			paramNamesHash.Add("heOpTxInputRFPowerDbuv",nojuBox);

			// This entry and the next pass "F0", the .NET format for no decimal places, while
			// every other entry passes "F1".
			nojuBox = new nojuParmsTableRow("heOpTxInputRFAGCOffset",heOpTxInputRFAGCOffset,new paramInfor(true,0.1f,"F0","dB"));
			paramNamesHash.Add("heOpTxInputRFAGCOffset",nojuBox);

			nojuBox = new nojuParmsTableRow("heOpTxInputRFMGCAtt",heOpTxInputRFMGCAtt,new paramInfor(true,0.1f,"F0","dB"));
			paramNamesHash.Add("heOpTxInputRFMGCAtt",nojuBox);

			nojuBox = new nojuParmsTableRow("heOpTxInputOptPower","插播输入光功率",heOpTxInputOptPower,new paramInfor(true,0.1f,"F1","dBm"));
			paramNamesHash.Add("heOpTxInputOptPower",nojuBox);

			nojuBox = new nojuParmsTableRow("heOpTxLaserOutputPowerAfterAtt","衰减后光功率",heOpTxLaserOutputPowerAfterAtt,new paramInfor(true,0.1f,"F1","dBm"));
			paramNamesHash.Add("heOpTxLaserOutputPowerAfterAtt",nojuBox);

			nojuBox = new nojuParmsTableRow("heOpRxOutputRFLevelPrevail",heOpRxOutputRFLevelPrevail,new paramInfor(true,0.1f,"F1","dBuV"));
			paramNamesHash.Add("heOpRxOutputRFLevelPrevail",nojuBox);

			nojuBox = new nojuParmsTableRow("heOpSwitchInputOpticalLevel","光切换开关输入光功率",heOpSwitchInputOpticalLevel,new paramInfor(true,0.1f,"F1","dBm"));
			paramNamesHash.Add("heOpSwitchInputOpticalLevel",nojuBox);

			nojuBox = new nojuParmsTableRow("heRFSwitchInputRFLevel","射频开关输入电平",heRFSwitchInputRFLevel,new paramInfor(true,0.1f,"F1","dBuV"));
			// Offset 600 is shared with heRFAmpOutputLevel below; both are dBuV entries whose OIDs
			// fall under the same ...5591.1.11.4 branch.
			nojuBox.offset = 600;
			paramNamesHash.Add("heRFSwitchInputRFLevel",nojuBox);

			nojuBox = new nojuParmsTableRow("heRFAmpOutputLevel","前置放大器输出电平",heRFAmpOutputLevel,new paramInfor(true,0.1f,"F1","dBuV"));
			nojuBox.offset = 600;
			// Last of the 27 Add calls; adding a parameter means declaring its OID field above and
			// following the same sequence of creating the row, optionally setting offset, then
			// calling Add.
			paramNamesHash.Add("heRFAmpOutputLevel",nojuBox);
		}
	}
}
