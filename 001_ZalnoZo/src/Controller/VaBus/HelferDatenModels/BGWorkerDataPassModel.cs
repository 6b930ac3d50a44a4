/*
 * Carries the parameters for one background worker run: the kind of method to execute, fixed at
 * construction, plus the device, device lists, integer and string arrays and file name that method
 * may need.
 */
using System;
using System.Collections.Generic;
using ZalnoZo.Data;
using ZalnoZo.Helpers;

namespace ZalnoZo.Controller.VaBus.HelferDatenModels
{
    /// <summary>
    /// Diese Klasse dient als transportobjekt für parameter an den BGWorker
    /// </summary>
    public class BGWorkerDataPassModel
    {
        /// <summary>
        /// All fields start as empty strings, empty lists or zero-length arrays, so a reader finds
        /// no null unless a setter stores one.
        /// </summary>
        private String RCGerät = "";
        private Globals.DRMGeräte _drmGerät;
        private List<Globals.DRMGeräte> _drmGeräte = new List<Globals.DRMGeräte>();

        private Globals.FPMGeräte _fpmGerät;
        private List<Globals.FPMGeräte> _fpmGeräte = new List<Globals.FPMGeräte>();

        private Int32[] intArrayToTransFer = new Int32[0];
        private String[] stringArrayToTransFer = new String[0];
        private String fileName = "";
        private Globals.GBMethodType _methodenfunktion;
        


        /// <summary>
        /// The method type is the only value the constructor needs; every other member keeps its
        /// empty default until set.
        /// </summary>
        public BGWorkerDataPassModel(Globals.GBMethodType methode)
        {
            _methodenfunktion = methode;
        }

        public String RCGerät1
        {
            get { return RCGerät; }
            set { RCGerät = value; }
        }

        public Globals.DRMGeräte DRMGerätLesen
        {
            get { return _drmGerät; }
            set { _drmGerät = value; }
        }
        public Globals.FPMGeräte FPMGerätLesenOrderSchreiben
        {
            get { return _fpmGerät; }
            set { _fpmGerät = value; }
        }
        /// <summary>
        /// The setters store the given list reference rather than a copy, so caller and model share
        /// the same list object afterwards.
        /// </summary>
        public List<Globals.DRMGeräte> DRMGeräteSchreiben
        {
            get { return _drmGeräte; }
            set { _drmGeräte = value; }
        }
        public List<Globals.FPMGeräte> FPMGeräteSchreiben
        {
            get { return _fpmGeräte; }
            set { _fpmGeräte = value; }
        }

        public Int32[] IntArrayToTransFer
        {
            get { return intArrayToTransFer; }
            set { intArrayToTransFer = value; }
        }
        public String[] StringArrayToTransFer
        {
            get { return stringArrayToTransFer; }
            set { stringArrayToTransFer = value; }
        }

        public String FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// Also has a setter, so the value given to the constructor can be replaced later.
        /// </summary>
        public Globals.GBMethodType Methodenfunktion
        {
            get { return _methodenfunktion; }
            set { _methodenfunktion = value; }
        }
    }
}
