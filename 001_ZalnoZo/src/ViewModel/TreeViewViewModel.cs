/*
 * Builds the navigation tree's root nodes from the menu configuration for the current user. The
 * constructor calls getRootNodes, which turns each child of the configured menu XML node into a
 * TreeNode and wraps it in a TreeNodeViewModel. Each result is then appended to the observable
 * RootNotes collection through addRootnode, in configuration order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using System.Windows.Controls;
using System.Windows;
using ZalnoZo.Model;
using ZalnoZo.Controller;
using ZalnoZo.Resources;
using ZalnoZo.Helpers;
using System.Windows.Threading;
using ZalnoZo.View;


namespace ZalnoZo.ViewModel
{
    /// <summary>
    /// Basisklasse Aufbau der View für TreeView
    /// </summary>
    public class TreeViewViewModel
    {
        #region Private Attributes
        // LOADER erstmal in diese Klasse integiert, 
        ObservableCollection<TreeNodeViewModel> _rootNodes;

        #endregion // Fields

        #region Constructor

        public TreeViewViewModel()
        {
            _rootNodes = new ObservableCollection<TreeNodeViewModel>();

            List<TreeNodeViewModel> rootElements = this.getRootNodes();

             foreach(TreeNodeViewModel node in rootElements)
            {
                this.addRootnode(node);
            }
        }

        #endregion

        #region Properties

        public ObservableCollection<TreeNodeViewModel> RootNotes
        {
            get { return _rootNodes; }
        }
        #endregion
        
        #region public methods 
        /// <summary>
        /// Hinzufügen des Rootnode
        /// </summary>
        /// <param name="note"></param>
        public void addRootnode(TreeNodeViewModel note)
        {
            // Nodes are appended without any duplicate check, so adding the same node twice shows
            // it twice in the tree.
            _rootNodes.Add(note);
        }
        #endregion
        #region private Helpers

        /// <summary>
        /// Erstellt aus dem XML Konfigurations-XML ein List objekt das 
        /// die einzelnen Nodes enthält später auswertbar
        /// </summary>
        /// <returns></returns>
        List<TreeNodeViewModel> getRootNodes()
        {
            var rootNodeSet = new List<TreeNodeViewModel>();
            ConfigProvider Settings = ConfigProvider.Instance;
            XmlNode savedNode = Settings.getMenueConfigRoot(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            // Roots füllen 
            // Aus den extrahierten XMLDATEN Mappings etc. bilden

            try
            {
                // Each root gets its zero-based position as a string. For example, the third child
                // node is passed "2", because enumerate + "" converts the int.
                int enumerate = 0;
                foreach (XmlNode configNode in savedNode)
                {
                    TreeNode Modul = new TreeNode(configNode, true, null, enumerate + "");
                    rootNodeSet.Add(new TreeNodeViewModel(Modul));
                    enumerate++;
                }
            }
            catch (NullReferenceException e)
            {
                 // A NullReferenceException, such as the one from a null menu node in the foreach,
                 // is only written to the console. The nodes built before it are still returned,
                 // so the tree can end up empty or partial.
                 System.Console.Write(e.Message);
            }


            return rootNodeSet;
        }
        #endregion
    }
}
