namespace quarania.hfc.BaseLog
{
    public enum TrapLogTypes
    {
        GenericInfor = 0,
        HfcColdStart=1,
        HfcWarmStart = 2,
        TestOnline = 3,
        /// <summary>
        /// Members from here on get implicit values counting up from 4. The log database stores
        /// these values, so inserting or reordering members changes what stored rows read back as.
        /// </summary>
        HfcAlarmEventNormal,
        HfcAlarmEventHi,
        HfcAlarmEventLo,
        HfcAlarmEventHiHi,
        HfcAlarmEventLoLo,
        HfcAlarmEventMajor,
        TestOffline,
        Default,

        /// <summary>
        /// Members after Default are also numbered implicitly, so new members should go at the end
        /// to keep existing values.
        /// </summary>
        GenericTrap,
        HfcAlarmEventMinor,
        WosTrapRestart,
        WosTrapDeviceUp,
        WosTrapDeviceDown,

        TestHfcTypeChanged,
        HfcOptSwitch,
        WosTrapDeviceEvent,
        WosTrapDeviceNormal,
        WosTrapDeviceEventLo
    }

    public enum OperLogTypes : int
    {
        /// <summary>
        /// These values are set explicitly and run from 0 to 31. Keep existing numbers unchanged
        /// when adding new operations.
        /// </summary>
        Unknown = 0,
        //System
        StartSystem=1,
        ExitSystem=2,

        Login=3,
        Logout=4,

        //User
        DeleteUser=5,
        EditUser=6,
        AddUser=7,

        BackupOperLog=8,
        BackupTrapLog=9,

        //General
        SearchDevice=10,
        CreateUserGroup=11,
        RenameUserGroup=12,
        DeleteUserGroup=13,
        MoveUserGroup=14,

        CreateDevice=15,
        RenameDevice=16,
        DeleteDevice=17,
        MoveDevice=18,

        RegisterDevice=19,
        SetRoCommunity=20,
        SetRwCommunity=21,
        ChangIPAddress=22,

        //DeviceInfo
        SetDeviceParam=23,
        BackupParamShelf=24,
        RestoreParamShelf=25,
        NTP_Sync=26,

        //AlarmMgnmt
        Acknowledge=27,
        ClearAcknowledge=28,
        ClearAllAcknowledge=29,
        SetSystemSounder=30,

        //MsgConfiguration
        SetMsgConfig=31
    }
}
