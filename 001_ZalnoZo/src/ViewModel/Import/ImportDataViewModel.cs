using System.Windows;
using Microsoft.Win32;
using ZalnoZo.Controller;
using ZalnoZo.Helpers;
using ZalnoZo.Model.Import;
using ZalnoZo.Resources;
using ZalnoZo.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Input;
using System.Windows.Threading;
using System.IO;
using System.Collections.ObjectModel;

namespace ZalnoZo.ViewModel.Import
{
    /// <summary>
    /// Drives the import dialog: pick a ZIP, uncompress it, list customers, pick a customer and
    /// project, then import; controller callbacks may arrive off the UI thread.
    /// </summary>
    internal class ImportDataViewModel : ViewModelBase
    {
        #region private static members

        /// <summary>
        /// Shared controller singleton; its events are subscribed in the constructor and removed
        /// when a newer view model replaces this one.
        /// </summary>
        private static ImportController import = ImportController.Instance;

        /// <summary>
        /// The view model currently subscribed to the controller events.
        /// </summary>
        private static ImportDataViewModel current;

        #endregion

        #region private members

        private Dispatcher dispatcher;
        private string archiveName = string.Empty;
        private bool isArchiveLoaded;
        private bool isCustomerSelected;
        private bool isProjectSelected;
        private CustomerModel selectedCustomer;
        private ProjectModel selectedProject;
        private Window window;
        private List<ProjectModel> projectListing = new List<ProjectModel>();

        #endregion

        #region constructor

        public ImportDataViewModel()
        {
            DisplayName = "ImportDataViewModel";
            // Captured so controller callbacks from worker threads can be marshalled back to the
            // thread that created this view model.
            this.dispatcher = Dispatcher.CurrentDispatcher;

            this.SelectArchiveCommand = new RelayCommand(this.SelectArchive);
            this.StartImportCommand = new RelayCommand(this.StartImport);
            this.CancelImportCommand = new RelayCommand(this.CancelImport);

            if (current != null)
            {
                current.DetachControllerEvents();
            }
            current = this;

            import.ArchiveUncompressed += this.ArchiveUncompressed;
            import.ArchiveContentRetrieved += this.ArchiveContentRetrieved;
            import.ImportCompleted += this.ImportCompleted;

            this.AvailableCustomers = new ObservableCollection<CustomerModel>();
            this.CustomerProjects = new ObservableCollection<ProjectModel>();
        }

        #endregion

        #region ICommand properties

        /// <summary>
        /// Gets the select archive command.
        /// </summary>
        /// <value>
        /// The select archive command.
        /// </value>
        public ICommand SelectArchiveCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the cancel import command.
        /// </summary>
        /// <value>
        /// The cancel import command.
        /// </value>
        public ICommand CancelImportCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the start import command.
        /// </summary>
        /// <value>
        /// The start import command.
        /// </value>
        public ICommand StartImportCommand
        {
            get;
            private set;
        }

        #endregion

        #region public latch properties

        /// <summary>
        /// Gets or sets a value indicating whether this instance is archive loaded.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is archive loaded; otherwise, <c>false</c>.
        /// </value>
        public bool IsArchiveLoaded
        {
            get { return this.isArchiveLoaded; }
            set
            {
                this.isArchiveLoaded = value;
                OnPropertyChanged("IsArchiveLoaded");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is customer selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is customer selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsCustomerSelected
        {
            get { return this.isCustomerSelected; }
            set
            {
                this.isCustomerSelected = value;
                OnPropertyChanged("IsCustomerSelected");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is project selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is project selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsProjectSelected
        {
            get { return this.isProjectSelected; }
            set
            {
                this.isProjectSelected = value;
                OnPropertyChanged("IsProjectSelected");
            }
        }

        #endregion

        #region public view properties

        /// <summary>
        /// Gets or sets the name of the archive.
        /// </summary>
        /// <value>
        /// The name of the archive.
        /// </value>
        public string ArchiveName
        {
            get { return this.archiveName; }
            set 
            { 
                this.archiveName = value;
                OnPropertyChanged("ArchiveName");
            }
        }

        /// <summary>
        /// Gets or sets the selected customer.
        /// </summary>
        /// <value>
        /// The selected customer.
        /// </value>
        public CustomerModel SelectedCustomer
        {
            get { return this.selectedCustomer; }
            set
            {
                if (this.selectedCustomer != value)
                {
                    this.selectedCustomer = value;
                    // Clearing the customer leaves the previous project list and the
                    // IsCustomerSelected flag unchanged.
                    if (value != null)
                    {
                        this.UpdateCustomerProjects();
                    }
                }
                OnPropertyChanged("SelectedCustomer");
            }
        }

        /// <summary>
        /// Gets or sets the selected project.
        /// </summary>
        /// <value>
        /// The selected project.
        /// </value>
        public ProjectModel SelectedProject
        {
            get { return this.selectedProject; }
            set
            {
                if (this.selectedProject != value)
                {
                    this.selectedProject = value;
                    // Set on any change, including to null, so the flag can stay true after the
                    // selection is cleared.
                    this.IsProjectSelected = true;
                }
                OnPropertyChanged("SelectedProject");
            }
        }

        #endregion

        #region public collections

        /// <summary>
        /// Gets or sets the available customers.
        /// </summary>
        /// <value>
        /// The available customers.
        /// </value>
        public ObservableCollection<CustomerModel> AvailableCustomers
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the customer projects.
        /// </summary>
        /// <value>
        /// The customer projects.
        /// </value>
        public ObservableCollection<ProjectModel> CustomerProjects
        {
            get;
            set;
        }

        #endregion

        #region command after greyouts

        /// <summary>
        /// Select Archive
        /// </summary>
        /// <param name="parameter"></param>
        private void SelectArchive(object parameter)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "ZIP Files (.zip)|*.zip|All Files (*.*)|*.*";
            dlg.FilterIndex = 1;
            dlg.CheckFileExists = true;
            dlg.Multiselect = false;

            var result = dlg.ShowDialog();
            if (result == true)
            {
                ArchiveName = Path.GetFileName(dlg.FileName);
                // The wait cursor stays until ArchiveContentRetrieved or the error branch of
                // ArchiveUncompressed releases it.
                GlobalHelpers.setMouseCursorForDifferentThread();
                import.UncompressArchive(dlg.FileName);
            }

        }

        /// <summary>
        /// Start Import
        /// </summary>
        /// <param name="parameter"></param>
        private void StartImport(object parameter)
        {
            // Import runs only with both a customer and a project; the window is kept so a
            // successful completion can close it.
            if (this.SelectedCustomer != null && this.SelectedProject != null)
            {
                this.window = parameter as Window;
                import.ImportSelectedProject(this.SelectedCustomer, this.SelectedProject);
            }
        }

        /// <summary>
        /// Cancel Import
        /// </summary>
        /// <param name="parameter"></param>
        private void CancelImport(object parameter)
        {
            if(import.IsImporting)
            {
                // Dropping the window reference keeps a completion event raised by the cancel from
                // closing the dialog.
                this.window = null;
                import.CancelImport();
            }
            else
            {
                this.window = parameter as Window;
                this.CloseWindow();
            }
        }

        #endregion
        #region controller events listener

        /// <summary>
        /// Archive was uncompressed.
        /// </summary>
        /// <param name="result">if set to <c>true</c> Archive uncompressed successfully.</param>
        private void ArchiveUncompressed(bool result)
        {
            // Re-posts itself through the dispatcher when raised on another thread, so UI-bound
            // state and message boxes run on the UI thread.
            if (this.dispatcher.Thread == Thread.CurrentThread)
            {
                if (result)
                {
                    import.RetrieveArchiveContent();
                }
                else
                {
                    GlobalHelpers.releaseMouseCursorForDifferentThread();
                    MessageController.ErrorBox(Informessages.ImportArchiveError);
                }
            }
            else
            {
                this.dispatcher.BeginInvoke(new Action<bool>(this.ArchiveUncompressed), new object[] { result });
            }
        }

        /// <summary>
        /// Archive content was retrieved.
        /// </summary>
        /// <param name="customers">All customers.</param>
        /// <param name="projects">All project.</param>
        private void ArchiveContentRetrieved(ICollection<CustomerModel> customers, ICollection<ProjectModel> projects)
        {
            if (this.dispatcher.Thread == Thread.CurrentThread)
            {
                // Fills the customer list directly, but keeps projects in a private list; they are
                // only shown once a customer is selected.
                this.IsArchiveLoaded = true;

                this.AvailableCustomers.Clear();
                foreach (var customer in customers)
                {
                    this.AvailableCustomers.Add(customer);
                }
                this.projectListing.Clear();
                this.projectListing.AddRange(projects);
                GlobalHelpers.releaseMouseCursorForDifferentThread();
            }
            else
            {
                this.dispatcher.BeginInvoke(new Action<ICollection<CustomerModel>, ICollection<ProjectModel>>(
                    this.ArchiveContentRetrieved), 
                    new object[] { customers, projects });
            }
        }

        /// <summary>
        /// Updates the customer projects.
        /// </summary>
        private void UpdateCustomerProjects()
        {
            // Shows only the projects whose KndId matches the selected customer.
            this.CustomerProjects.Clear();

            foreach (var project in this.projectListing)
            {
                if (project.KndId == this.SelectedCustomer.KndId)
                {
                    this.CustomerProjects.Add(project);
                }
            }

            this.IsCustomerSelected = true;
        }

        /// <summary>
        /// Importing was finished.
        /// </summary>
        private void ImportCompleted(bool successfull)
        {
            // The trees are refreshed even when the import failed, since part of the data may
            // already have been written.
            GeräteAccessNodeController.Instance.updateAnschlussController();
            ViewModelUpdateController.Instance.updateFullTreeViewAndSelectFirstRoot();
            if (successfull)
                this.CloseWindow();
            if (ImportController.Instance.ErrorCounter > 0)
            {
                //am letzten zeigen, da oft noch weiter Fehler kommen.
                MessageController.WarnBox(string.Format(Informessages.ImportFinishedWithErrors,
                                                        ImportController.Instance.ErrorCounter));
            }
        }

        #endregion

        #region subscription helper

        /// <summary>
        /// Removes this instance's handlers from the controller events.
        /// </summary>
        private void DetachControllerEvents()
        {
            import.ArchiveUncompressed -= this.ArchiveUncompressed;
            import.ArchiveContentRetrieved -= this.ArchiveContentRetrieved;
            import.ImportCompleted -= this.ImportCompleted;
        }

        #endregion

        #region window helper

        /// <summary>
        /// Closes the window.
        /// </summary>
        private void CloseWindow()
        {
            // Closing a window must happen on its owning thread; a null window, as after a cancel,
            // is skipped.
            if (this.dispatcher.Thread == Thread.CurrentThread)
            {
                if (this.window != null)
                {
                    this.window.Close();
                }
            }
            else
            {
                this.dispatcher.BeginInvoke(new Action(this.CloseWindow));
            }
        }

        #endregion
    }
}
