namespace Tallavel.Vabus.Interfaces
{
    /// <summary>
    /// the event handler for all events, needs... 
    /// </summary>
    /// <param name="sender">the sender class. Normally be the class instance implements the interface</param>
    /// <param name="e">the eventargs contening the event data containing the result code of the operation</param>
    public delegate void StatusChangedEventHandler(object sender, StatusChangedEventArgs e);    // Declare the StatusChanged event delegate

    /// <summary>
    /// the event handler for progresschanged events, needs... 
    /// </summary>
    /// <param name="sender">the sender class. Normally be the class instance implements the interface</param>
    /// <param name="e">the eventargs contening the event data containing the actual progressstate in percent and if useable the actual position in datablock</param>
    public delegate void ProgressChangedEventHandler(object sender, ProgressVChangedEventArgs e);

    /// <summary>
    /// This interface is intended to be used with serial communication installations. It is base interface for accessing systems like video via network, indoor stations or system controllers. The basic component consists in different classes. With these components one or more serial communication interfaces will be available. Each interface will have its own available vario addresses. The first unit is also the "master" unit and has a special task to make the addresses unique. With this component the basic low level communication will be handled. Within other applications or libraries this component will be used as the low level interface to communicate with the devices.
    /// </summary>
    public interface IVabusTL
    {
        #region Properties

        /// <summary>
        /// Filled by ReadData; its content is valid only after ReadDataResultEvent reports success.
        /// </summary>
        byte[] ReadDataValues {get;set;}

        /// <summary>
        /// Filled by ReadDataBlock after the block has been split into 16-byte parts and put back
        /// together.
        /// </summary>
        byte[] ReadDataBlockValues { get; set; }
        
        /// <summary>
        /// Raw result code of the last operation, using the 0xF0xx values from the return value
        /// enums.
        /// </summary>
        ushort ErrorCode { get; set; }

        string[] DeviceStatus { get; set; }

        /// <summary>
        /// Filled after DoSystemCheck; FPM results may be reported under the FpmGroup address.
        /// </summary>
        byte[] SystemCheckStatus { get; set; }

        /// <summary>
        /// this defines the time (in 0,1 second) that one device should answer at least. if there is no answer after that time the Call will be aborted...
        ///</summary>
        byte MaximumWaitTimeForRequest { get; set; }

        /// <summary>
        /// this defines the time (in 0,1 second) that one device should answer at least. if there is no answer after that time the Call will be aborted...
        ///</summary>
        byte MaxWaitTimeForBroadcastRequest { get; set; }

        /// <summary>
        /// how may times one telegramm should be sent again if no answer has been received...
        /// </summary>
        byte MaxRetryValue { get; set; }


        #endregion


        #region Methods
        /// <summary>
        /// opens the requested port and initialize all required resources...
        /// </summary>
        /// <param name="values">the port descriptor - allowed values should be COM1..n</param>
        /// <remarks>
        /// Many devices will not be capable to work with this value, since the defined setting is outside the norm characteristics.
        /// If the proper interface should be used both -1 and -3 in settings string should be changed to the correct standard value instead. 
        /// Otherwise the port could not be initialized.</remarks>
        ushort Open(string values);

        /// <summary>
        /// Releases the port opened by Open.
        /// </summary>
        bool Close();

        /// <summary>
        /// Every device could get its address via Init command. On some special system constellations this is required.... 
        /// </summary>
        /// <param name="Address"></param>
        /// <returns></returns>
        bool ResetAddress(byte Address);


        /// <summary>
        /// The result comes back through StatusOfAddressResultEvent, not as a return value.
        /// </summary>
        void GetStatusOfAddress(byte Address);
        void GetStatusOfAddress(byte Address, byte Infobyte);


        /// <summary>
        /// Address bytes may not exceed MaximumReadAddressLength; the outcome is reported through
        /// ReadDataResultEvent.
        /// </summary>
        void ReadData(byte VarioUnitAddress, byte[] Address);


        /// <summary>
        /// DataBlockSize may be larger than 16 bytes; it is read in parts, with progress on
        /// ReadDataBlockProgressEvent.
        /// </summary>
        void ReadDataBlock(byte VarioUnitAddress, byte[] Address, uint DataBlockSize);
        /// <summary>
        /// PartWaitTime is the pause allowed for each part of the block.
        /// </summary>
        void ReadDataBlock(byte VarioUnitAddress, byte[] Address, uint DataBlockSize, int PartWaitTime);


        /// <summary>
        /// DataToWrite may not exceed MaximumWriteDataLength of 16 bytes; larger data needs
        /// WriteDataBlock.
        /// </summary>
        void WriteData(byte VarioUnitAddress, byte[] Address, byte[] DataToWrite);


        /// <summary>
        /// Writes in parts of at most 16 bytes, reporting progress and then
        /// WriteDataBlockResultEvent.
        /// </summary>
        void WriteDataBlock(byte VarioUnitAddress, byte[] Address, byte[] DataToWrite);
         void WriteDataBlock(byte VarioUnitAddress, byte[] Address, byte[] DataToWrite, int PartWaitTime);



        /// <summary>
        /// Each byte of MemorySectors names one sector to delete.
        /// </summary>
        void DeleteMemory(byte VarioUnitAddress, byte[] MemorySectors);

        void DoSystemCheck(byte VarioUnitAddress, byte SystemCheckType);

        /// <summary>
        /// Returns true when the unit has entered configuration mode.
        /// </summary>
        bool StartConfigurationMode(byte VarioUnitAddress);

        bool StopConfigurationMode(byte VarioUnitAddress);

        /// <summary>
        /// Resets every sector of the unit to its firmware state, like ResetToDelivery.
        /// </summary>
        void ActivateDeliveryConfiguration(byte VarioUnitAddress);

        /// <summary>
        /// StartStop true switches transparent mode on, false switches it off.
        /// </summary>
        bool ActivateTransparentMode(byte VarioUnitAddress, bool StartStop);

        #endregion

        #region Events

        //declare all events
        event StatusChangedEventHandler StatusOfAddressResultEvent;
        /// <summary>
        /// Results come back as StatusChangedEventArgs.Result, to be matched against the matching
        /// return value enum.
        /// </summary>
        event StatusChangedEventHandler ReadDataBlockResultEvent;
        event StatusChangedEventHandler WriteDataBlockResultEvent;
        event StatusChangedEventHandler ReadDataResultEvent;
        event StatusChangedEventHandler WriteDataResultEvent;
        event StatusChangedEventHandler DeleteMemoryResultEvent;
        event StatusChangedEventHandler SystemCheckResultEvent;
        event StatusChangedEventHandler ActivateDeliveryConfigurationResultEvent;
        /// <summary>
        /// Progress of a broadcast status request.
        /// </summary>
        event ProgressChangedEventHandler StatusOfBroadcastProgressEvent;
        event ProgressChangedEventHandler ReadDataBlockProgressEvent;
        event ProgressChangedEventHandler WriteDataBlockProgressEvent;
        event System.EventHandler StdEvent;

        #endregion
    }
}
