/*
 * Enumerates device kinds, each with an explicit integer from 0 to 38 with no gaps, so a member's
 * number stays fixed if members are reordered; Unknown is 0, the value an uninitialized HFCTypes
 * field holds.
 */
namespace quarania.hfc.common
{
	/// <summary>
	/// Summary description for HFCTypes.
	/// </summary>
	public enum HFCTypes
	{
		Unknown=0,
		Wos2k8s=1,
		HfcEdfa=2,
		Trans1310=3,
		HfcOSW=4,
		HfcOptrv=5,
		HfcWorkstation=6,
		Wos3k10s=7,
		Hfc1550Trans=8,
		HfcOpticalReceiver=9,
		HfcMinWorkstation=10,
		HfcEnhanceMinWorkStation=11,
		HfcPR0WorkStation=12,
		HfcWorkStationWR8604HJ=13,
		HfcSTDWorkStation=14,
		HfcRFswitch=15,
		wa8200rp = 16,
		HfcFlyEdfa=17,
		SignalGenarator=18,
		RTL1550Transmitter=19,
		HfcWR1001JS=20,
		HfcPrevail1550Trans = 21,
		HfcWR1004SJL = 22,
		HfcRtnOpticalreceiver=23,
		HfcMinWorkstationJKQ1G1=24,
		ES26=25,
		CiscoEDFA=26,
		Cisco_64657T=27,
		wos4000=28,
		WR2G600R=29,
		ZBLEDFA=30,
		HfcWR1004SJLofHJS1G2=31,
		HfcOptrvFofChongqin=32,
		HfcWR1004SJLMLD1G4GD=33,
		WR1082_ONU=34,
		HfcEdfaWE_HD_SWITCH=35,
		STimer=36,
		PollingTag=37,
		WaterMarkTag=38
	};
}
