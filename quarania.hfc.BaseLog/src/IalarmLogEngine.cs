/*
 * Declares the contracts around trap alarms: an engine that builds and records trap rows and runs
 * thread-pool work, a sender of short messages for a device address and trap type, and a listener
 * told of new, treated or pending traps and of new operation logs.
 */
using System;
using System.Collections.Generic;

namespace quarania.hfc.BaseLog
{
    public interface IalarmLogEngine
    {
        NlogType.nojuTrapLogTableRow insertTrapLog(TrapLogTypes type, string addr, string neName, string content, DateTime time);
        NlogType.nojuTrapLogTableRow insertTrapLog(TrapLogTypes type, string addr, string neName, string content, DateTime time, string paramName, int slotIndex);

        void setMsgSender(ImsgSender imsgSender);
        /// <summary>
        /// Takes a single object argument, so it fits the WaitCallback shape that
        /// ThreadPool.QueueUserWorkItem accepts; the two numbered variants below have the same
        /// shape.
        /// </summary>
        void ThreadPoolCallback(Object threadContext);

        bool getIsNoWarns();

        #region DbPeocessNode

        void ThreadPoolCallback2(Object threadContext);

        #endregion

        #region DbOperationNode

        void ThreadPoolCallback3(Object threadContext);

        #endregion


        Queue<NlogType.nojuTrapLogTableRow> withUndoTrapsDevs();
    }

    public interface ImsgSender
    {
        void SendShortMessage(string addr, TrapLogTypes type, string paramName);
    }

    public interface ItrapNotify
    {
        void appendTRAP(Queue<NlogType.nojuTrapLogTableRow> withUndoTrapsDevs);

        /// <summary>
        /// 处理某条TRAP
        /// </summary>
        /// <param name="deledTrap"></param>
        void TreatedTrap(NlogType.nojuTrapLogTableRow deledTrap);

        void appendOneTrap(NlogType.nojuTrapLogTableRow newTrap);
        void appendOneOperLog(NlogType.nojuOperLogTableRow newTrap);
    }


}
