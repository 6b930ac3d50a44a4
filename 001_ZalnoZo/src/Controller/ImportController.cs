/*
 * Unpacks a zipped set of Access databases into a fixed folder under the temp path, lists the
 * customers and projects they hold, and copies one chosen project's settings into the project
 * models that projectmanager loads from XML. Callers drive this in three background steps, and
 * each step answers through an event. UncompressArchive fills archiveFiles (file name to extracted
 * path) and raises ArchiveUncompressed. RetrieveArchiveContent reads the master database and
 * raises ArchiveContentRetrieved. ImportSelectedProject reads the content database and the
 * language-specific RC database, raises ImportProgressChanged per stage and ImportCompleted at the
 * end. The steps must run in this order, because later ones look up paths in archiveFiles and the
 * contact person comes from the specialists list; the import stages share one OleDb connection
 * that each opens and closes itself, count caught failures in errorCounter and stop reading rows
 * once isCancelled is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ZalnoZo.DataAccess;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Model.Import;
using ZalnoZo.Model.Projektdaten;
using ZalnoZo.Model.Zutrittskontrolle.COM;
using ZalnoZo.Model.Zutrittskontrolle.EC;
using ZalnoZo.Model.Zutrittskontrolle.FMP;
using ZalnoZo.Model.Zutrittskontrolle.ELM;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Model.EC;
using ZalnoZo.Model.Rufkontrolle.DRM;
using ZalnoZo.Model.Rufkontrolle.RCDIM;
using ZalnoZo.ViewModel.Projekt;
using ZalnoZo.Helpers;
using ICSharpCode.SharpZipLib.Zip;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Model.Rufkontrolle;
using ZalnoZo.Helpers.Events;
using ZalnoZo.Resources;

namespace ZalnoZo.Controller
{
    /// <summary>
    /// Used through its single Instance; its fields carry state from one public call to the next,
    /// so archiveFiles and specialists always reflect the archive most recently unpacked and read.
    /// </summary>
    internal class ImportController
    {
        #region Constants
        /// <summary>
        /// Contains the name of the master database
        /// </summary>
        public const string MASTERDB = "vasiedle.mdb";
        /// <summary>
        /// Contains the name of the content database
        /// </summary>
        public const string CONTENTDB = "vakonf.mdb";
        /// <summary>
        /// Connection template for the ACE OLE DB provider; the {0} placeholder takes the path of a
        /// database file.
        /// </summary>
        public const string ACESTRING = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Persist Security Info=False";
        /// <summary>
        /// Connection template for the Jet 4.0 provider that reads .mdb files; every connection
        /// opened in this class is built from it with string.Format, which puts the extracted path
        /// from archiveFiles after Data Source=.
        /// </summary>
        public const string JETSTRING = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};User Id=admin;Password=;";
        #endregion
        #region Singleton Fields
        /// <summary>
        /// Lock object and instance of the singleton.
        /// </summary>
        private static object bolt = new object();
        /// <summary>
        /// Created lazily by Instance under a double-checked lock on bolt.
        /// </summary>
        private static ImportController instance = null;
        #endregion
        #region Private Fields
        /// <summary>
        /// Singleton-Project-Manager, to save project-data from instruments in xml-files. Sets also the path to the config-xml files.
        /// </summary>
        private XMLProjectdataManager projectmanager = XMLProjectdataManager.Instance;
        /// <summary>
        /// Shared log sink; the import stages write every caught exception here instead of
        /// rethrowing, so failures inside a stage show up in the log and in errorCounter rather
        /// than ending the import.
        /// </summary>
        private LoggingHandler logger = LoggingHandler.Instance;
        /// <summary>
        /// Contact persons from the Ansprechpartner table, cleared and refilled by each
        /// RetrieveArchiveContent call and searched by ImportProjectData for the chosen customer's
        /// entry.
        /// </summary>
        private Collection<SpecialistModel> specialists = new Collection<SpecialistModel>();
        /// <summary>
        /// Maps each extracted file's bare name to its full path under destinationPath, e.g. entry
        /// "data/vasiedle.mdb" is stored under key "vasiedle.mdb". Because only the name is the
        /// key, two entries with the same file name in different archive folders make Add throw,
        /// which ends the unpacking with a false result.
        /// </summary>
        private Dictionary<string, string> archiveFiles = new Dictionary<string, string>();
        /// <summary>
        /// Maps the system language to the file name of the RC database for that language;
        /// ImportRCEntries turns this name into a path through archiveFiles. Dänemark and
        /// Niederlande point to the same file.
        /// </summary>
        private Dictionary<SystemSprache, string> rcLanguageDatabase = 
            new Dictionary<SystemSprache, string>();
        /// <summary>
        /// Extraction folder, set by UncompressArchive to a fixed subfolder of the user's temp
        /// path.
        /// </summary>
        private string destinationPath = string.Empty;
        /// <summary>
        /// True from the start of the import body until OnImportCompleted runs.
        /// </summary>
        private bool isImporting;
        /// <summary>
        /// Set by CancelImport and reset when an import body starts; tested before each import
        /// stage and before every row in the row loops.
        /// </summary>
        private bool isCancelled;
        /// <summary>
        /// Number of counted failures in the current import; reset to zero when an import body
        /// starts and raised by the catch blocks of the stages.
        /// </summary>
        private int errorCounter;
        #endregion
        #region Constructor
        /// <summary>
        /// Private constructor; fills the mapping of system languages to their RC databases
        /// </summary>
        private ImportController()
        {
            // The constructor runs only from Instance, so this language map is filled a single
            // time for the process.
            rcLanguageDatabase.Add(SystemSprache.Deutschland, "varcgerm.mdb");
            rcLanguageDatabase.Add(SystemSprache.Dänemark, "varcdutc.mdb");
            rcLanguageDatabase.Add(SystemSprache.England, "varceng.mdb");
            rcLanguageDatabase.Add(SystemSprache.Finnland, "varcfinn.mdb");
            rcLanguageDatabase.Add(SystemSprache.Frankreich, "varcfran.mdb");
            rcLanguageDatabase.Add(SystemSprache.Italien, "varcital.mdb");
            rcLanguageDatabase.Add(SystemSprache.Niederlande, "varcdutc.mdb");
            rcLanguageDatabase.Add(SystemSprache.Polen, "varcpola.mdb");
            rcLanguageDatabase.Add(SystemSprache.Schweden, "varcswed.mdb");
            rcLanguageDatabase.Add(SystemSprache.Spanien, "varcspai.mdb");
            rcLanguageDatabase.Add(SystemSprache.Tschechoslowakei, "varctsch.mdb");
            rcLanguageDatabase.Add(SystemSprache.Ungarn, "varchung.mdb");
            rcLanguageDatabase.Add(SystemSprache.None, "");
        }
        #endregion
        #region Events

        /// <summary>
        /// Raised on a thread-pool thread when unpacking ends: true when at least one file was
        /// extracted without an exception, false for an archive without files or on any exception.
        /// </summary>
        public event Action<bool> ArchiveUncompressed;
        /// <summary>
        /// Raised on the import thread: true when the import body ran to its end, including after a
        /// cancel, false when an exception escaped the body.
        /// </summary>
        public event Action<bool> ImportCompleted;
        /// <summary>
        /// Raised on a background thread with the customers and projects read from the master
        /// database; after a failure both collections are empty.
        /// </summary>
        public event Action<ICollection<CustomerModel>, ICollection<ProjectModel>> ArchiveContentRetrieved;
        /// <summary>
        /// Raised after each import stage with that stage's ImportProgress value, also when the
        /// stage was skipped because of a cancel.
        /// </summary>
        public event EventHandler<ImportProgressChangedEventArgs> ImportProgressChanged;
        #endregion
        #region Public Properties
        /// <summary>
        /// returns the ImportController-Singleton if existing; creates it if necessary
        /// </summary>
        public static ImportController Instance
        {
            get
            {
                // Tested twice: the outer test avoids taking the lock once the instance exists,
                // the inner one stops a thread that waited on bolt from building a second
                // instance.
                if (instance == null)
                {
                    lock (bolt)
                    {
                        if (instance == null)
                        {
                            instance = new ImportController();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Lets callers see whether an import is running; OnImportCompleted clears it before
        /// raising ImportCompleted, so handlers already read false.
        /// </summary>
        public bool IsImporting
        {
            get { return this.isImporting; }
        }

        /// <summary>
        /// Count of failures from the most recent import; the background stages keep adding to it
        /// until ImportCompleted is raised, so read it after that event for the final value.
        /// </summary>
        public int ErrorCounter
        {
            get { return this.errorCounter; }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Starts unpacking and returns at once; the outcome arrives through ArchiveUncompressed.
        /// The folder is prepared and archiveFiles cleared on the calling thread, before the
        /// background read begins.
        /// </summary>
        public void UncompressArchive(string pathToArchive)
        {
            // first, create new temp directory where we want to store our unzipped files
            destinationPath = Path.Combine(Path.GetTempPath(), @"Tallavel\BRIVOTO_602");
            // A leftover folder from an earlier run is deleted with its whole content and
            // recreated, so files of an older archive are not picked up again.
            if (!Directory.Exists(destinationPath))
            {
                Directory.CreateDirectory(destinationPath);
            }
            else
            {
                try
                {
                    Directory.Delete(destinationPath, true);
                    Directory.CreateDirectory(destinationPath);
                }
                catch (Exception)
                {
                    // When deletion fails, this is only logged; File.Create later overwrites files
                    // with matching names, and any other leftover files are not added to
                    // archiveFiles, so later steps do not see them.
                    logger.WriteToLog(new Log(@"Ein Fehler ist beim Löschen des temporären Verzeichnisses aufgetreten, die Dateienw erden (hoffentlich) überschrieben.", TypeMessageBox.Error, false));
                }
            }

            // Cleared before the background work starts, so a caller reacting to
            // ArchiveUncompressed sees only files from this archive.
            this.archiveFiles.Clear();

            // second, start new task to unzip files
            Task.Factory.StartNew(() =>
            {
                // Starts as success and turns false on an archive without files or on a caught
                // exception; the finally block reports it in every case.
                bool result = true;

                try
                {
                    // start unzipping
                    using (FileStream fs = new System.IO.FileStream(pathToArchive, System.IO.FileMode.Open))
                    {
                        // GetNextEntry moves the stream to the data of the next entry and returns
                        // null after the last one, which ends the loop.
                        using (ZipInputStream zipInStream = new ZipInputStream(fs))
                        {

                            ZipEntry entry;
                            while ((entry = zipInStream.GetNextEntry()) != null)
                            {
                                // Entry names use forward slashes; GetDirectoryName returns the
                                // folder part, e.g. "data" for "data/vasiedle.mdb", and an empty
                                // string for an entry at the archive root.
                                string directoryName = Path.GetDirectoryName(entry.Name);
                                string fileName = Path.GetFileName(entry.Name);

                                // create directory
                                if (directoryName.Length > 0)
                                {
                                    string entryDirectory = Path.Combine(destinationPath, directoryName);
                                    // An entry whose folder resolves outside destinationPath, for
                                    // example through "..", is skipped entirely, together with the
                                    // file it carries.
                                    if (!IsInsideFolder(destinationPath, entryDirectory))
                                    {
                                        continue;
                                    }
                                    Directory.CreateDirectory(entryDirectory);
                                }

                                // Folder-only entries have no file name and end here once their
                                // folder exists.
                                if (!string.IsNullOrEmpty(fileName))
                                {
                                    // Converts the entry name to Windows separators before joining
                                    // it to the extraction folder, e.g. "data/vasiedle.mdb"
                                    // becomes "data\vasiedle.mdb".
                                    string localizedFile = entry.Name.Replace("/", @"\");
                                    string decompressedFile = Path.Combine(destinationPath, localizedFile);
                                    // The full file path gets the same containment check as its
                                    // folder, so a name that climbs out of the folder is never
                                    // written.
                                    if (!IsInsideFolder(destinationPath, decompressedFile))
                                    {
                                        continue;
                                    }

                                    // File.Create truncates a file of the same name left over from
                                    // an earlier run.
                                    using (FileStream fsEntry = File.Create(decompressedFile))
                                    {
                                        int size;
                                        byte[] buffer = new byte[1048576]; // 1 MB buffer
                                        do
                                        {
                                            // Read delivers only bytes of the current entry and
                                            // returns 0 at its end, so the loop copies exactly one
                                            // entry into its file.
                                            size = zipInStream.Read(buffer, 0, buffer.Length);
                                            if(size > 0)
                                                fsEntry.Write(buffer, 0, size);
                                        }
                                        while (size > 0);
                                        fsEntry.Close();
                                        // The entry is registered only after all its bytes were
                                        // written, keyed by its bare file name as described at
                                        // archiveFiles.
                                        string key = Path.GetFileName(decompressedFile);
                                        string newFilePath = decompressedFile;
                                        this.archiveFiles.Add(key, newFilePath);
                                    }
                                }
                            }
                            zipInStream.Close();
                        }
                        fs.Close();
                    }

                    // An archive holding only folders, or nothing, counts as a failure, since the
                    // later steps need the extracted databases.
                    if (archiveFiles.Count == 0)
                    {
                        result = false;
                    }
                }
                catch (Exception ex)
                {
                    // Any I/O or zip error, including a duplicate key in archiveFiles, is logged
                    // and turned into a false result instead of faulting the Task.
                    logger.WriteToLog(new Log(ex, ex.StackTrace, Informessages.ImportUnzipError, TypeMessageBox.Error, true));
                    result = false;
                }
                finally
                {
                    // Raised on every path, so each call to UncompressArchive produces one answer.
                    OnArchiveUncompressed(result);
                }
            });
        }

        /// <summary>
        /// Reads the master database on a background thread and delivers its customers and projects
        /// through ArchiveContentRetrieved; UncompressArchive must have reported success first,
        /// because the database path comes from archiveFiles.
        /// </summary>
        public void RetrieveArchiveContent()
        {
            Task.Factory.StartNew(() =>
                {
                    // New collections for each call; they are handed to the event handlers and not
                    // kept by this class.
                    ICollection<CustomerModel> customers = new Collection<CustomerModel>();
                    ICollection<ProjectModel> projects = new Collection<ProjectModel>();
                    // Clearing drops contacts of a previously read archive before this one is
                    // read. If MASTERDB is missing from archiveFiles, the lookup below throws
                    // KeyNotFoundException and the fault continuation reports empty collections.
                    specialists.Clear();

                    // get path to project master file
                    string path = archiveFiles[ImportController.MASTERDB];

                    // create OLEDB connection
                    using (OleDbConnection sqlCon = new OleDbConnection(string.Format(ImportController.JETSTRING, path)))
                    {
                        // create sql command strings
                        string customerCommand = "SELECT * FROM Kunden";
                        string projectCommand = "SELECT * FROM Projekte";
                        string specialistCommand = "SELECT * FROM Ansprechpartner";

                        // open connection to database
                        sqlCon.Open();
                        // The three tables are read one after another over this one open
                        // connection, each through a new command and reader.
                        OleDbCommand cmd = new OleDbCommand(customerCommand, sqlCon);
                        OleDbDataReader reader = cmd.ExecuteReader();

                        // retrieve all customers
                        logger.WriteToLog(new Log(@"Lade Kunden-Daten...", TypeMessageBox.Info, false));
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                // Each row is converted in its own try, so a malformed row is
                                // logged and skipped while the rest of the table is still read.
                                try
                                {
                                    // The model reads its fields from the reader's current row; an
                                    // exception from its constructor lands in the catch below.
                                    CustomerModel newModel = new CustomerModel(reader);

                                    // don't import dummy customer
                                    if (!newModel.KundenNr.Equals(@"#000T000#"))
                                    {
                                        logger.WriteToLog(new Log(string.Format(@"Kunde {0} geladen", newModel.KundenNr), TypeMessageBox.Info, false));
                                        customers.Add(newModel);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    logger.WriteToLog(new Log(ex, ex.StackTrace, Informessages.ImportErrorCustomer, TypeMessageBox.Error, false));
                                }
                            }
                        }

                        // retrieve all projects
                        cmd = new OleDbCommand(projectCommand, sqlCon);
                        reader = cmd.ExecuteReader();
                        logger.WriteToLog(new Log(@"Lade Projekt-Daten...", TypeMessageBox.Info, false));
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                try
                                {
                                    // Projects are filtered by Id against the same fixed value
                                    // used for customers.
                                    ProjectModel newModel = new ProjectModel(reader);

                                    // dont import dummy project
                                    if (!newModel.Id.Equals(@"#000T000#"))
                                    {
                                        logger.WriteToLog(new Log(string.Format(@"Projekt {0} geladen", newModel.Id), TypeMessageBox.Info, false));
                                        projects.Add(newModel);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    logger.WriteToLog(new Log(ex, ex.StackTrace, Informessages.ImportErrorProject, TypeMessageBox.Error, false));
                                }
                            }
                        }

                        // retrieve specialist list
                        cmd = new OleDbCommand(specialistCommand, sqlCon);
                        reader = cmd.ExecuteReader();
                        logger.WriteToLog(new Log(@"Lade Ansprechpartner-Daten...", TypeMessageBox.Info, false));
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                try
                                {
                                    SpecialistModel newModel = new SpecialistModel(reader);

                                    // Collection.Contains uses the default equality of
                                    // SpecialistModel, so a row equal to one already collected is
                                    // dropped and the first occurrence is kept.
                                    if (!specialists.Contains(newModel))
                                    {
                                        specialists.Add(newModel);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    logger.WriteToLog(new Log(ex, ex.StackTrace, Informessages.ImportErrorSpecialist, TypeMessageBox.Error, false));
                                }
                            }
                        }

                        // close connection
                        sqlCon.Close();
                    }

                    // Reached once all three tables were read without an exception escaping a
                    // row's catch; failures in single rows do not prevent it.
                    OnArchiveContentRetrieved(customers, projects);
                }
            ).ContinueWith(t =>
                {
                    // Runs only when the reading body faulted, for example on a missing MASTERDB
                    // key or a failed Open. It logs the first inner exception, shows an error box
                    // and then raises the event with empty collections, so listeners still receive
                    // an answer.
                    Console.WriteLine(@"{0} Exception occured while reading data tables.", t.Exception.InnerException.ToString());

                    logger.WriteToLog(new Log(t.Exception.InnerException, t.Exception.InnerException.StackTrace, Informessages.ImportErrorArchiveContent, TypeMessageBox.Error, false));

                    MessageController.ErrorBox(t.Exception.InnerException, Informessages.ImportErrorArchiveContent, true);

                    OnArchiveContentRetrieved(new Collection<CustomerModel>(), new Collection<ProjectModel>());
                },
                TaskContinuationOptions.OnlyOnFaulted
            );
        }

        /// <summary>
        /// Runs the whole import of one project on a background thread and returns at once. The
        /// stage order is fixed: project data, device list, EC, FPM, RC setup, DRM settings, RC
        /// entries. It needs CONTENTDB in archiveFiles and the specialists filled by
        /// RetrieveArchiveContent.
        /// </summary>
        public void ImportSelectedProject(CustomerModel customer, ProjectModel project)
        {
            Task.Factory.StartNew(() =>
                {
                    // The wait cursor is set for the import and released near the end of the body.
                    GlobalHelpers.setMouseCursorForDifferentThread();
                    
                    // Counters and flags are reset inside the background body, so a CancelImport
                    // call that arrives before the body starts is cleared here.
                    errorCounter = 0;

                    isImporting = true;
                    isCancelled = false;


                    logger.WriteToLog(new Log(string.Format(@"Import gestart um {0}:", DateTime.Now.ToLongTimeString()), TypeMessageBox.Info, false));

                    // import general project data, customer and specialist
                    logger.WriteToLog(new Log(@"Importiere Kunde, Projekt und Ansprechpartner...", TypeMessageBox.Info, false));

                    // create project data
                    ImportProjectData(customer, project);

                    // ImportProjectData has no cancel checks of its own; a cancel that arrived
                    // while it ran skips the whole database part.
                    if (!isCancelled)
                    {
                        // import content datatbase
                        string path = archiveFiles[ImportController.CONTENTDB];
                        // One connection object serves every stage that reads the content
                        // database; each stage opens it and closes it in its own finally, so it is
                        // closed between stages, and using disposes it at the end. A missing
                        // CONTENTDB key throws before this point and goes to the fault
                        // continuation.
                        using (OleDbConnection ole = new OleDbConnection(string.Format(ImportController.JETSTRING, path)))
                        {
                            // import device list
                            if(!isCancelled)
                                ImportDeviceList(ole, project.ProjectId);

                            // Progress is reported even for a skipped stage, so listeners always
                            // receive the same sequence of stage values.
                            OnImportProgressChanged(ImportProgress.DeviceList);

                            // import EC/FPM data
                            
                            if(!isCancelled)
                                ImportEcData(ole, project.ProjectId);

                            // ImportEcData has already raised EcFpmData, EcComData and EcElmData
                            // from its finger, code and card sub-steps before EcData is reported
                            // here.
                            OnImportProgressChanged(ImportProgress.EcData);


                            if (!isCancelled)
                                ImportFPMData(ole, project.ProjectId);

                            OnImportProgressChanged(ImportProgress.FpmData);

                            // import RC data
                            if(!isCancelled)
                                ImportRCData(ole, project.ProjectId);

                            // ImportRCData, just above, writes the system language into the system
                            // setup, and ImportRCEntries further down reads it to choose the
                            // language database, so these two stages must keep this order.
                            OnImportProgressChanged(ImportProgress.RcData);

                            // import DRM data
                            if(!isCancelled)
                                ImportDRMSettings(ole, project.ProjectId);

                            OnImportProgressChanged(ImportProgress.DrmSettings);

                            // import DIM/DRM/RC entries
                            if (!isCancelled)
                                ImportRCEntries(project.ProjectId);

                            OnImportProgressChanged(ImportProgress.RcEntries);

                            // The summary note is written only when errorCounter is nonzero, with
                            // the count inserted into the ImportNote text.
                            if (errorCounter != 0)
                            {
                                Console.WriteLine("{0} errors encountered during import.", errorCounter);

                                logger.WriteToLog(new Log(string.Format(Informessages.ImportNote, errorCounter), TypeMessageBox.Info, true));
                            }
                        }
                    }

                    // Released before the closing log lines and before ImportCompleted is raised.
                    GlobalHelpers.releaseMouseCursorForDifferentThread();

                    logger.WriteToLog(new Log(@"Importiere RC-Einträge...", TypeMessageBox.Info, false));
                    logger.WriteToLog(new Log(string.Format(@"Import beendet um {0}.", DateTime.Now.ToLongTimeString()), TypeMessageBox.Info, false));

                    // Reported as success also after a cancel, since the cancel only skips stages
                    // and row loops and does not leave the body.
                    OnImportCompleted(true);
                }
            ).ContinueWith(t =>
                {
                    // catch errors that could not be handled
                    logger.WriteToLog(new Log(t.Exception.InnerException, t.Exception.InnerException.StackTrace, Informessages.ImportErrorGeneral, TypeMessageBox.Error, false));
                    logger.WriteToLog(new Log(string.Format(@"Import durch Fehler abgebrochen um {0}:", DateTime.Now.ToLongTimeString()), TypeMessageBox.Info, false));

                    // Runs only when an exception escaped the body, such as a missing CONTENTDB
                    // key; OnImportCompleted(false) also clears IsImporting.
                    OnImportCompleted(false);
                },
                TaskContinuationOptions.OnlyOnFaulted
            );
        }

        /// <summary>
        /// Only sets the flag: the running stage finishes its current row, row loops stop at their
        /// next test, remaining stages are skipped, and ImportCompleted is still raised with true.
        /// </summary>
        public void CancelImport()
        {
            this.isCancelled = true;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Tells whether path lies strictly below baseFolder once both are resolved to full paths.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            // A trailing separator is appended so that a sibling folder like "BRIVOTO_602x" does not
            // pass as inside "BRIVOTO_602". The comparison ignores case, as Windows paths do.
            string root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Worked example with baseFolder C:\T\B: root becomes C:\T\B\; the path
            // C:\T\B\..\x.mdb resolves to C:\T\x.mdb and fails the prefix test, while
            // C:\T\B\data\x.mdb passes. The folder C:\T\B itself fails, because it lacks the
            // trailing separator.
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        #region Raise Events
        /// <summary>
        /// The delegate is copied to a local before the null test, so a handler removed on another
        /// thread between test and call cannot lead to a null invocation.
        /// </summary>
        protected virtual void OnArchiveUncompressed(bool result)
        {
            Action<bool> actionHandler = ArchiveUncompressed;
            if (actionHandler != null)
            {
                actionHandler(result);
            }
        }

        protected virtual void OnArchiveContentRetrieved
            (ICollection<CustomerModel> customers, ICollection<ProjectModel> projects)
        {
            Action<ICollection<CustomerModel>, ICollection<ProjectModel>> actionHandler = ArchiveContentRetrieved;
            if (actionHandler != null)
            {
                actionHandler(customers, projects);
            }
        }

        /// <summary>
        /// isImporting is cleared before notifying, so a handler that starts a new action already
        /// sees IsImporting as false.
        /// </summary>
        protected virtual void OnImportCompleted(bool successfull)
        {
            this.isImporting = false;

            Action<bool> actionHandler = ImportCompleted;
            if (actionHandler != null)
                actionHandler(successfull);
        }

        /// <summary>
        /// isCancelled here is a parameter that hides the field; every call in this class leaves it
        /// at its default of false.
        /// </summary>
        protected virtual void OnImportProgressChanged(ImportProgress progress, bool isCancelled = false)
        {
            EventHandler<ImportProgressChangedEventArgs> actionHandler = ImportProgressChanged;
            if (actionHandler != null)
                actionHandler(this, new ImportProgressChangedEventArgs(progress, isCancelled));
        }
        #endregion

        #region basic project data
        /// <summary>
        /// Imports customer, specialist and general project data
        /// </summary>
        /// <param name="customer"></param>
        /// <param name="project"></param>
        private void ImportProjectData(CustomerModel customer, ProjectModel project)
        {
            // get project data
            ProjektdatenModel projektData = null;

            // if we have View on ProjektData, take this object; else, we have to create a new one
            // (the update controller is read here, not in a field, so the controller loads without WPF)
            ViewModelUpdateController viewController = ViewModelUpdateController.Instance;
            // When the project-data tab is the current tab, its own live model is edited, so the
            // open view's object receives the imported values; otherwise the model is loaded from
            // the default XML through projectmanager.
            if (viewController.Mainviewmodel.CurrentTabController is ProjektDatenViewModel)
                projektData = (viewController.Mainviewmodel.CurrentTabController as ProjektDatenViewModel).Projektdatenproperty;
            else
                projektData = projectmanager.ladeProjektdaten(XMLTypes.defaultXML);

            // import data
            projektData.ImportData(project);

            // customer
            projektData.Kundendaten.Import(customer);

            // specialist
            SpecialistModel newModel = specialists.FirstOrDefault(x => x.Kunnr.Equals(customer.KndId));

            // FirstOrDefault takes the first specialist whose Kunnr equals the customer's KndId;
            // with no match, null is passed to Import.
            projektData.Ansprechpartner.Import(newModel);
        }
        #endregion

        #region DIM/DRM/RC import
        /// <summary>
        /// Imports device list and synchronizes devices per door up with others
        /// </summary>
        /// <param name="connection"></param>
        private void ImportDeviceList(OleDbConnection connection, int projectId)
        {
            // for debbuging
            string doorNr = "1";

            // execute reader
            string sqlGeraete = "SELECT * FROM Geraete WHERE ProjNr = @cond;";
            // doorNr starts as "1" and follows the last door whose devices were started, so the
            // outer error message names the door where the list broke off.
            try
            {
                // Opens the shared content connection; the finally block closes it again so the
                // next stage can open it.
                connection.Open();

                // create models
                TürModel[] doors = projectmanager.ladeTüren(XMLTypes.tempXML);

                // Door, RC, EC and BIM models come from the temporary XML and are changed in
                // place; doors are saved explicitly through SaveObject, the others keep their new
                // values in the loaded objects.
                RCModel[] rcs = projectmanager.ladeRCs(XMLTypes.tempXML).ToArray();
                ECModel ec = projectmanager.ladeEC(XMLTypes.tempXML);
                BIM650Model bim = projectmanager.ladeBIM(XMLTypes.tempXML);

                OleDbCommand cmdDoors = new OleDbCommand(sqlGeraete, connection);
                // OLE DB binds parameters by position, so the project id fills the single
                // placeholder; the name @cond only labels it. The same pattern is used by every
                // query in this class.
                cmdDoors.Parameters.AddWithValue("@cond", projectId);
                OleDbDataReader reader = cmdDoors.ExecuteReader();
                if (reader.HasRows)
                {
                    // Each row describes one door; after a cancel the loop stops before the next
                    // row is read.
                    while (reader.Read() && !isCancelled)
                    {
                        // TuerNr is compared as text with the door's Number, e.g. 3 becomes "3".
                        // SingleOrDefault throws when two doors share a number; the outer catch
                        // takes that and ends the whole list.
                        byte number = ImportHelper.GetByte(reader, "TuerNr");

                        // import devices
                        TürModel tr = doors.SingleOrDefault(d => d.Number.Equals(number.ToString()));

                        // create door
                        if (tr != null)
                        {
                            // position counts the fields already read, for the error message: a
                            // failure while reading the DRM flag reports position 3, after name,
                            // COM and DIM.
                            int position = 0;
                            doorNr = tr.Number;

                            // Per-door try: a failing door is counted and logged, and the same row
                            // still goes on to its RC and EC parts.
                            try
                            {
                                // basically, we want to prevent execution of a save-command while importing the values. Because of this, I set a flag in the
                                // door-object. If the save-command's executer sees that, that door's save-command wont get executed.
                                tr.DoNotSave = true;

                                // name
                                tr.Name = ImportHelper.GetString(reader, "TuerName");
                                // A door whose name is empty keeps its earlier flags and firmware;
                                // only the empty name is taken over and saved.
                                position++;

                                // check for empty entry
                                if (!string.IsNullOrEmpty(tr.Name))
                                {
                                    // com enabled
                                    tr.IsCOMEnabled = ImportHelper.GetBoolFromByte(reader, "COM");
                                    position++;

                                    // dim enabled
                                    tr.IsDIMEnabled = ImportHelper.GetBoolFromByte(reader, "DIM");
                                    position++;

                                    // dim drm
                                    tr.IsDRMEnabled = ImportHelper.GetBoolFromByte(reader, "DRM");
                                    position++;

                                    // fpm enabled
                                    tr.IsFPMEnabled = ImportHelper.GetBoolFromByte(reader, "FPM");
                                    position++;

                                    // elm
                                    tr.IsELMEnabled = ImportHelper.GetBoolFromByte(reader, "ELM");
                                    // Each firmware column below is converted by ConvertDBFirmware
                                    // for its own device type before it is stored on the door.
                                    position++;

                                    // firmware
                                    tr.ComFirmeware = GlobalHelpers.ConvertDBFirmware(
                                        ImportHelper.GetString(reader, "FWDate_COM"), Geräteanschlüsse.COM);

                                    position++;
                                    tr.DimFirmeware = GlobalHelpers.
                                        ConvertDBFirmware(ImportHelper.GetString(reader, "FWDate_DIM"),
                                            Geräteanschlüsse.DIM);

                                    position++;
                                    tr.DrmFirmeware = GlobalHelpers.
                                        ConvertDBFirmware(ImportHelper.GetString(reader, "FWDate_DRM"),
                                            Geräteanschlüsse.DRM);

                                    position++;
                                    tr.FpmFirmeware = GlobalHelpers.
                                        ConvertDBFirmware(ImportHelper.GetString(reader, "FWDate_FPM"),
                                            Geräteanschlüsse.FPM);

                                    position++;
                                    tr.ElmFirmeware = GlobalHelpers.
                                        ConvertDBFirmware(ImportHelper.GetString(reader, "FWDate_ELM"),
                                            Geräteanschlüsse.ELM);

                                    // Only door 1 gets the DIM/DRM choice; when both flags are set
                                    // DIM takes precedence, e.g. DIM set and DRM set gives
                                    // DIMORDRM.DIM, neither gives NONE.
                                    position++;
                                    // dim/drm "choice"
                                    if (tr.Number == "1")
                                    {
                                        if (tr.IsDIMEnabled)
                                            tr.DRMDIMNone = DIMORDRM.DIM;
                                        else if (tr.IsDRMEnabled)
                                            tr.DRMDIMNone = DIMORDRM.DRM;
                                        else
                                            tr.DRMDIMNone = DIMORDRM.NONE;
                                    }
                                }

                                // save
                                tr.DoNotSave = false;
                                // The flag is lowered first so that SaveObject is not held back by
                                // it.
                                tr.SaveObject();
                            }
                            catch (Exception ex)
                            {
                                this.errorCounter += 1;
                                logger.WriteToLog(new Log(ex, ex.StackTrace, string.Format(@"Beim Importieren der Geräte der Tür {0} ist an Position {1} ein Fehler aufgetreten.", tr.Number, position), TypeMessageBox.Info, false));
                            }
                        }

                        // import rc/rce
                        
                        // get rc
                        RCModel rc = rcs.SingleOrDefault(r => r.Index.Equals(number.ToString()));

                        // The RC part runs for every row whose TuerNr matches an RC Index, whether
                        // or not a door model was found for that row.
                        if (rc != null)
                        {
                            // nr
                            byte nr = ImportHelper.GetByte(reader, "TuerNr");

                            // rc
                            try
                            {
                                // With RC set, the RCE count and the converted firmware are taken
                                // from the row; without it the RC is reset to no RCEs and empty
                                // firmware.
                                bool rcBool = ImportHelper.GetBoolFromByte(reader, "RC");

                                if (rcBool)
                                {
                                    // rces
                                    byte rces = ImportHelper.GetByte(reader, "RCE");

                                    // firmeware
                                    string firmeware = GlobalHelpers.ConvertDBFirmware(
                                        ImportHelper.GetString(reader, "FWDate_RC"), Geräteanschlüsse.RC);


                                    rc.Import(rc.Index.ToString(), rcBool, rces.ToString(), firmeware);
                                }
                                else
                                {
                                    rc.Import(rc.Index.ToString(), false, "0", string.Empty);
                                }
                            }
                            catch (Exception ex)
                            {
                                errorCounter += 1;
                                logger.WriteToLog(new Log(ex, ex.StackTrace, 
                                    string.Format("Beim Importieren der RC/RCEs der Tür {0} ist ein Fehler aufgetreten.", tr.Number), 
                                    TypeMessageBox.Info, false));
                            }
                        }

                        // import bim and ec
                        if (number == 1)
                        {
                            // bim
                            try
                            {
                                // BIM and EC values are taken only from the row of door 1; rows of
                                // other doors never touch these two models.
                                bool bimConnected = ImportHelper.GetBoolFromByte(reader, "BIM");

                                string bimFirmeware = GlobalHelpers.ConvertDBFirmware(ImportHelper.GetString(reader, "FWDate_BIM"),
                                    Geräteanschlüsse.BIM);

                                bim.IsConnected = bimConnected;
                                bim.Firmeware = bimFirmeware;


                                // ec
                                bool isConnected = ImportHelper.GetBoolFromByte(reader, "EC");

                                bool isConnectedWithEce = ImportHelper.GetBoolFromByte(reader, "ECE");

                                string firmeware = GlobalHelpers.ConvertDBFirmware(
                                    ImportHelper.GetString(reader, "FWDate_EC"), Geräteanschlüsse.EC);

                                ec.IsConnected = isConnected;
                                ec.IsConnectedwithECE = isConnectedWithEce;
                                ec.Firmeware = firmeware;
                            }
                            catch (Exception ex)
                            {
                                errorCounter += 1;
                                logger.WriteToLog(new Log(ex, ex.StackTrace,
                                    "Beim Importieren des EC/ECE ist ein Fehler aufgetreten.", TypeMessageBox.Info, false));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached when opening the connection, loading the models, running the query or
                // matching a door fails; the rest of the list is then skipped and the failure
                // counted once.
                logger.WriteToLog(new Log(ex, ex.StackTrace, string.Format(@"Beim Importieren der Geräteliste ist bei Türe {0} ein Fehler aufgetreten.", doorNr), TypeMessageBox.Error, false));
                errorCounter += 1;
            }
            finally
            {
                // Closes the connection on every path, so the EC stage that follows can open it.
                connection.Close();
            }
        }

        /// <summary>
        /// Imports raw rc/dim entryies into rc/dim/drm-models
        /// </summary>
        /// <param name="projectId"></param>
        private void ImportRCEntries(int projectId)
        {
            // import rc entries
            logger.WriteToLog(new Log(@"Importiere RC-Einträge...", TypeMessageBox.Info, false));

            // get system language
            SystemSetupModel systemSetup = projectmanager.ladeSystemSetup(XMLTypes.tempXML);

            // get special databse path
            string databaseName;
            string specialCataloguePath;
            // The language in the system setup picks a database name, e.g. Schweden gives
            // "varcswed.mdb", which is then looked up in archiveFiles; either lookup failing
            // leaves the path null. ImportRCData, which runs before this method, sets that
            // language on the setup loaded from the temp XML.
            if (!this.rcLanguageDatabase.TryGetValue(systemSetup.Ländereinstellung.SystemSprache, out databaseName) ||
                !this.archiveFiles.TryGetValue(databaseName, out specialCataloguePath))
            {
                specialCataloguePath = null;
            }
            
            // Without a language database nothing is imported; the stage ends with a log entry and
            // errorCounter is left as it is.
            if(string.IsNullOrEmpty(specialCataloguePath))
            {
                logger.WriteToLog(new Log("No database found for specified language.", TypeMessageBox.Error, false));
                return;
            }

            // One try around all three sections: a failure to open the database or run a query
            // skips the remaining sections and is counted once.
            try
            {
                // Uses its own connection to the language database instead of the shared content
                // connection; using disposes it.
                using (OleDbConnection sqlCon = new OleDbConnection(string.Format(ImportController.JETSTRING, specialCataloguePath)))
                {
                    // general rc entries

                    string sqlRCE = "SELECT Geraet, Geraetetyp, Klemme, Textfeld1, Textfeld2, Textfeld3, " +
                        "Textfeld4, logNr, SortKrit, SortPos, AnzT1, AnzT2, AnzT3, AnzT4, AnzT5, AnzT6, AnzT7, AnzT8, FreeSortPos FROM RCEintraege WHERE ProjNr = @cond;";

                    sqlCon.Open();

                    OleDbCommand cmdRCE = new OleDbCommand(sqlRCE, sqlCon);
                    cmdRCE.Parameters.AddWithValue("@cond", projectId);
                    OleDbDataReader reader = cmdRCE.ExecuteReader();
                    if (reader.HasRows)
                    {
                        // The entries model is loaded only when there are rows to add to it.
                        RC_DIM_DRM_COMEinträgeModel rcs = projectmanager.ladeRC_DIM_DRMCOMEinträge(XMLTypes.tempXML);
                        // position numbers the rows from 1 and pos counts the fields read in the
                        // current row; both appear in the row's error message.
                        int position = 1;
                        while (reader.Read() && !isCancelled)
                        {
                            int pos = 1;
                            try
                            {
                                string deviceNr = ImportHelper.GetString(reader, "Geraet");
                                // remove 3 characters from beginning
                                if (!string.IsNullOrEmpty(deviceNr))
                                {
                                    // Drops the first three characters, e.g. "ABC12" becomes "12";
                                    // a non-empty value shorter than that throws
                                    // ArgumentOutOfRangeException, which is logged for that row
                                    // only.
                                    deviceNr = deviceNr.Remove(0, 3);
                                }
                                pos++;

                                string type = ImportHelper.GetString(reader, "Geraetetyp");
                                pos++;

                                string terminal = ImportHelper.GetString(reader, "Klemme");
                                pos++;

                                string text1 = ImportHelper.GetString(reader, "Textfeld1");
                                pos++;

                                string text2 = ImportHelper.GetString(reader, "Textfeld2");
                                pos++;

                                string text3 = ImportHelper.GetString(reader, "Textfeld3");
                                pos++;

                                string text4 = ImportHelper.GetString(reader, "Textfeld4");
                                pos++;

                                string logNr = ImportHelper.GetString(reader, "logNr");
                                pos++;

                                string sortCrit = ImportHelper.GetString(reader, "SortKrit");
                                pos++;

                                byte sortPos = ImportHelper.GetByte(reader, "SortPos");
                                // SortPos arrives 1-based and is made 0-based, e.g. 5 becomes 4; 0
                                // stays 0 instead of wrapping to 255 in the byte.
                                if (sortPos > 0)
                                    sortPos -= 1;
                                pos++;

                                bool[] anzT = new[]{ ImportHelper.GetBool(reader, "AnzT1"), ImportHelper.GetBool(reader, "AnzT2"), ImportHelper.GetBool(reader, "AnzT3"),
                                ImportHelper.GetBool(reader, "AnzT4"), ImportHelper.GetBool(reader, "AnzT5"), ImportHelper.GetBool(reader, "AnzT6"), ImportHelper.GetBool(reader, "AnzT7"), ImportHelper.GetBool(reader, "AnzT8")
                                };

                                pos++;

                                int sortPosFree = ImportHelper.GetInteger(reader, "FreeSortPos");

                                pos++;

                                // Every entry is added with RationSelect.First and the 0-based
                                // sort position as text.
                                rcs.addNewEintrag(logNr, deviceNr, type, terminal, sortPos.ToString(), sortCrit, RationSelect.First, sortPosFree, text1, text2, text3, text4, anzT);
                            }
                            catch (Exception ex)
                            {
                                errorCounter += 1;
                                string message = string.Format(CultureInfo.InvariantCulture, "Beim Auslesen/Erstellen der RC/DRM/DIM Einträge ist bei Eintrag {0} an Position {1} ein Fehler aufgetreten.", new object[] { position, pos });

                                logger.WriteToLog(new Log(ex, ex.StackTrace, message, TypeMessageBox.Error, false));
                            }

                            // Advances also after a failed row, so the next message names the
                            // right entry.
                            position++;
                        }
                    }

                    // dim service entries
                    string sqlRCServices = "SELECT Nummer, Geraet, Geraetetyp, Klemme, Textfeld1, Textfeld2, " +
                        "Textfeld3, Textfeld4, logNr, AnzT1, AnzT2, AnzT3, AnzT4, AnzT5, AnzT6, AnzT7, AnzT8 FROM RCServicenamen WHERE ProjNr = @cond;";

                    cmdRCE = new OleDbCommand(sqlRCServices, sqlCon);
                    cmdRCE.Parameters.AddWithValue("@cond", projectId);
                    reader = cmdRCE.ExecuteReader();
                    if (reader.HasRows)
                    {
                        int position = 1;
                        DIMServiceNamenModel dims = projectmanager.ladeDIMServiceNamen(XMLTypes.tempXML);
                        while (reader.Read() && !isCancelled)
                        {
                            int pos = 1;
                            try
                            {
                                byte number = ImportHelper.GetByte(reader, "Nummer");
                                string deviceNr = ImportHelper.GetString(reader, "Geraet");
                                // Here Geraet is trimmed without an empty test, so a value shorter
                                // than three characters throws and the row ends in the catch
                                // below.
                                deviceNr = deviceNr.Remove(0, 3);
                                pos++;

                                string type = ImportHelper.GetString(reader, "Geraetetyp");
                                pos++;

                                string terminal = ImportHelper.GetString(reader, "Klemme");
                                pos++;

                                string text1 = ImportHelper.GetString(reader, "Textfeld1");
                                pos++;

                                string text2 = ImportHelper.GetString(reader, "Textfeld2");
                                pos++;

                                string text3 = ImportHelper.GetString(reader, "Textfeld3");
                                pos++;

                                string text4 = ImportHelper.GetString(reader, "Textfeld4");
                                pos++;

                                string log = ImportHelper.GetString(reader, "logNr");
                                pos++;

                                bool[] anzT = new[]{ ImportHelper.GetBool(reader, "AnzT1"), ImportHelper.GetBool(reader, "AnzT2"), ImportHelper.GetBool(reader, "AnzT3"),
                                ImportHelper.GetBool(reader, "AnzT4"), ImportHelper.GetBool(reader, "AnzT5"), ImportHelper.GetBool(reader, "AnzT6"), ImportHelper.GetBool(reader, "AnzT7"), ImportHelper.GetBool(reader, "AnzT8")
                                };

                                pos++;

                                // Service entries carry no sort data, so both sort arguments are
                                // passed as "0".
                                dims.addNewEintrag(log, deviceNr, type, terminal, "0", "0", text1, text2, text3, text4, anzT);
                            }
                            catch (Exception ex)
                            {
                                string message = string.Format(CultureInfo.InvariantCulture, "Beim Auslesen/Erstellen der DIM Service Einträge ist es bei Eintrag {0} bei Schritt {1} ein Fehler aufgetreten.", position, pos);
                                logger.WriteToLog(new Log(ex, ex.StackTrace, message, TypeMessageBox.Error, true));
                            }
                        }

                    }

                    // dim/drm idle text
                    string sqlDIMIdleText = "SELECT DIMRuhe1, DIMRuhe2, DIMRuhe3, DIMRuhe4, DIMRuhe5, DIMRuhe6 FROM DIMRuhetext WHERE ProjNr = @cond;";
                    cmdRCE = new OleDbCommand(sqlDIMIdleText, sqlCon);
                    cmdRCE.Parameters.AddWithValue("@cond", projectId);
                    reader = cmdRCE.ExecuteReader();
                    if (reader.HasRows)
                    {
                        int position = 1;
                        try
                        {
                            // create models
                            DIMRuheTextModel dimText = projectmanager.ladeDIMRuhetext(XMLTypes.tempXML);
                            DRMRuhetextModel drmText = projectmanager.ladeDRMRuhetext(XMLTypes.tempXML);

                            // Only the first DIMRuhetext row is used; both idle text models were
                            // loaded before it and are filled from it.
                            reader.Read();
                            string line1 = ImportHelper.GetString(reader, "DIMRuhe1");
                            position++;

                            string line2 = ImportHelper.GetString(reader, "DIMRuhe2");
                            position++;

                            string line3 = ImportHelper.GetString(reader, "DIMRuhe3");
                            position++;

                            string line4 = ImportHelper.GetString(reader, "DIMRuhe4");
                            position++;

                            string line5 = ImportHelper.GetString(reader, "DIMRuhe5");
                            position++;

                            string line6 = ImportHelper.GetString(reader, "DIMRuhe6");
                            position++;

                            // import text for DIM (whole text) and DRM (first three lines)
                            dimText.ImportData(line1, line2, line3, line4, line5, line6);
                            position++;

                            drmText.ImportData(line1, line2, line3);
                        }
                        catch (Exception ex)
                        {
                            string message = string.Format(CultureInfo.InvariantCulture, "Encountered an error at position {0} while trying to read the DRM/DIM idle text.", position);
                            logger.WriteToLog(new Log(ex, ex.StackTrace, message, TypeMessageBox.Error, false));
                            errorCounter += 1;
                        } 
                    }
                    sqlCon.Close();
                }
            }
            catch (Exception ex)
            {
                logger.WriteToLog(new Log(ex, ex.StackTrace, "Beim Versuch die Einträge des RC-DIM/DRM zu importieren ist ein Fehler aufgetreten.", TypeMessageBox.Error, false));
                errorCounter += 1;
            }
        }

        /// <summary>
        /// Imports RC data and language settings from the old project file
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="projectId"></param>
        private void ImportRCData(OleDbConnection connection, int projectId)
        {
            // content database
            string sqlRC = "SELECT MitAlpha, Land, RCStdText1, RCStdText2, RCStdText3, RCStdText4, " +
                "UseStd, AnlagenArt, SortierArt, DRMStdText1, DRMStdText2, DRMStdText3, DRMPassword FROM RCSetup WHERE ProjNr = @cond;";

            logger.WriteToLog(new Log(@"Importiere RC-Konfiguration...", TypeMessageBox.Info, false));

            // keep track of the import position for error messages
            int rc = 1;
            // rc marks the last completed step for the failure message, e.g. rc = 3 means the
            // language was stored but the system type was not.
            try
            {
                // get config models
                SystemSetupModel systemSetup = projectmanager.ladeSystemSetup(XMLTypes.tempXML);
                DRMSetupModel drmSetup = projectmanager.ladeDRMSetup(XMLTypes.tempXML);
                // The three setup models are loaded before the connection opens, so a loading
                // failure is reported with rc = 1.
                RCDIMSetupModel rcdimSetup = projectmanager.ladeRCDIMSetup(XMLTypes.tempXML);

                connection.Open();

                OleDbCommand cmdRC = new OleDbCommand(sqlRC, connection);
                cmdRC.Parameters.AddWithValue("@cond", projectId);
                OleDbDataReader reader = cmdRC.ExecuteReader();
                if (reader.HasRows)
                {
                    // Only the first RCSetup row of the project is read.
                    reader.Read();
                    
                    // anlagenart
                    byte anlagenArt = ImportHelper.GetByte(reader, "AnlagenArt");
                    rc = 2;


                    // language
                    CustomGeräteLänderEinstellung eigeneEinstellung = new CustomGeräteLänderEinstellung();
                    int country = ImportHelper.GetByte(reader, "Land");
                    // Land is cast to SystemSprache by number, so the stored byte must equal the
                    // value of the matching member; a value missing from rcLanguageDatabase leaves
                    // ImportRCEntries without a database.
                    eigeneEinstellung.SystemSprache = (SystemSprache)country;

                    systemSetup.Ländereinstellung = eigeneEinstellung;
                    // The next step sets the system type from AnlagenArt shifted by one, so a
                    // stored 0 selects enum value 1 and a stored 2 selects 3.
                    rc = 3;


                    // set anlagenart
                    systemSetup.SystemAsEnum = (TallavelBusAnlage)(anlagenArt + 1);
                    // DRMPassword and SortierArt are handed together to the DRM setup.
                    rc = 4;

                    // drm data
                    // import the data
                    drmSetup.ImportData(ImportHelper.GetString(reader, "DRMPassword"), ImportHelper.GetByte(reader, "SortierArt"));
                    // MitAlpha maps 0 to false and any other value to true.
                    rc = 5;

                    // rc/dim
                    byte withAlphabeth = ImportHelper.GetByte(reader, "MitAlpha");
                    rcdimSetup.DIMFunktionsweise = withAlphabeth == 0 ? false : true;
                }
            }
            catch (Exception ex)
            {
                logger.WriteToLog(new Log(ex, ex.StackTrace, string.Format("Beim Importieren der RC-Konfiguration ist an Position {0} ein Fehler aufgetreten. Möglicherweise wurde nicht die komplette Konfiguration übernommen.", rc), TypeMessageBox.Error, false));
                errorCounter += 1;
            }
            finally
            {
                // Closes only an open connection, since the failure may have happened before Open.
                if (connection.State == ConnectionState.Open)
                    connection.Close();
            }
        }
        #endregion

        #region EC/FPM/ELM/COM import
        /// <summary>
        /// Imports all EC data (configuration, fingers, codes, cards, contacts, locks, openers and calls)
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="id"></param>
        private void ImportEcData(OleDbConnection connection, int id)
        {
            // Each EC sub-import has its own try, so anything escaping one is logged and counted
            // and the next still runs; the order is configuration, fingers, codes, cards, switch
            // contacts, air locks, openers, calls.
            try
            {
                logger.WriteToLog(new Log(@"Importiere EC-Konfiguration...", TypeMessageBox.Info, false));
                ImportEcConfig(connection, id);
            }
            catch (Exception ex)
            {
                logger.WriteToLog(new Log(ex, ex.StackTrace, "Beim Importieren der EC-Konfiguration der alten Projekt-Datei ist ein Fehler aufgetreten.", TypeMessageBox.Error, false));
                errorCounter += 1;
            }

            try
            {
                logger.WriteToLog(new Log(@"Importiere EC-Finger...", TypeMessageBox.Info, false));
                ImportECFingers(connection, id);
            }
            catch (Exception ex)
            {
                logger.WriteToLog(new Log(ex, ex.StackTrace, "Beim Importieren der Fingerkonfiguration des ECs ist ein Fehler aufgetreten.", TypeMessageBox.Error, false));
                errorCounter += 1;
            }

            try
            {
                logger.WriteToLog(new Log(@"Importiere EC-Codes...", TypeMessageBox.Info, false));
                ImportECCode(connection, id);
            }
            catch (Exception ex)
            {
                logger.WriteToLog(new Log(ex, ex.StackTrace, "Unable to import the EC's code entries from the old project file.", TypeMessageBox.Error, false));
                errorCounter += 1;
            }

            try
            {
                logger.WriteToLog(new Log(@"Importiere EC-Karten...", TypeMessageBox.Info, false));
                ImportECCards(connection, id);
            }
            catch (Exception ex)
            {
                logger.WriteToLog(new Log(ex, ex.StackTrace, "Unable to import the EC's card entries from the old project file.", TypeMessageBox.Error, false));
                errorCounter += 1;
            }

            try
            {
                logger.WriteToLog(new Log(@"Importiere EC-Ausgänge...", TypeMessageBox.Info, false));
                ImportECSwitchContact(connection, id);
            }
            catch (Exception ex)
            {
                logger.WriteToLog(new Log(ex, ex.StackTrace, "Unable to import the EC' contact configuration from the old project file.", TypeMessageBox.Error, false));
                errorCounter += 1;
            }

            try
            {
                logger.WriteToLog(new Log(@"Importiere EC-Schleusen...", TypeMessageBox.Info, false));
                ImportECLock(connection, id);
            }
            catch (Exception ex)
            {
                logger.WriteToLog(new Log(ex, ex.StackTrace, "Unable to import the EC's air lock configuration from the old project file.", TypeMessageBox.Error, false));
                errorCounter += 1;
            }

            try
            {
                logger.WriteToLog(new Log(@"Importiere EC-Türöffner...", TypeMessageBox.Info, false));
                ImportECOpener(connection, id);
            }
            catch (Exception ex)
            {
                logger.WriteToLog(new Log(ex, ex.StackTrace, "Unable to import the EC's door opener configuration from the old project file.", TypeMessageBox.Error, false));
                errorCounter += 1;
            }

            try
            {
                logger.WriteToLog(new Log(@"Importiere EC-Rufe...", TypeMessageBox.Info, false));
                ImportECCalls(connection, id);
            }
            catch (Exception ex)
            {
                logger.WriteToLog(new Log(ex, ex.StackTrace, "Unable to import the EC's call configuration from the old project file.", TypeMessageBox.Error, false));
                errorCounter += 1;
            }
        }

        /// <summary>
        /// Imports the EC configuration
        /// </summary>
        /// <param name="connection"></param>
        private void ImportEcConfig(OleDbConnection connection, int id)
        {
            // strings
            string sqlEc = "SELECT ECSperrZeit, Password, MaxCards, MaxFingers, FPMAlarmkontakt FROM ECSetup WHERE ProjNr = @cond;";

            // A null connection ends this step with a log entry before anything is read.
            if (connection == null)
            {
                logger.WriteToLog(new Log(@"ImportEcConfig: Die Datenbankverbindung war geschlossen.", TypeMessageBox.Error, false));
                return;
            }

            // position counts the fields read so far and is printed in the failure message.
            int position = 1;
            try
            {
                // Opens only a closed connection, so an already open one is used as it is and
                // closed at the end of the step.
                if (connection.State == ConnectionState.Closed)
                    connection.Open();
                OleDbCommand cmdEc = new OleDbCommand(sqlEc, connection);
                cmdEc.Parameters.AddWithValue("@cond", id);
                OleDbDataReader reader = cmdEc.ExecuteReader();
                if (reader.HasRows)
                {
                    // Only the first ECSetup row is read.
                    reader.Read();

                    // lock time
                    byte lockTime = ImportHelper.GetByte(reader, "ECSperrZeit");
                    position++;

                    // password
                    string password = ImportHelper.GetString(reader, "Password");
                    position++;

                    // max cards
                    int maxCards = ImportHelper.GetInteger(reader, "MaxCards");
                    position++;

                    // max fingers
                    int maxFingers = ImportHelper.GetInteger(reader, "MaxFingers");
                    position++;

                    byte alarm = ImportHelper.GetByte(reader, "FPMAlarmkontakt");
                    position++;

                    // set values
                    ECSetupModel ecModel = projectmanager.ladeECSetup(XMLTypes.tempXML);
                    // Password and lock time are written into the EC setup loaded from the temp
                    // XML.
                    ecModel.EcPasswort = password;
                    position++;
                    ecModel.EcSperrZeitinMin = lockTime;
                }
            }
            catch (Exception ex)
            {
                logger.WriteToLog(new Log(ex, ex.StackTrace, string.Format("Beim Importieren der EC-Konfiguration ist es an Position {0} zu einem Fehler gekommen.", position), TypeMessageBox.Error, false));
            }

            // Placed after the try instead of a finally; the catch takes every exception, so this
            // line is always reached.
            if (connection.State == ConnectionState.Open)
                connection.Close();
        }
        /// <summary>
        /// Imports basic FPM settings and FPM data for all enabled doors
        /// </summary>
        /// <param name="connection"></param>
        private void ImportFPMData(OleDbConnection connection, int id)
        {
            logger.WriteToLog(new Log(@"Importiere FPM-Konfiguration...", TypeMessageBox.Info, false));

            // strings
            string sqlFP = "SELECT Nr, Kennung, TemplateData, DataCRC32, MinBQEnroll, MinMinEnroll, MinBQIdent, MinMinIdent, SecLevel, MasterDB FROM FPMData WHERE ProjNr = @cond;";

            // position numbers the FPM rows for the per-row and the outer failure messages.
            int position = 1;

            try
            {
                // Opens the shared connection without a state test, so it must be closed on entry;
                // the finally of the last EC sub-step leaves it closed.
                connection.Open();

                OleDbCommand cmdFP = new OleDbCommand(sqlFP, connection);
                cmdFP.Parameters.AddWithValue("@cond", id);
                OleDbDataReader reader = cmdFP.ExecuteReader();

                // Marks whether the shared security level has been taken yet; it comes from the
                // first row that reaches that block.
                bool first = false;
                // The FPM setup is loaded once; per-door entries are fetched from it by door
                // number inside the loop.
                FPMSetupModel setup = projectmanager.ladeECFPMSetup(XMLTypes.tempXML);

                if (reader.HasRows)
                {
                    while (reader.Read() && !isCancelled)
                    {
                        // subposition counts the fields read in this row and is printed in its
                        // failure message.
                        int subposition = 1;
                        FPMFingerDataEintrag model;

                        try
                        {
                            // nr / door nr
                            int nr = ImportHelper.GetShort(reader, "Nr");
                            // Nr is a door number; it selects both the FPM setup entry and the
                            // door model below.
                            subposition++;

                            // get fpm data entry
                            model = setup.getFPMIDWithTürNummer(nr);

                            // get door
                            TürModel[] doors = projectmanager.ladeTüren(XMLTypes.tempXML);
                            // Doors are reloaded from the temp XML for every row and matched by
                            // Number against Nr in invariant culture, e.g. Nr 2 matches "2".
                            TürModel door = doors.FirstOrDefault(nmbr => nmbr.Number.Equals(nr.ToString(CultureInfo.InvariantCulture)));

                            // Template data is taken over only when the setup has an entry for
                            // this door, the door exists and its FPM flag is set; otherwise the
                            // row only counts for the security level block further down.
                            if (model != null && door != null && door.IsFPMEnabled)
                            {
                                // Every per-door override passes 0 here; the Kennung column is
                                // handled separately after the override.
                                int kennung = 0;

                                // template data
                                byte[] templateDataArray = ImportHelper.GetByteArray(reader, "TemplateData");
                                subposition++;

                                // checksum
                                int templateHeaderCRC = ImportHelper.GetInteger(reader, "DataCRC32");
                                subposition++;

                                // min bq enrol
                                short minBQEnrol = ImportHelper.GetShort(reader, "MinBQEnroll");
                                subposition++;

                                // min min enrol
                                short minMinEnrol = ImportHelper.GetShort(reader, "MinMinEnroll");
                                subposition++;

                                // min bq indent
                                short minBQIdent = ImportHelper.GetShort(reader, "MinBQIdent");
                                subposition++;

                                // min min ident
                                short minMinIdent = ImportHelper.GetShort(reader, "MinMinIdent");
                                subposition++;

                                short secLevel = ImportHelper.GetShort(reader, "SecLevel");
                                subposition++;

                                short masterDB = ImportHelper.GetShort(reader, "MasterDB");
                                subposition++;

                                // overwrite single door data with important stuff
                                model.overrideWithData(kennung, templateDataArray, templateHeaderCRC, minBQEnrol, minMinEnrol, minBQIdent, minMinIdent, secLevel++, masterDB);
                                subposition++;

                                int kennziffer = ImportHelper.GetInteger(reader, "Kennung");
                                // A Kennung equal to 0x00FFFFFF is not stored; any other value
                                // replaces FPMKennziffer as text, so with several matching rows
                                // the last one is kept.
                                if (kennziffer != 0x00FFFFFF)
                                {
                                    setup.FPMKennziffer = kennziffer.ToString();
                                }
                            }

                            // write basic FPM data
                            if (!first)
                            {
                                // Runs for the first row that reaches this point, whether or not
                                // its door matched; the stored SecLevel is shifted by one for the
                                // slider, e.g. 2 becomes SliderIndex 3.
                                first = true;
                                int secLevel = ImportHelper.GetShort(reader, "SecLevel");
                                subposition++;
                                setup.SliderIndex = secLevel + 1;
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.WriteToLog(new Log(ex, ex.StackTrace, string.Format("Beim Importieren des {0}. FPMs ist es bei Schritt {1} zu einem Fehler gekommen.", position, subposition), TypeMessageBox.Error, false));
                            this.errorCounter += 1;
                        }
                        position++;
                    }
                    // Set after the loop whenever the query returned rows, also when some rows
                    // failed or a cancel ended the loop early; the setup is fetched again through
                    // the singleton manager.
                    XMLProjectdataManager.Instance.ladeECFPMSetup(XMLTypes.tempXML).FPMForProjectReadYet = true;
                }
            }
            catch (Exception ex)
            {
                // Counts failures outside a single row, such as Open, the query or loading the
                // setup.
                logger.WriteToLog(new Log(ex, ex.StackTrace, string.Format("Beim Importieren der Finger des FPMs ist es beim {0}. FPM zu Fehler gekommen.", position), TypeMessageBox.Error, false));
                errorCounter += 1;
            }
            finally
            {
                if (connection.State == ConnectionState.Open)
                    connection.Close();
            }
        }

        /// <summary>
        /// Imports EC switch contacts
        /// </summary>
        /// <param name="connection"></param>
        private void ImportECSwitchContact(OleDbConnection connection, int id)
        {
            // strings
            string sqlKontakte = "SELECT Kontaktnr, FunktionSchalt, SchaltName FROM ECKontaktSetup WHERE ProjNr = @cond;";

            // position numbers the contact rows for the failure messages.
            int position = 1;

            try
            {
                connection.Open();
                // handle contacts
                OleDbCommand cmdk = new OleDbCommand(sqlKontakte, connection);
                cmdk.Parameters.AddWithValue("@cond", id);
                OleDbDataReader readerk = cmdk.ExecuteReader();

                // hier nehmen wir die neue Schaltzeiteinstellungung
                string sqlSchaltzeit = "SELECT T1Min, T1Sec, T2Min, T2Sec, T3Min, T3Sec, T4Min, T4Sec, T5Min, T5Sec, T6Min, T6Sec, T7Min, T7Sec, T8Min, T8Sec FROM ECZeiten WHERE ProjNr = @cond;";
                OleDbCommand cmdm = new OleDbCommand(sqlSchaltzeit, connection);
                cmdm.Parameters.AddWithValue("@cond", id);
                // A second reader for ECZeiten is opened while the contacts reader is still open
                // on the same connection; it supplies the switch times by column name.
                OleDbDataReader readerm = cmdm.ExecuteReader();
                    
                if (readerk.HasRows)
                {
                    // Only the first ECZeiten row is used; when ECZeiten has no rows, the HasRows
                    // test further down skips the time section.
                    readerm.Read();
                     // read kontakte
                    BindingList<SchaltkontaktModel> kontakte = projectmanager.ladeSchaltkontakte(XMLTypes.tempXML);

                    while (readerk.Read() && !isCancelled)
                    {
                        int subposition = 1;

                        try
                        {
                            // id
                            byte ID = ImportHelper.GetByte(readerk, "Kontaktnr");
                            subposition++;

                            // select items
                            // get contacts
                            foreach (var kt in kontakte)
                            {
                                // Each row updates the contact model whose ID equals Kontaktnr; a
                                // row with no matching contact changes nothing.
                                if (kt.ID_AsInt == ID)
                                {
                                    subposition++;

                                    // name
                                    string name = ImportHelper.GetString(readerk, "SchaltName");
                                    subposition++;

                                    // kontakt-bereich
                                    bool bereich = ImportHelper.GetBool(readerk, "FunktionSchalt");
                                    subposition++;

                                    // schaltzeit-min
                                    string minKeyword = string.Format("T{0}Min", ID);
                                    // Column names are built from the contact number, e.g. contact
                                    // 3 reads T3Min and T3Sec; only T1 to T8 are selected, so a
                                    // higher number fails when its time is read.
                                    subposition++;

                                    // schaltzeit-second
                                    string secKeyword = string.Format("T{0}Sec", ID);
                                    // FunktionSchalt true stores the name of the global range,
                                    // false the name of the local one.
                                    subposition++;

                                      // write data
                                    kt.BereichToSave = bereich ? SchaltkontakteBereich.@global.ToString() : SchaltkontakteBereich.lokal.ToString();
                                    subposition++;

                                    kt.Name = name;
                                    // Times are stored as text of their byte values, e.g. 2
                                    // minutes and 30 seconds become "2" and "30".
                                    subposition++;

                                    // get switch times
                                    // new values
                                    if (readerm.HasRows)
                                    {
                                        byte minTime = ImportHelper.GetByte(readerm, minKeyword);
                                        subposition++;

                                        byte secTime = ImportHelper.GetByte(readerm, secKeyword);
                                        subposition++;

                                        kt.SchaltzeitenMin = minTime.ToString();
                                        subposition++;

                                        kt.SchaltzeitenSec = secTime.ToString();
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.WriteToLog(new Log(ex, ex.StackTrace, string.Format("Beim Importieren des {0}. Kontaks kam es an Position {1} zu einem Fehler", position, subposition), TypeMessageBox.Error, false));
                            this.errorCounter += 1;
                        }
                        position++;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.WriteToLog(new Log(ex, ex.StackTrace, string.Format("Beim Importieren der EC-Schaltkontakte ist es beim {0}. Kontakt zu einem Fehler gekommen.", position), TypeMessageBox.Error, false));
                errorCounter += 1;
            }
            finally
            {
                if (connection.State == ConnectionState.Open)
                    connection.Close();
            }
        }

        /// <summary>
        /// Imports EC lock data
        /// </summary>
        /// <param name="connection"></param>
        private void ImportECLock(OleDbConnection connection, int id)
        {
            // strings
            string sqlSchleuse = "SELECT SchleusenNr, Master, Slave FROM ECSchleusenSetup WHERE ProjNr = @cond;";

            int position = 1;
            try
            {
                connection.Open();
                OleDbCommand cmdSchleuse = new OleDbCommand(sqlSchleuse, connection);
                cmdSchleuse.Parameters.AddWithValue("@cond", id);
                OleDbDataReader readerSchleuse = cmdSchleuse.ExecuteReader();

                // hier nehmen wir die neue Schaltzeiteinstellungung
                string sqlSchaltzeit = "SELECT S1Min, S1Sec, S2Min, S2Sec, S3Min, S3Sec, S4Min, S4Sec FROM ECZeiten WHERE ProjNr = @cond;";
                OleDbCommand cmdm = new OleDbCommand(sqlSchaltzeit, connection);
                cmdm.Parameters.AddWithValue("@cond", id);
                OleDbDataReader readerS = cmdm.ExecuteReader();

                // Air locks are imported only when both the lock table and the times table have
                // rows for the project.
                if (readerS.HasRows && readerSchleuse.HasRows)
                {
                    // Times are read from the first ECZeiten row only.
                    readerS.Read();

                    BindingList<SchleuseModel> locks = projectmanager.ladeSchleusen(XMLTypes.tempXML);
                    BindingList<SchaltkontaktModel> contacts = projectmanager.ladeSchaltkontakte(XMLTypes.tempXML);

                    while (readerSchleuse.Read() && !isCancelled)
                    {
                        // check for correspondance with lock numbers; if found, get all settings
                        int subposition = 1;
                        try
                        {
                            byte nr = ImportHelper.GetByte(readerSchleuse, "SchleusenNr");
                            subposition++;
                            // A row updates the lock model whose ID_AsNumber equals SchleusenNr;
                            // rows without a matching lock change nothing.
                            foreach (var lockSwitch in locks)
                            {
                                // check for id
                                if (lockSwitch.ID_AsNumber == nr)
                                {
                                    subposition++;

                                    // lockswitches
                                    byte master = ImportHelper.GetByte(readerSchleuse, "Master");
                                    subposition++;

                                    byte slave = ImportHelper.GetByte(readerSchleuse, "Slave");
                                    subposition++;

                                    // Time columns follow the lock number, e.g. lock 2 reads S2Min
                                    // and S2Sec; only S1 to S4 are selected.
                                    string minString = string.Format("S{0}Min", nr);
                                    string secString = string.Format("S{0}Sec", nr);

                                    // new
                                    byte minTime = ImportHelper.GetByte(readerS, minString);
                                    subposition++;

                                    byte secTime = ImportHelper.GetByte(readerS, secString);
                                    subposition++;

                                    // get switches
                                    SchaltkontaktModel sM = null;
                                    SchaltkontaktModel sS = null;

                                    // Master and slave are looked up among the switch contacts by
                                    // ID; the search stops once both are found, and a number
                                    // without a contact leaves null for that side.
                                    foreach (var schalter in contacts)
                                    {
                                        if (master == schalter.ID_AsInt)
                                            sM = schalter;
                                        if (slave == schalter.ID_AsInt)
                                            sS = schalter;

                                        if (sM != null && sS != null)
                                            break;
                                    }

                                    lockSwitch.ImportData(minTime, secTime, sM, sS);
                                }
                            }
                        }
                        catch(Exception ex)
                        {
                            logger.WriteToLog(new Log(ex, ex.StackTrace, string.Format("Beim Importieren der {0}. Schleuße kam es an Position {1} zu einem Fehler", position, subposition), TypeMessageBox.Error, false));
                            this.errorCounter += 1;
                        }
                        position++;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.WriteToLog(new Log(ex, ex.StackTrace, 
                    string.Format("Beim Importieren der EC-Schleußen ist es bei der {0}. Schleuße zu einem Fehler gekommen.", position), 
                    TypeMessageBox.Error, false));
                errorCounter += 1;
            }
            finally
            {
                if (connection.State == ConnectionState.Open)
                    connection.Close();
            }
        }

        /// <summary>
        /// Imports ELM cards
        /// </summary>
        /// <param name="connection"></param>
        private void ImportECCards(OleDbConnection connection, int id)
        {
            string sqlEmpty = "SELECT Kartennr, CardZK, Text, TO1, TO2, TO3, TO4, TO5, TO6, TO7, TO8, " +
                "SO1, SO2, SO3, SO4, Zeitg, NR FROM ECCards WHERE ProjNr = @cond;";

            int position = 1;

            try
            {
                connection.Open();
                OleDbCommand cmd = new OleDbCommand(sqlEmpty, connection);
                cmd.Parameters.AddWithValue("@cond", id);
                OleDbDataReader reader = cmd.ExecuteReader();
                // The card model is loaded before the row test, but its entries are cleared only
                // when the project has cards, so an empty table leaves the existing entries in
                // place.
                ELMKartenEinträgeModel card = projectmanager.ladeELMKartenEinträge(XMLTypes.tempXML);
                if (reader.HasRows)
                {
                    card.löscheAlleEinträge();
                    while (reader.Read() && !isCancelled)
                    {
                        int subposition = 1;
                        try
                        {
                            // nr
                            ImportHelper.GetShort(reader, "Kartennr");
                            subposition++;

                            // kn
                            string kn = ImportHelper.GetString(reader, "CardZK");
                            subposition++;

                            // text
                            string beschreibung = ImportHelper.GetString(reader, "Text");
                            subposition++;

                            // to
                            bool to1 = ImportHelper.GetBool(reader, "TO1");
                            subposition++;

                            bool to2 = ImportHelper.GetBool(reader, "TO2");
                            subposition++;

                            bool to3 = ImportHelper.GetBool(reader, "TO3");
                            subposition++;

                            bool to4 = ImportHelper.GetBool(reader, "TO4");
                            subposition++;

                            bool to5 = ImportHelper.GetBool(reader, "TO5");
                            subposition++;

                            bool to6 = ImportHelper.GetBool(reader, "TO6");
                            subposition++;

                            bool to7 = ImportHelper.GetBool(reader, "TO7");
                            subposition++;

                            bool to8 = ImportHelper.GetBool(reader, "TO8");
                            subposition++;

                            // so
                            bool so1 = ImportHelper.GetBool(reader, "SO1");
                            subposition++;

                            bool so2 = ImportHelper.GetBool(reader, "SO2");
                            subposition++;

                            bool so3 = ImportHelper.GetBool(reader, "SO3");
                            subposition++;

                            bool so4 = ImportHelper.GetBool(reader, "SO4");
                            subposition++;

                            // ZG
                            bool zeitg = ImportHelper.GetBool(reader, "Zeitg");
                            subposition++;

                            // A false result from ImportNewEntry ends the loop and skips the
                            // remaining rows; the description dictionary below is still rebuilt.
                            if (!card.ImportNewEntry(kn, beschreibung, to1, to2, to3, to4, to5, to6, to7, to8,
                                so1, so2, so3, so4, zeitg))
                            {
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.WriteToLog(new Log(ex, ex.StackTrace, 
                                string.Format("Beim Importieren der {0}. EC-ELM-Karte ist es bei Schritt {1} zu einem Fehler gekommen.", position, subposition), 
                                TypeMessageBox.Error, false));
                            this.errorCounter += 1;
                        }
                        position++;
                    }
                    // Rebuilt once after all rows have been added.
                    card.fülleBeschreibungsDict();
                }
            }
            catch (Exception ex)
            {
                logger.WriteToLog(new Log(ex, ex.StackTrace, 
                    string.Format("Beim Importieren der EC-ELM-Karten ist es bei der {0}. Karte zu einem Fehler gekommen.", position), 
                    TypeMessageBox.Error, false));
                errorCounter += 1;
            }
            finally
            {
                if (connection.State == ConnectionState.Open)
                    connection.Close();
            }

            // Raised after the finally, so the ELM stage is reported also when it failed.
            OnImportProgressChanged(ImportProgress.EcElmData);
        }

        /// <summary>
        /// Imports COM Codes
        /// </summary>
        /// <param name="connection"></param>
        private void ImportECCode(OleDbConnection connection, int id)
        {
            string sqlCode = "SELECT Code, Text, TO1, TO2, TO3, TO4, TO5, TO6, TO7, TO8, " +
                "SO1, SO2, SO3, SO4, Zeitg, NR FROM ECCodes WHERE ProjNr = @cond;";

            int position = 1;
            try
            {
                connection.Open();

                OleDbCommand cmdCode = new OleDbCommand(sqlCode, connection);
                cmdCode.Parameters.AddWithValue("@cond", id);
                OleDbDataReader reader = cmdCode.ExecuteReader();
                COMEinträgeModel card = projectmanager.ladeECCOMEinträge(XMLTypes.tempXML);
                if (reader.HasRows)
                {
                    // As with the cards, existing codes are cleared only when the query returned
                    // rows.
                    card.löscheAlleEinträge();
                    while (reader.Read() && !isCancelled)
                    {
                        int subposition = 1;
                        try
                        {
                            // kn
                            string kn = ImportHelper.GetString(reader, "Code");
                            subposition++;

                            // text
                            string beschreibung = ImportHelper.GetString(reader, "Text");
                            subposition++;

                            // to
                            bool to1 = ImportHelper.GetBool(reader, "TO1");
                            subposition++;

                            bool to2 = ImportHelper.GetBool(reader, "TO2");
                            subposition++;

                            bool to3 = ImportHelper.GetBool(reader, "TO3");
                            subposition++;

                            bool to4 = ImportHelper.GetBool(reader, "TO4");
                            subposition++;

                            bool to5 = ImportHelper.GetBool(reader, "TO5");
                            subposition++;

                            bool to6 = ImportHelper.GetBool(reader, "TO6");
                            subposition++;

                            bool to7 = ImportHelper.GetBool(reader, "TO7");
                            subposition++;

                            bool to8 = ImportHelper.GetBool(reader, "TO8");
                            subposition++;

                            // so
                            bool so1 = ImportHelper.GetBool(reader, "SO1");
                            subposition++;

                            bool so2 = ImportHelper.GetBool(reader, "SO2");
                            subposition++;

                            bool so3 = ImportHelper.GetBool(reader, "SO3");
                            subposition++;

                            bool so4 = ImportHelper.GetBool(reader, "SO4");
                            subposition++;

                            // ZG
                            bool zeitg = ImportHelper.GetBool(reader, "Zeitg");
                            subposition++;

                            card.addNewEintrag(kn, beschreibung, to1, to2, to3, to4, to5, to6, to7, to8,
                                so1, so2, so3, so4, zeitg);
                        }
                        catch (Exception ex)
                        {
                            logger.WriteToLog(new Log(ex, ex.StackTrace, 
                                string.Format("Beim Importieren des {0}. EC-COM-Codes ist es bei Schritt {1} zu einem Fehler gekommen.", position, subposition), 
                                TypeMessageBox.Error, false));
                            this.errorCounter += 1;
                        }
                        position++;
                    }
                    // Rebuilt once after all codes have been added.
                    card.fülleBeschreibungsDict();
                }
            }
            catch (Exception ex)
            {
                logger.WriteToLog(new Log(ex, ex.StackTrace, 
                    string.Format("Beim Importieren der EC-COM-Codes ist es beim {0}. Code zu einem Fehler gekommen.", position), 
                    TypeMessageBox.Error, false));
                errorCounter += 1;
            }
            finally
            {
                if (connection.State == ConnectionState.Open)
                    connection.Close();
            }

            // Raised after the finally, so the COM stage is reported also when it failed.
            OnImportProgressChanged(ImportProgress.EcComData);
        }

        /// <summary>
        /// Imports EC/FPM data
        /// </summary>
        /// <param name="connection"></param>
        private void ImportECFingers(OleDbConnection connection, int id)
        {
            string sqlEmpty = "SELECT FingerNr, Text, TO1, TO2, TO3, TO4, TO5, TO6, TO7, TO8, " +
                "SO1, SO2, SO3, SO4, Zeitg, BQuality, AnzMinutien, Nr, TempDeleted, ID FROM ECFingers WHERE ProjNr = @cond;";

            int position = 1;
            try
            {
                connection.Open();

                OleDbCommand cmd = new OleDbCommand(sqlEmpty, connection);
                cmd.Parameters.AddWithValue("@cond", id);
                OleDbDataReader reader = cmd.ExecuteReader();
                FPMEinträgeModel fpm = projectmanager.ladeFPMFingerEinträge(XMLTypes.tempXML);
                if (reader.HasRows)
                {
                    string sqlNewKennung = "SELECT Kennung FROM FPMData WHERE ProjNr = @cond;";
                    OleDbCommand cmdNewK = new OleDbCommand(sqlNewKennung, connection);
                    cmdNewK.Parameters.AddWithValue("@cond", id);
                    // A second reader on FPMData is opened while the finger reader is open, to
                    // fetch one Kennung that all fingers share.
                    OleDbDataReader readerNewK = cmdNewK.ExecuteReader();

                    // Stays -1 when FPMData has no row for the project; otherwise it takes the
                    // first row's Kennung.
                    int kennung = -1;
                    if (readerNewK.HasRows)
                    {
                        readerNewK.Read();
                        kennung = ImportHelper.GetInteger(readerNewK, "Kennung");
                        // Disposed after reading, so only the finger reader stays in use for the
                        // loop.
                        readerNewK.Dispose();
                    }

                    // Existing finger entries are cleared only when the project has finger rows.
                    fpm.löscheAlleEinträge();
                    while (reader.Read() && !isCancelled)
                    {
                        int subposition = 1;
                        try
                        {
                            // nr
                            int nr = ImportHelper.GetInteger(reader, "FingerNr");
                            subposition++;

                            // text
                            string beschreibung = ImportHelper.GetString(reader, "Text");
                            subposition++;

                            // to
                            bool to1 = ImportHelper.GetBool(reader, "TO1");
                            subposition++;

                            bool to2 = ImportHelper.GetBool(reader, "TO2");
                            subposition++;

                            bool to3 = ImportHelper.GetBool(reader, "TO3");
                            subposition++;

                            bool to4 = ImportHelper.GetBool(reader, "TO4");
                            subposition++;

                            bool to5 = ImportHelper.GetBool(reader, "TO5");
                            subposition++;

                            bool to6 = ImportHelper.GetBool(reader, "TO6");
                            subposition++;

                            bool to7 = ImportHelper.GetBool(reader, "TO7");
                            subposition++;

                            bool to8 = ImportHelper.GetBool(reader, "TO8");
                            subposition++;

                            // so
                            bool so1 = ImportHelper.GetBool(reader, "SO1");
                            subposition++;

                            bool so2 = ImportHelper.GetBool(reader, "SO2");
                            subposition++;

                            bool so3 = ImportHelper.GetBool(reader, "SO3");
                            subposition++;

                            bool so4 = ImportHelper.GetBool(reader, "SO4");
                            subposition++;

                            // ZG
                            bool zeitg = ImportHelper.GetBool(reader, "Zeitg");
                            subposition++;

                            // BQuality and AnzMinutien are read as short values and widened to
                            // int.
                            int bq = ImportHelper.GetShort(reader, "BQuality");
                            subposition++;

                            int min = ImportHelper.GetShort(reader, "AnzMinutien");
                            subposition++;

                            // The entry is built from finger number, shared Kennung and the output
                            // flags, with true as the last argument for every imported finger; a
                            // false result ends the loop.
                            if (!fpm.ImportNewEntry(
                                nr, kennung, to1, to2, to3, to4, to5, to6, to7, to8, so1, so2, so3, so4, zeitg, true))
                            {
                                break;
                            }

                            subposition++;

                            // Quality, minutiae count and description are set on
                            // AusgewählterEintrag after ImportNewEntry succeeded, rather than
                            // passed to it.
                            fpm.AusgewählterEintrag.BildQualität = bq;

                            subposition++;
                            fpm.AusgewählterEintrag.AnzMinutien = min;

                            subposition++;
                            fpm.AusgewählterEintrag.Beschreibung = beschreibung;
                        }
                        catch (Exception ex)
                        {
                            logger.WriteToLog(new Log(ex, ex.StackTrace,
                                string.Format("Beim Importieren der {0}. Finger-Konfiguration ist es bei Schritt {1} zu einem Fehler gekommen.", position, subposition),
                                TypeMessageBox.Error, false));
                            errorCounter += 1;
                        }
                        position++;
                    }

                    // after the import, we set all fingers to "confirmed"
                    fpm.setAllEntryToBestätigt();
                    // Flags and the four lookup dictionaries are rebuilt from the full entry list
                    // after the loop, also when it ended through a break or a cancel.
                    fpm.setFlagsForAllEntries();
                    fpm.fülleBeschreibungsDict();
                    fpm.fülleBestätigtDict();
                    fpm.fülleBQDict();
                    fpm.fülleMinutienDict();
                }
            }
            catch (Exception ex)
            {
                logger.WriteToLog(new Log(ex, ex.StackTrace,
                    string.Format("Beim Importieren der EC-Finger-Konfiguration ist es beim {0}. Finger zu einem Fehler gekommen.", position),
                    TypeMessageBox.Error, false));
                errorCounter += 1;
            }
            finally
            {
                if (connection.State == ConnectionState.Open)
                    connection.Close();
            }

            // Raised after the finally, so the FPM finger stage is reported also when it failed.
            OnImportProgressChanged(ImportProgress.EcFpmData);
        }
        /// <summary>
        /// Imports EC openers (internal, external, contact)
        /// </summary>
        /// <param name="connection"></param>
        private void ImportECOpener(OleDbConnection connection, int id)
        {
            string sqlECTuermatik = "SELECT IntExt, TO1, TO2, TO3, TO4, TO5, TO6, TO7, TO8, " +
                "SO1, SO2, SO3, SO4, Zeitg FROM ECTuermatik WHERE ProjNr = @cond;";

            int position = 1;
            try
            {
                connection.Open();

                OleDbCommand cmd = new OleDbCommand(sqlECTuermatik, connection);
                cmd.Parameters.AddWithValue("@cond", id);
                OleDbDataReader reader = cmd.ExecuteReader();
                // Only the first element of each list is written, so with several rows of the same
                // IntExt the values of the last such row remain.
                BindingList<ÖffnertasteModel> opener = projectmanager.ladeÖffnertastenIntern(XMLTypes.tempXML);
                BindingList<ÖffnertasteModel> extOpener = projectmanager.ladeÖffnertastenExtern(XMLTypes.tempXML);
                if (reader.HasRows)
                {
                    while (reader.Read() && !isCancelled)
                    {
                        int subposition = 1;
                        try
                        {
                            // IntExt
                            byte intExt = ImportHelper.GetByte(reader, "IntExt");

                            // IntExt 1 selects the external opener and 0 the internal one; any
                            // other value leaves both unchanged.
                            if (intExt == 1)
                            {
                                // subposition 2 or 3 records which branch was running when a
                                // failure is logged.
                                subposition = 2;
                                extOpener[0].ImportData(
                                    ImportHelper.GetBool(reader, "TO1"),
                                    ImportHelper.GetBool(reader, "TO2"),
                                    ImportHelper.GetBool(reader, "TO3"),
                                    ImportHelper.GetBool(reader, "TO4"),
                                    ImportHelper.GetBool(reader, "TO5"),
                                    ImportHelper.GetBool(reader, "TO6"),
                                    ImportHelper.GetBool(reader, "TO7"),
                                    ImportHelper.GetBool(reader, "TO8"),
                                    ImportHelper.GetBool(reader, "SO1"),
                                    ImportHelper.GetBool(reader, "SO2"),
                                    ImportHelper.GetBool(reader, "SO3"),
                                    ImportHelper.GetBool(reader, "SO4"),
                                    ImportHelper.GetBool(reader, "Zeitg")
                                    );
                            }
                            else if (intExt == 0)
                            {
                                subposition = 3;
                                opener[0].ImportData(
                                    ImportHelper.GetBool(reader, "TO1"),
                                    ImportHelper.GetBool(reader, "TO2"),
                                    ImportHelper.GetBool(reader, "TO3"),
                                    ImportHelper.GetBool(reader, "TO4"),
                                    ImportHelper.GetBool(reader, "TO5"),
                                    ImportHelper.GetBool(reader, "TO6"),
                                    ImportHelper.GetBool(reader, "TO7"),
                                    ImportHelper.GetBool(reader, "TO8"),
                                    ImportHelper.GetBool(reader, "SO1"),
                                    ImportHelper.GetBool(reader, "SO2"),
                                    ImportHelper.GetBool(reader, "SO3"),
                                    ImportHelper.GetBool(reader, "SO4"),
                                    ImportHelper.GetBool(reader, "Zeitg")
                                    );
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.WriteToLog(new Log(ex, ex.StackTrace,
                                string.Format("Beim Importieren des {0}. Öffners kam es an Position {1} zu einem Fehler", position, subposition),
                                TypeMessageBox.Error, false));
                            this.errorCounter += 1;
                        }
                        position++;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.WriteToLog(new Log(ex, ex.StackTrace, 
                    string.Format("Beim Importieren der EC Türöffner ist beim {0} Türöffner ein Fehler aufgetreten.", position), 
                    TypeMessageBox.Error, false));
                position++;
                errorCounter += 1;
            }
            finally
            {
                if (connection.State == ConnectionState.Open)
                    connection.Close();
            }

        }

        /// <summary>
        /// Imports EC doorcalls
        /// </summary>
        /// <param name="connection"></param>
        private void ImportECCalls(OleDbConnection connection, int id)
        {
            string sqlExtCalls = "SELECT TuerNr, Ruf, Service, ID FROM ECExtRuf WHERE ProjNr = @cond;";

            try
            {
                connection.Open();

                OleDbCommand cmd = new OleDbCommand(sqlExtCalls, connection);
                cmd.Parameters.AddWithValue("@cond", id);
                OleDbDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    // keep track of calls
                    Dictionary<string, int> calls = new Dictionary<string, int>();

                    // add all possible calls
                    for (int i = 1; i <= 8; i++)
                    {
                        calls.Add(i.ToString(), 0);
                    }

                    while (reader.Read() && !isCancelled)
                    {
                        byte door = ImportHelper.GetByte(reader, "TuerNr");
                        bool ring = ImportHelper.GetBool(reader, "Ruf");
                        int specialist = ImportHelper.GetInteger(reader, "ID");

                        if (ring)
                        {
                            // A row with Ruf set stores its ID for that door, e.g. door 3, Ruf
                            // true, ID 17 sets calls["3"] = 17; a later row for the same door
                            // overwrites it, rows with Ruf false change nothing. The indexer adds
                            // a key for a door outside 1 to 8, and that key is never passed on.
                            calls[door.ToString()] = specialist;
                        }
                    }

                    ÖffnerTasteExtRufModel call = projectmanager.ladeÖffnertasteRufExternModel(XMLTypes.tempXML);
                    // Passes the eight IDs in door order, from door 1 to door 8.
                    call.ImportData(
                        calls["1"],
                        calls["2"],
                        calls["3"],
                        calls["4"],
                        calls["5"],
                        calls["6"],
                        calls["7"],
                        calls["8"]);
                }
            }
            catch (Exception ex)
            {
                logger.WriteToLog(new Log(ex, ex.StackTrace, @"Beim Importieren der EC Rufe ist ein Fehler aufgetreten.", 
                    TypeMessageBox.Error, false));
                errorCounter += 1;
            }
            finally
            {
                if (connection.State == ConnectionState.Open)
                    connection.Close();
            }
        }
        #endregion

        #region DRM import
        /// <summary>
        /// Imports basic DRM settings
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="id"></param>
        private void ImportDRMSettings(OleDbConnection connection, int id)
        {
            string sqlDRM = "SELECT DRMAdr, Ruhetext_TO, Alph_Rep_Verz, Bl_Viele_Eintraege, Bl_Beschl_Zeich, Repeat_Mode, Zus_Txt_Anzeige, Bl_Alphabet, " +
                "Bl_Langsam, Bl_Schnell, Bl_Langsam_Zeich, Bl_Schnell_Zeich, Bl_Wenig_Eintraege FROM DRMSettings WHERE ProjNr = @cond;";

            logger.WriteToLog(new Log(@"Importiere DRM-Konfiguration...", TypeMessageBox.Info, false));

            // position marks the last field read and subposition is filled through the ref
            // argument of the expert import; the failure message prints them as
            // position_subposition, e.g. 4_0 when reading Bl_Beschl_Zeich fails.
            int position = 1;
            int subposition = 0;
            try
            {
                connection.Open();

                OleDbCommand cmdDRM = new OleDbCommand(sqlDRM, connection);
                cmdDRM.Parameters.AddWithValue("@cond", id);
                OleDbDataReader reader = cmdDRM.ExecuteReader();
                // DRM setup, expert settings and idle text models are loaded from the temp XML
                // before the row test.
                DRMSetupModel drmSetup = projectmanager.ladeDRMSetup(XMLTypes.tempXML);
                ExpertenEinstellungenModel expert = projectmanager.ladeDRMExpertenEinstellungen(XMLTypes.tempXML);
                DRMRuhetextModel drmText = projectmanager.ladeDRMRuhetext(XMLTypes.tempXML);

                if (reader.HasRows)
                {
                    // Only the first DRMSettings row is used.
                    reader.Read();

                    byte waitingBreaks = ImportHelper.GetByte(reader, "Alph_Rep_Verz");
                    position = 2;

                    byte repeatMode = ImportHelper.GetByte(reader, "Repeat_Mode");
                    position = 3;

                    byte manyEntryBreaks = ImportHelper.GetByte(reader, "Bl_Viele_Eintraege");
                    position = 4;

                    byte commandBreaks = ImportHelper.GetByte(reader, "Bl_Beschl_Zeich");
                    position = 5;

                    byte letterBreaks = ImportHelper.GetByte(reader, "Bl_Alphabet");
                    position = 6;

                    byte slowTextBreaks = ImportHelper.GetByte(reader, "Bl_Langsam");
                    position = 7;

                    byte fastTextBreaks = ImportHelper.GetByte(reader, "Bl_Schnell");
                    position = 8;

                    // commands
                    byte slowCommandBreaks = ImportHelper.GetByte(reader, "Bl_Langsam_Zeich");
                    position = 9;

                    byte fastCommandBreaks = ImportHelper.GetByte(reader, "Bl_Schnell_Zeich");
                    position = 10;

                    byte fewEntryBreaks = ImportHelper.GetByte(reader, "Bl_Wenig_Eintraege");
                    // The ten timing bytes go to the expert settings in one call, which also
                    // receives subposition by reference for the failure message.
                    position = 11;


                    // import data
                    expert.ImportData(
                        waitingBreaks, repeatMode, manyEntryBreaks, commandBreaks,
                        letterBreaks, slowTextBreaks, fastTextBreaks, slowCommandBreaks, fastCommandBreaks,
                        fewEntryBreaks, ref subposition);
                    // The idle text timeout is stored as the decimal text of its byte, e.g. 5
                    // becomes "5".
                    position = 12;

                    // get DRM Idle Text Timeout
                    drmText.TimeOut = ImportHelper.GetByte(reader, "Ruhetext_TO").ToString();
                    position = 13;

                    // zusatztext
                    byte zt = ImportHelper.GetByte(reader, "Zus_Txt_Anzeige");
                    // Zus_Txt_Anzeige 0 selects RationSelect.First, any other value Second.
                    drmSetup.Zusatzanzeige = zt == 0 ? RationSelect.First : RationSelect.Second;
                }
            }
            catch (Exception ex)
            {
                logger.WriteToLog(new Log(ex, ex.StackTrace, 
                    string.Format("Beim Importieren der DRM-Konfiguration ist an Position {0}_{1} ein Fehler aufgetreten. Möglicherweise wurde nicht die komplette Konfiguration übernommen.", position, subposition), TypeMessageBox.Error, false));
                errorCounter += 1;
            }
            finally
            {
                if (connection.State == ConnectionState.Open)
                    connection.Close();
            }
        }
        #endregion
        #endregion
    }
}
