/*This file contains all declared constants for the vareiousTypes of addresses, commands and returnvalues.
 */
using System.Linq;

namespace Tallavel.Vabus
{
    /// <summary>
    /// The adress byte contents all adress informations. 
    /// This value defines the recipient's and also sender's address.
    /// </summary>
    public enum VabusAddress : byte
    {
        /// <summary>
        /// The FPM group. This address can not be used to send commands, but will be used in SystemCheck as result for all FPMs checked.
        /// </summary>
        FpmGroup = 0xCF,
        /// <summary>
        /// Thsi is the address that is normaly used as PC telegramm sender. But that can also range from 0..254.
        /// </summary>
        PC = 0xF0,       
        /// <summary>
        /// Not used currently.
        /// </summary>
        MonitorPc = 0xF1,
        /// <summary>
        /// Telegramms that should reach every unit, could send to address 0xFF. 
        /// </summary>
        Broadcast = 0xFF
    }

    /// <summary>
    /// Function codes carried in the function byte of a telegram; requests run 0x01..0x09, replies
    /// from 0x10 on.
    /// </summary>
    public enum VabusFunctions : byte
    {
        /// <summary>
        /// this command is very poweful. It can be used to reset the vario address of a device independend from the protocol...
        /// It is a kind of universal command that is reacpted from all units independend to its vario address and protocol implementation. 
        /// However there are some special conditions....
        /// </summary>
        Reset = 0x01,
        /// <summary>
        /// Asks the device for required informations like units address, connection state, 
        /// unread memory sectors or errors detected in the systemcheck....
        /// </summary>
        GetInfos = 0x02,
        /// <summary>
        /// This command starts a *NEW* read request. Please attention, because there is no new request  
        /// needed in case of last request has been accepted by device - or the device did not answer at all...
        /// </summary>
        ReadDataFromAddress = 0x03,
        /// <summary>
        /// This command starts a *NEW* write request. Please attention, because there is no new request  
        /// needed in case of last request has been accepted by device - or the device did not answer at all...
        /// </summary>
        WriteDataToAddress = 0x04,
        /// <summary>
        /// this command deletes one or more memory sectors completely. After the last reset it will be required to write the 
        /// main controll data (SwitchNo. etc.) in an FPM or the shaft address in a shaft module.
        /// </summary>
        DeleteMemorySector = 0x05,
        DoSystemcheck = 0x06,
        StartConfiguration = 0x07,
        StopConfiguration = 0x08,
        /// <summary>
        /// Note! This command should be used with handle with care, it resets all sectors of the addressed unit to its firmware state...
        /// </summary>
        ResetToDelivery = 0x09,
        StatusInfos = 0x10,
        DataReply = 0x11,
        SystemCheckData = 0x12,
        WriteDeleteMemReply = 0x1D,
        ActivateTransMode = 0x2E,
        /// <summary>
        /// 0xFF is the same byte as the Broadcast address; here it only marks an unrecognised
        /// function.
        /// </summary>
        Unknown = 0xFF
    }

    /// <summary>
    /// The function codes under the names VabusTL uses; pcaddress is the PC sender address.
    /// </summary>
    public enum ProtocolFunctions : byte
    {
        ResetDevice = VabusFunctions.Reset,
        ReadDeviceDescriptor = VabusFunctions.GetInfos,
        ReadData = VabusFunctions.ReadDataFromAddress,
        WriteData = VabusFunctions.WriteDataToAddress,
        ReadDeviceDescriptorResponse = VabusFunctions.StatusInfos,
        ReadDataResponse = VabusFunctions.DataReply,
        DoSystemCheckResponse = VabusFunctions.SystemCheckData,
        pcaddress = VabusAddress.PC
    }

    /// <summary>
    /// Nonzero codes start at 0xF000, so Ok is the only value below it.
    /// </summary>
    public enum VabusOpenPortReturnValues : ushort
    {
        Ok = 0x0000,
        InvalidPort = 0xF001,
        PortJustOpened = 0xF002,
        InvalidSettings = 0xF003,
        NoInterfaceFound = 0xF005,
        UndefinedError = 0xF00F
    }




    public enum VabusTransmitAndWaitReturnValues : ushort
    {
        Ok = 0x0000,
        TransmitOrReceiveError = 0xF001
    }

    /// <summary>
    /// VabusTL's names for the SendAndWaitForReceive results.
    /// </summary>
    public enum VabusStatus : ushort
    {
        NO_ERROR = VabusTransmitAndWaitReturnValues.Ok,
        ERROR_WAIT_FOR_RECEIVE = VabusTransmitAndWaitReturnValues.TransmitOrReceiveError
    }

    /// <summary>
    /// Send and receive status of SendAndReceiveReturn; xFlagOK is the passed state.
    /// </summary>
    public enum xtrXFlags : ushort
    {
        xFlagOK = VabusTransmitAndWaitReturnValues.Ok
    }

    /// <summary>
    /// Result codes VabusTL reports in StatusChangedEventArgs, taken from the result enums below.
    /// </summary>
    public static class VabusErrorCode
    {
        public const int ERROR_NO_ERROR = (int)VabusReadDataReturnValues.Ok;
        public const int ERROR_SEND_TELEGRAM = (int)VabusReadDataReturnValues.AckError;
        public const int ERROR_INPUT_PARAMETER = (int)VabusReadDataReturnValues.InvalidParams;
        public const int ERROR_DEVICE_STATUS = (int)VabusReadDataBlockReturnValues.InvalidReadAddress;
        public const int ERROR_CRC_DATA_BLOCK = (int)VabusWriteDataBlockReturnValues.PartWriteError;
    }

    /// <summary>
    /// Here AnswerTimeOut is 0xF001 and AckError is 0xF002; compare by name, not by value order.
    /// </summary>
    public enum VabusReadDataReturnValues : ushort
    {
        Ok = 0x0000,
        AckError = 0xF002,
        AnswerTimeOut = 0xF001,
        InvalidParams = 0xF00F
    }

    /// <summary>
    /// Block results add InvalidReadAddress and PartReadError, where a part of the block failed.
    /// </summary>
    public enum VabusReadDataBlockReturnValues : ushort
    {
        Ok = 0x0000,
        InvalidReadAddress = 0xF00E,
        PartReadError = 0xF003,
        InvalidParams = 0xF00F
    }

    public enum VabusWriteDataReturnValues : ushort
    {
        Ok = 0x0000,
        AckError = 0xF002,
        AnswerTimeOut = 0xF001,
        InvalidParams = 0xF00F
    }

    public enum VabusWriteDataBlockReturnValues : ushort
    {
        Ok = 0x0000,
        InvalidWriteAddress = 0xF00E,
        PartWriteError = 0xF003,
        InvalidParams = 0xF00F
    }

    /// <summary>
    /// Byte limits per single request: at most 16 data bytes and 8 address bytes, so larger blocks
    /// must be split into parts.
    /// </summary>
    public enum VabusLayerDefinitions: ushort
    {
        MaximumReadDataLength = 0x0010,
        MaximumWriteDataLength = 0x0010,
        MaximumWriteAddressLength = 0x0008,
        MaximumReadAddressLength = 0x0008
    }
}
