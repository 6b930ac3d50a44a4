/*
 * Builds a tree recursively from XML "Node" elements. Each node reads its level and an optional
 * isEnabled flag, translates its Name through the GUI properties and prefixes its Icon path. Child
 * nodes are created in document order and inherit the parent's enabled state. While building, it
 * registers each name and each tab's Name with its enabled flag in the two rule dictionaries of
 * GeräteAccessNodeController.Instance. Because existing keys are skipped, the first occurrence of
 * a key anywhere in the tree decides its value.
 */
using System;
using System.Collections.Generic;
using ZalnoZo.Data;
using System.Xml;
using ZalnoZo.Helpers;
namespace ZalnoZo.Model
{
    public class TreeNode
    {
        /// <summary>
        /// These defaults stay in place for any element not named "Node" and for any value the XML
        /// does not supply.
        /// </summary>
        private String _name = "leer";
        private String _lvl = "-1";
        private String _parentID = "-1";
        private String _ID = "-1";
        private List<TreeNode> _children;
        private bool _isEnabled = true;
        private TreeNode _parent;
        private String _mappingKey = "";
        private String _icon = "";

        /// <summary>
        /// Konstruktor für Knoten + Vater + ID des Objekt 
        /// wichtig, dass es der der Reihenfolge im XML entspricht
        /// </summary>
        /// <param name="treeNode"></param>
        /// <param name="isEnabled"></param>
        /// <param name="parent"></param>
        /// <param name="id"></param>
        public TreeNode(XmlNode treeNode, Boolean isEnabled, TreeNode parent, String id)
        {
            _children = new List<TreeNode>();

            // For any other element name the node keeps its defaults and gets no children.
            if (treeNode.Name == "Node")
            {
                // The lvl attribute is required; if it is missing, Attributes returns null and
                // this line throws.
                _lvl = treeNode.Attributes["lvl"].Value;

                if (parent != null)
                {
                    _parent = parent;
                    // A parent's ID is only its index among its siblings, so ParentID is not
                    // unique across the tree.
                    _parentID = parent.ID;
                }
                _ID = id;
                // Only a false value needs copying, since _isEnabled starts as true; this is how a
                // disabled parent disables its children.
                if (!isEnabled)
                {
                    _isEnabled = isEnabled;
                }
                // An explicit "y" re-enables a node even under a disabled parent, "n" disables it,
                // and any other value keeps the inherited state.
                if (treeNode.Attributes["isEnabled"] != null)
                {
                    if (treeNode.Attributes["isEnabled"].Value.Equals("n"))
                    {
                        _isEnabled = false;
                    }
                    else if (treeNode.Attributes["isEnabled"].Value.Equals("y"))
                    {
                        _isEnabled = true;
                    }
                }

                // Only "Node" children advance the index; for the children Name, Node, Icon, Node
                // the two subnodes get IDs "0" and "1".
                int childIndex = 0;
                foreach (XmlNode node in treeNode.ChildNodes)
                {

                    switch (node.Name)
                    {
                        case "Name":
                            // The translated text is shown, while the raw XML text is kept as the
                            // mapping key for the rule lookup.
                            _name = GlobalHelpers.getFromProperties(node.InnerText, GlobalHelpers.PropertyDatei.GUI);
                            _mappingKey = node.InnerText;

                            // hier erstelle ich auch ein dictionary, um auf die Zugriffsregel zugreifen zu können
                            bool ignored = false;
                            // TryGetValue guards Add, which would throw on a duplicate key, so a
                            // later node with the same key cannot change the rule stored first.
                            if (!GeräteAccessNodeController.Instance.ZugriffsRegelWerkfürBaum.TryGetValue(_mappingKey, out ignored))
                            {
                                GeräteAccessNodeController.Instance.ZugriffsRegelWerkfürBaum.Add(_mappingKey, _isEnabled);
                            }
                            break;
                        case "Node":
                            // The recursion hands down this node's enabled state after the
                            // attribute has been applied, because attributes are read before the
                            // children loop.
                            _children.Add(new TreeNode(node, _isEnabled, this, childIndex.ToString()));
                            childIndex++;
                            break;
                        case "Icon":
                            // The icon text is joined to an assembly-relative component path so
                            // that it can be used as a resource path.
                            _icon = "/BRIVOTO602-02;component/" + node.InnerText;
                            break;

                        case "Tabs":
                            foreach (XmlNode tabNode in node.ChildNodes)
                            {

                                // Each tab child must carry isEnabled and Name attributes or this
                                // throws; the tab's flag is taken as written and does not depend
                                // on the node's enabled state.
                                Boolean IsEnabled = GlobalHelpers.stringtoBool(tabNode.Attributes["isEnabled"].Value);

                                String nameForSave = tabNode.Attributes["Name"].Value;

                                // hier erstelle ich auch ein dictionary, um auf die Zugriffsregel zugreifen zu können
                                bool ignoredControl = false;
                                // As with tree names, the first tab registered under a name wins
                                // across the whole tree.
                                if (!GeräteAccessNodeController.Instance.ZugriffsRegelWerkfürControls.TryGetValue(nameForSave, out ignoredControl))
                                {
                                    GeräteAccessNodeController.Instance.ZugriffsRegelWerkfürControls.Add(nameForSave, IsEnabled);
                                }



                            }


                            break;



                    }
                }
            }
        }

        #region properties
        public string MappingKey
        {

            get
            {
                return _mappingKey;
            }

            set
            {
                _mappingKey = value;
            }
        }


        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
        }

        public String Name
        {
            get
            {
                return _name ;
            }
        }

        public String Lvl
        {
            get
            {
                return _lvl;
            }
        }

        public String ParentID
        {
            get
            {
                return _parentID;
            }
        }

        public String ID
        {
            get
            {
                return _ID;
            }
        }

        /// <summary>
        /// The list is returned directly, so callers inside the assembly can change a node's
        /// children.
        /// </summary>
        internal List<TreeNode> Children
        {
            get
            {
                return _children;
            }
        }

        public string Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
        #endregion
    }
}
