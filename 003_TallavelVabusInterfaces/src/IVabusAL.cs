/*
 * Declares baud rate choices and the access-layer contract: telegrams go out as raw bytes or as
 * destination, function, source and info, replies are awaited for a given number of milliseconds,
 * and incoming telegrams also arrive through ReceiveTelegramme.
 */
using System;

using Tallavel.Vabus;

namespace Tallavel.Vabus.Interfaces
{
    public enum BaudrateEnum : int
    {
        /// <summary>
        /// Each member holds the rate number itself, so (int)Standard is 9600; the two 9600 aliases
        /// compare equal to Standard.
        /// </summary>
        Standard = 9600,
        Fast = 19200,
        Baudrate9600 = Standard,
        Baud9600 = Standard,
        /// <summary>
        /// Not set; VabusAL replaces it by 9600.
        /// </summary>
        Baudrate0 = 0
    }

    public interface IVabusAL
    {
        #region Properties
        int PCAddress { get; set; }
        bool PCAnswerMode { get; set; }

        BaudrateEnum Baudrate { get; set; }

        bool UseEventMode { get; set; }
        #endregion

        #region Methods

        UInt16 Init(string values);
        bool Close();

        SendTelegramReturn SendTelegram(byte[] info);

        SendTelegramReturn SendTelegram(byte Destination, byte Function, byte Source, byte[] Infos);


        SendAndReceiveReturn SendAndWaitForReceive(byte[] Telebytes, int msWaitTime);

        ReceiveTelegrammeEventArgs WaitForReceive(int msWaitTime);

        #endregion
        event ReceiveTelegrammeEventHandler ReceiveTelegramme;

    }
}
