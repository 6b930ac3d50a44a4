/*
 * Defines the status codes for received and sent telegrams and the delegate for the receive event.
 * 0x06 and 0x15 are answer codes in both enums, and the 0xF0xx error numbers overlap, so 0xF001
 * means nothing received on one side and no answer received on the other.
 */
using Tallavel.Vabus;

namespace Tallavel.Vabus.Interfaces
{
    public delegate void ReceiveTelegrammeEventHandler(object sender, ReceiveTelegrammeEventArgs e);
    
    public enum ReceiveTelegramStatusEventValues: ushort
    {
        TelegramAnswerBroadcast = 0x0000,
        TelegramAnswerPositivReceived = 0x06,
        /// <summary>
        /// A telegram has been received (the driver reports status 6).
        /// </summary>
        Ok = TelegramAnswerPositivReceived,
        TelegramAnswerNegativReceived = 0x15,
        TelegramNothingReceived = 0xF001,
        TelegramAnswerUnknownReceived = 0xF002,
        TelegramAnswerTimedOut = 0xF003,
        TelegramLengthOverflow = 0xF004,
        TelegramChecksumError = 0xFF00


    }

    public enum SendTelegramStatusValues : ushort
    {
        BroadcastTelegramSent = 0x0000,
        TargetTelegramSentPositiv = 0x06,
        TargetTelegramSentNegativ = 0x15,
        NoAnswerReceived = 0xF001,
        NoAcknowledgmentReceived = 0xF002,
        NoConnectionEstablished = 0xF003,
        TransmitterBusy = 0xF004,
        TransmittingError = 0xF005,
        UndefinedError = 0xF00F


    }

    /// <summary>
    /// The two send statuses that count as sent: broadcast (0) and acknowledged by the target (6).
    /// </summary>
    public enum SendTelegramReturnValues : ushort
    {
        /// <summary>
        /// Members copy their numbers from SendTelegramStatusValues, so casting
        /// BroadcastTelegramSent to this enum yields SENDING_TELEGRAM_OK.
        /// </summary>
        SENDING_TELEGRAM_OK = SendTelegramStatusValues.BroadcastTelegramSent,
        SENDING_TELEGRAM_NOT_VERIFIED = SendTelegramStatusValues.TargetTelegramSentPositiv
    }
}
