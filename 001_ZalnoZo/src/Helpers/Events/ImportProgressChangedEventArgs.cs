using System;

namespace ZalnoZo.Helpers.Events
{
    /// <summary>
    /// Der Abschnitt des Imports, der gerade eingelesen wurde
    /// </summary>
    public enum ImportProgress
    {
        DeviceList,
        EcData,
        FpmData,
        RcData,
        DrmSettings,
        RcEntries,
        EcElmData,
        EcComData,
        EcFpmData
    }

    /// <summary>
    /// Übermittelt den Listeners des ImportControllers den eingelesenen Abschnitt
    /// </summary>
    public class ImportProgressChangedEventArgs : EventArgs
    {
        public ImportProgressChangedEventArgs(ImportProgress progress, bool isCancelled)
        {
            this.Progress = progress;
            this.IsCancelled = isCancelled;
        }

        public ImportProgress Progress { get; private set; }

        public bool IsCancelled { get; private set; }
    }
}
