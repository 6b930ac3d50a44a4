/*
 * Connects WPF elements to context help: two attached properties mark an element with a help
 * string and a tooltip flag, and a class-wide binding of the Help command sends that command from
 * any FrameworkElement to CanExecute and Executed. Executed passes both values to ShowHelp.
 * ShowHelp either opens a compiled help file at the topic given by the string, or shows a help
 * window by the mouse with a title and text cut from the string. The help file is chosen by the
 * culture in the settings. The static constructor must run before the binding exists; the first
 * use of any static member, such as SetHelpString, triggers it.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using ZalnoZo.CustomControlls;
using ZalnoZo.Data;
using ZalnoZo.Helpers;
using ZalnoZo.Properties;
using ZalnoZo.View.Optionen;
using Application = System.Windows.Forms.Application;
using Control = System.Windows.Forms.Control;
using Controls = System.Windows.Controls;
using Help = System.Windows.Forms.Help;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using TextBox = System.Windows.Controls.TextBox;
using ToolTip = System.Windows.Controls.ToolTip;

namespace ZalnoZo.Controller
{    
    internal class HelpProvider
    {
        public static readonly DependencyProperty HelpStringProperty;
        public static readonly DependencyProperty ToolTipDependencyProperty;

        /// <summary>
        /// Lock object guarding the lazy creation of the single instance below.
        /// </summary>
        private static readonly object padlock = new object();
        private static HelpProvider instance;
        /// <summary>
        /// Creates the instance on first access; the check-and-create runs under the lock, so two
        /// threads cannot both construct one. Every read takes the lock, even after creation.
        /// </summary>
        public static HelpProvider Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new HelpProvider();
                    }
                    return instance;
                }
            }
        }
        static HelpProvider()
        {
            // Both properties are registered as attached with no metadata, so unset elements
            // return the type default: null for the help string, false for the tooltip flag.
            HelpStringProperty = DependencyProperty.RegisterAttached("HelpString", typeof(string), typeof(HelpProvider));
            ToolTipDependencyProperty = DependencyProperty.RegisterAttached("ToolTip", typeof(bool), typeof(HelpProvider));

            // Binding at class level for FrameworkElement means the Help command (by default bound
            // to F1) reaching any element is handled here without per-element bindings.
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(ApplicationCommands.Help, Executed, CanExecute));
        }

        #region Show Method

        /// <summary>
        /// Enables the command when the element has a help string, or else when its tooltip flag is
        /// true; in all other cases CanExecute keeps its default false.
        /// </summary>
        private static void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            
            if (GetHelpString(element) != null)
            {
                e.CanExecute = true;
            }
            else
            {
                GetToolTip(element);
                if (GetToolTip(element))
                {
                    e.CanExecute = true;
                }
            }
        }

        private static void Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The hard cast throws if the sender is not a FrameworkElement; both attached values
            // are read from that same sender.
            FrameworkElement element = (FrameworkElement)sender;
            ShowHelp(element, GetHelpString(sender as FrameworkElement), GetToolTip(sender as FrameworkElement));
        }
        #endregion
        #region Attached Property
        public static string GetHelpString(DependencyObject obj)
        {
            return (string)obj.GetValue(HelpStringProperty);
        }

        public static void SetHelpString(DependencyObject obj, string value)
        {
            obj.SetValue(HelpStringProperty, value);
        }
        public static bool GetToolTip(DependencyObject obj)
        {
            return (bool)obj.GetValue(ToolTipDependencyProperty);
        }

        public static void SetToolTip(DependencyObject obj, bool value)
        {
            obj.SetValue(ToolTipDependencyProperty, value);
        }
        #endregion
        /// <summary>
        /// Maps the culture name stored in Settings to a help file under the Data folder beside the
        /// executable. Any value not listed, including null, falls to the default branch, which
        /// yields the same path as de-DE.
        /// </summary>
        private static string getHelpPathForLanguage()
        {
            string settingslanguage = Settings.Default.CultureInfo;

            string currenthelppath = "";

            switch (settingslanguage)
            {
                case "da-DK":
                    currenthelppath = Application.StartupPath + "\\Data\\da\\BRIVOTO602DA.chm";
                    break;
                case "nl-NL":
                    currenthelppath = Application.StartupPath + "\\Data\\nl\\BRIVOTO602NL.chm";
                    break;
                case "fr-FR":
                    currenthelppath = Application.StartupPath + "\\Data\\fr\\BRIVOTO602FR.chm";
                    break;
                case "it-IT":
                    currenthelppath = Application.StartupPath + "\\Data\\it\\BRIVOTO602IT.chm";
                    break;
                case "de-DE":
                    currenthelppath = Application.StartupPath + "\\Data\\de\\BRIVOTO602GE.chm";
                    break;
                case "en-US":
                    currenthelppath = Application.StartupPath + "\\Data\\en\\BRIVOTO602EN.chm";
                    break;
                default:
                    currenthelppath = Application.StartupPath + "\\Data\\de\\BRIVOTO602GE.chm";
                    break;
            }
            return currenthelppath;
        }
        /// <summary>
        /// Null or empty help strings show nothing; only the start is logged. With istooltip false
        /// the string is passed as the topic ID of the help file; with istooltip true it is split
        /// into a title and a text for a help window.
        /// </summary>
        public static void ShowHelp(FrameworkElement frameworkelement, string helpstring,bool istooltip)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, System.Reflection.MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, frameworkelement, helpstring, istooltip), Globals.LogLevel.Info);
            if (!istooltip && !String.IsNullOrEmpty(helpstring))
            {                
                // Help.ShowHelp needs a Windows Forms Control as parent, and the caller here is a
                // WPF element, so a new unattached Control is passed.
                Control control = new Control(); // pseudo-control
                String currenthelppath = getHelpPathForLanguage();
                
                // A missing file is reported with the HP1 message followed by the full path
                // instead of calling Help.ShowHelp.
                if (System.IO.File.Exists(currenthelppath))
                {
                    LoggingHandler.Instance.WriteToLog(new Log("Öffne Hilfe mit Index:" + helpstring, Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                    Help.ShowHelp(control,currenthelppath, HelpNavigator.TopicId, helpstring);
                }
                else
                {
                    MessageController.ErrorBox(Resources.Informessages.HP1 + " " + currenthelppath);
                }
            }
            else if (istooltip && !String.IsNullOrEmpty(helpstring))
            {
                #region position tooltip window

                // The mouse position relative to the element is turned into screen coordinates so
                // the window can be placed beside the cursor.
                System.Windows.Point pointmain = frameworkelement.PointToScreen(Mouse.GetPosition(frameworkelement));

            
                Hilfewindow window = new Hilfewindow();
                // Offsets of 10 and 12 put the window's top-left corner right of and below the
                // pointer, e.g. a pointer at (400, 300) gives Left 410 and Top 312.
                window.Left = pointmain.X + 10;
                window.Top = pointmain.Y + 12;

                #endregion
                #region Set Titlename and Content

                // The text before the separator is appended to the window's existing title. If the
                // separator is missing, IndexOf returns -1 and that value goes to Left and Mid
                // unchanged.
                window.Title +=  helpstring.Left(helpstring.IndexOf(Globals.KONTEXT_TOPIC_SEPARATOR));
                // The body starts just past the separator and takes the rest of the string: with
                // the separator at index 5 and length 2 in a 20-character string, Mid gets start 7
                // and length 13.
                window.HilfetextLabel.Text = helpstring.Mid(helpstring.IndexOf(Globals.KONTEXT_TOPIC_SEPARATOR) + Globals.KONTEXT_TOPIC_SEPARATOR.Length, helpstring.Length - (helpstring.IndexOf(Globals.KONTEXT_TOPIC_SEPARATOR) + Globals.KONTEXT_TOPIC_SEPARATOR.Length));
                
                #endregion

                LoggingHandler.Instance.WriteToLog(new Log("Öffne ToolTip mit Index:" + helpstring, Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                window.Show();
                window.Activate();
            }
        }

        /// <summary>
        /// Event handler that closes the ToolTip it is attached to; the sender must be a ToolTip,
        /// since the as-cast yields null otherwise and setting IsOpen on null throws.
        /// </summary>
        public static void closeTooltipMouse(object sender, MouseEventArgs e)
        {
            ToolTip tltip = sender as ToolTip;
            tltip.IsOpen = false;
        }
        /// <summary>
        /// Same as closeTooltipMouse but for routed events; the sender must again be a ToolTip.
        /// </summary>
        public static void closeTooltip(object sender, RoutedEventArgs e)
        {
            ToolTip tltip = sender as ToolTip;
            tltip.IsOpen = false;
            tltip = null;
        }

        /// <summary>
        /// Instance counterpart of the help-file branch of ShowHelp, reached through Instance;
        /// unlike ShowHelp it does not check the help string for null or empty before passing it
        /// on.
        /// </summary>
        public void ShowHelpnotStatic(string helpstring)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, System.Reflection.MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, helpstring), Globals.LogLevel.Info);
            
            Control control = new Control(); // pseudo-control
            String currenthelppath = getHelpPathForLanguage();

            if (System.IO.File.Exists(currenthelppath))
            {
                Help.ShowHelp(control, currenthelppath, HelpNavigator.TopicId, helpstring);
            }
            else
            {
                MessageController.ErrorBox(Resources.Informessages.HP1 + " " + currenthelppath);
            }
        }
    }
}
