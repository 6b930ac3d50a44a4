namespace Tallavel.Vabus.Interfaces
{
    /// <summary>
    /// Same numeric values as VabusOpenPortReturnValues, so codes can be compared across both.
    /// </summary>
    public enum InitReturnValues: ushort
    {
        /// <summary>
        /// initialisation completed without errors. Because there is only one possible use of this
        /// return value it will be returned only from successful operations...
        /// </summary>
        Ok = 0x0000,
        /// <summary>
        /// the given port is not a valid COM port at all. PLease see also the constants for supported port.
        /// </summary>
        InvalidPort = 0xF001,
        /// <summary>
        /// the addressed port is opened succesfull.
        /// </summary>
        PortJustOpened = 0xF002,
        /// <summary>
        /// required communication settings of the port can not be set because the port is not capable to support them.
        /// </summary>
        InvalidSettings = 0xF003,
        /// <summary>
        /// the port is either not opened or currently an error in interface list could be detected.
        /// </summary>
        NoInterfaceFound = 0xF005,
        /// <summary>
        /// an unknown or unhandled error has been detected. To get more information detailed debugging should be used...
        /// </summary>
        UndefinedError = 0xF00F
    }
}
