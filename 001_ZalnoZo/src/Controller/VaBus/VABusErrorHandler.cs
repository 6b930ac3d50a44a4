/*
 * Obsolete handler that keeps a VABusController, a BGWorkerDataPassModel and an error number from
 * its constructor; its only method returns false in every case.
 */
using System;
using System.Data.SqlClient;
using System.Windows;
using ZalnoZo.ViewModel;
using ZalnoZo.Controller.VaBus.HelferDatenModels;

namespace ZalnoZo.Controller.VaBus
{
    /// <summary>
    /// Klasse zur behandlung  von false programmierten Geräten ( Fehlerwert 12:startAddrOfWrite.gegebene globale Adresse nicht gefunden )
    /// </summary>
    [Obsolete]
    class VABusErrorHandler
    {
        private VABusController VaController;
        private BGWorkerDataPassModel passdata;
        /// <summary>
        /// Holds -1 only until the constructor assigns the given number.
        /// </summary>
        private int errorNumber = -1;

        public VABusErrorHandler(VABusController VaController, BGWorkerDataPassModel passdata, int errorNumber)
        {
            this.VaController = VaController;
            this.passdata = passdata;
            this.errorNumber = errorNumber;
        }

        /// <summary>
        /// Returns false whatever the stored values are.
        /// </summary>
        public bool resetDRMafterProgrammingFailed()
        {
            bool ret = false;
            return ret;
        }

    }
}
