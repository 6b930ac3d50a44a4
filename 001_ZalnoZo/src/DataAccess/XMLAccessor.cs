/*
 * Wraps one XmlDocument together with the folder and file name it came from, so it can later be
 * saved back to the same place. Constructors choose the source: an existing document, a file path,
 * a folder plus a name, or a predefined key. LoadPredifiened maps that key to an embedded resource
 * or to the custom configuration file under the program's folder. Loading from a file fills
 * Directory and XmlFileName, and the parameterless SaveXMLfile later joins the two to write the
 * document back. The other save overloads write to a path the caller gives. Errors of the caught
 * exception types are shown through MessageController instead of being thrown.
 */
using System;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Xml.Schema;
using ZalnoZo.Helpers;
using ZalnoZo.Controller;
using ZalnoZo.Resources;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ZalnoZo.DataAccess
{
    class XMLAccessor
    {
        private string xmlxmlFilePath = "";
		private string directory="";
		private string xmlFileName="";
        /// <summary>
        /// Starts as an empty document, so an accessor built without a source still has a document
        /// to return.
        /// </summary>
        XmlDocument _myXMLDocument = new XmlDocument();

        public XMLAccessor()
        {
        }
        public XMLAccessor(XmlDocument xmlDocument)
        {
            // Keeps the given document itself, not a copy, so edits made through MyXMLDocument
            // change the caller's document.
            _myXMLDocument = xmlDocument;
        }

		/// <summary>
		/// Gibt Handle zum aktuellen XML-Document
		/// </summary>
		public XmlDocument MyXMLDocument
		{
			get { return _myXMLDocument; }
		}

		/// <summary>
		/// Gibt bzw. setzt Dateiordner
		/// </summary>
		public string Directory
		{
			get { return directory; }
			set { directory = value; }
		}

		/// <summary>
		/// Gibt fertigen Dateinamen bestehend aus Name und Endung xml zurück
		/// </summary>
		public string XmlFileName
		{
			get { return xmlFileName; }
			set { xmlFileName = value; }
		}

        public XMLAccessor(string xmlFilePath)
        {
            xmlxmlFilePath = xmlFilePath;
            this.LoadXMLDocument(xmlFilePath);
        }
        /// <summary>
        /// Adds a backslash when the folder lacks one, and .xml when the name lacks it. For
        /// example, folder D with name cfg gives D\cfg.xml, the same as folder D\ with name
        /// cfg.xml.
        /// </summary>
        public XMLAccessor(string directory, string filename)
        {
            string slash="";
            
            if (!directory.EndsWith("\\"))
            {
                slash = "\\";
            }
            xmlxmlFilePath = directory + slash + (filename.EndsWith(".xml") ? filename : filename + ".xml");
            this.LoadXMLDocument(xmlxmlFilePath);
            // The first load above already uses the name with .xml; the block below loads that
            // same file once more, and errors in it are swallowed.
            try
            {
                if (filename.EndsWith(".xml"))
                {
                    xmlxmlFilePath = directory + slash + filename;
                    this.LoadXMLDocument(xmlxmlFilePath);
                }
                else
                {
                    xmlxmlFilePath = directory + slash + filename + ".xml";
                    this.LoadXMLDocument(xmlxmlFilePath);
                }
            }
            catch (Exception) { }
        }

        public XMLAccessor(string xmlFilePath, bool ispredefined)
        {
            // Loads only when ispredefined is true; with false the accessor keeps its empty
            // document and blank folder and name.
            if (ispredefined)
            {
                this.LoadPredifiened(xmlFilePath);
            }
        }


         
        public void LoadXMLDocument(string xmlFilePath)
        {
			try
			{
				// Directory and XmlFileName are set only after a successful load, so a failed load
				// leaves them unchanged.
				XmlReader reader = XmlReader.Create(xmlFilePath);
                _myXMLDocument.Load(reader);
				directory = Path.GetDirectoryName(xmlFilePath);
				xmlFileName = Path.GetFileName(xmlFilePath);
                reader.Close();
			 }
			catch (Exception ex)
			{
                MessageController.ErrorBox("XMLAccessor.SaveXMLFlile: " + Informessages.E5 + " " + xmlFilePath + " " + ex.Message);
			}
           
        }
        
        public void LoadPredifiened(string vordefnierterFall)
        {
            Stream xmlStream = null;
            XmlReader xreader = null;
			try
			{
				// Maps a fixed key to its source; any other key, Default included, loads nothing.
				// Only IOException is caught, so other exceptions, such as an XmlException for
				// malformed content, reach the caller.
				switch (vordefnierterFall)
				{
					case "Default":

						break;
					case "DefaultProjekt":
						// The resource name is a prefix from GlobalHelpers.getCorrectSchemaPath
						// followed by the dotted path of the embedded file.
						string filePath = GlobalHelpers.getCorrectSchemaPath() + ".Data.DefaultProjectData.xml";

						xreader = XmlReader.Create(Assembly.GetExecutingAssembly().GetManifestResourceStream(filePath));
						_myXMLDocument.Load(xreader);
						// Embedded documents get only a file name here; Directory is not set in
						// this case.
						this.XmlFileName = "DefaultProjectData.xml";
						xreader.Close();
						break;
					case "DefaultKonfig":

						string filePathMenueConfig = GlobalHelpers.getCorrectSchemaPath() + ".Data.MenueEinstellung.xml";
						Assembly execAssemblyMenueEinstellung = Assembly.GetExecutingAssembly();
						xmlStream = execAssemblyMenueEinstellung.GetManifestResourceStream(filePathMenueConfig);
						_myXMLDocument.Load(xmlStream);

						this.XmlFileName = "MenueEinstellung.xml";
						xmlStream.Close();

						break;
					case "InitConf":
						string filePathInitConfig = GlobalHelpers.getCorrectSchemaPath() + ".Data.ini-conf.xml";
						Assembly execAssemblyInitConfig = Assembly.GetExecutingAssembly();
						xmlStream = execAssemblyInitConfig.GetManifestResourceStream(filePathInitConfig);
						_myXMLDocument.Load(xmlStream);
						directory = this.XmlFileName = "ini-conf.xml";
						xmlStream.Close();
						break;
					case "CustomConf":
                        // The program's folder; unlike Application.StartupPath it is also the
                        // output folder when a test host loads the program.
                        string filePathCustomConfig =Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Data/CustomConfigBRIVOTO64.xml");
                        XmlTextReader textReader = new XmlTextReader(filePathCustomConfig);
                        // Stops the reader from resolving external resources, such as a DTD named
                        // in the file.
                        textReader.XmlResolver = null;
                        xreader = textReader;

                        // The folder and name are recorded so that ConfigProvider's saves through
                        // the parameterless SaveXMLfile write back to this same file.
                        directory = Path.GetDirectoryName(filePathCustomConfig);
                        xmlFileName = Path.GetFileName(filePathCustomConfig);
                        _myXMLDocument.Load(xreader);
                        this.XmlFileName = "CustomConfigBRIVOTO64.xml";
                        xreader.Close();
                        break;

					default:
						break;
				}

			}
			catch (IOException ex)
			{
                // Before showing the error, closes whichever stream or reader was open when the
                // IOException occurred.
                if (xmlStream!=null)
                {
                    xmlStream.Close();
                }
                if (xreader!=null)
                {
                xreader.Close();
                }
				MessageController.ErrorBox("XMLAccessor.LoadPredifiened: " + Informessages.E5 + " " +  vordefnierterFall + " " + ex.Message);
			}

        }
    
        public XmlElement getRoot()
        {
            return this._myXMLDocument.DocumentElement;
        }
        public XmlNodeList getAllNodesLike(string nodename)
        {
			try
			{
				// A leading // matches elements of that name at any depth: Passwort finds every
				// Passwort element in the document.
				string resultString  = "//" + nodename;
				XmlNodeList aar = this._myXMLDocument.SelectNodes(resultString);
				return aar;
			}
			//Fehler, wenn kein Dokument vorhanden
			catch (System.NullReferenceException ex)
			{
				MessageController.ErrorBox(ex, Informessages.XA5, true);
				return null;
			}            
        }
        public XmlElement getAllNodesWithAttributeLike(string xPath, string id)
        {
            return null;
        }
        public XmlNodeList getAllNodesWithAttributeLike(string xPath, string id, string idValue)
        {
            // The value goes through ToXPathLiteral so that quotes in it cannot end the literal.
            // For example, path P, attribute id and value 7 give P[@id='7'].
            XmlNodeList resultNodeList = this._myXMLDocument.SelectNodes(xPath + "[@" + id + "=" + ToXPathLiteral(idValue) + "]");
            return resultNodeList;
        }

        /// <summary>
        /// Erzeugt aus einem Wert ein gültiges XPath-Stringliteral
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            // Null is handled like an empty value and yields an empty literal.
            if (value == null)
            {
                return "''";
            }
            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }
            // A value with an apostrophe but no double quote is wrapped in double quotes: it's
            // becomes "it's".
            if (!value.Contains("\""))
            {
                return "\"" + value + "\"";
            }
            // A value holding both quote kinds is split at each apostrophe and rebuilt with
            // concat: a'b"c becomes concat('a', "'", 'b"c').
            return "concat('" + value.Replace("'", "', \"'\", '") + "')";
        }
		/// <summary>
		/// Joins folder and name with one backslash and adds .xml when it is missing. Only an
		/// IOException becomes false; other exceptions reach the caller.
		/// </summary>
		public bool SaveXMLfile(XmlDocument toSave, string path, string filename)
		{
			string slash = "";
			if (!path.EndsWith("\\"))
			{
				slash = "\\";
			}
			try
			{
				if (filename.EndsWith(".xml"))
				{
					toSave.Save(path + slash + filename);
				}
				else
				{
					toSave.Save(path + slash + filename + ".xml");
				}
				return true;
			}
			catch (IOException ex)
			{
				MessageController.ErrorBox("XMLAccessor.SaveXMLFlile: " + Informessages.E4 + " " + path + " " + ex.Message);
				return false;
			}
		}
        public bool SaveXMLfile(XmlDocument toSave, string fullPathWithFilename)
        {
            try
            {
                // A path ending in a backslash is treated as a folder, so a fixed default name is
                // appended: F\ becomes F\DefaultProjectTallavelBRIVOTO64.xml.
                if (fullPathWithFilename.EndsWith("\\"))
                {
                    fullPathWithFilename += "DefaultProjectTallavelBRIVOTO64";
                }
                if (fullPathWithFilename.EndsWith(".xml"))
                {
                    toSave.Save(fullPathWithFilename);
                    // XmlFileName follows the name just saved, but Directory stays unchanged.
                    this.XmlFileName = Path.GetFileName(fullPathWithFilename);
                }
                else
                {
                    toSave.Save(fullPathWithFilename + ".xml");
                    this.XmlFileName = Path.GetFileName(fullPathWithFilename + ".xml");
                }
                return true;
            }
            catch (IOException ex)
            {
                MessageController.ErrorBox("XMLAccessor.SaveXMLFlile:" + Informessages.E4 + " " + fullPathWithFilename + " " + ex.Message);
                return false;
            }
        }
        public bool SaveXMLfile()
        {
            try
            {
                if (this.MyXMLDocument != null)
                {
                    // Adds the separator to Directory itself, so the property keeps it for later
                    // calls.
                    if (!this.Directory.EndsWith("\\"))
                    {
                        this.Directory = this.Directory + "\\";
                    }

                    if (this.Directory.EndsWith(".xml"))
                    {
                        this.MyXMLDocument.Save(this.Directory);
                        this.XmlFileName = Path.GetFileName(this.Directory);
                    }
                    else
                    {
                        // Writes to the folder and name recorded at load time: Directory D and
                        // XmlFileName CustomConfigBRIVOTO64.xml save to
                        // D\CustomConfigBRIVOTO64.xml.
                        this.MyXMLDocument.Save(this.Directory + this.XmlFileName);
                    }
                    return true;
                }
                else
                {
                    MessageController.ErrorBox("XMLAccessor.SaveXMLFlile:" + Informessages.E4 + " Keine Datei zum Speichern.");
                    return false;
                }
            }
            catch (IOException ex)
            {
                MessageController.ErrorBox("XMLAccessor.SaveXMLFlile:" + Informessages.E4 + " " + this.Directory + " " + ex.Message);
                return false;
            }
        }
    }
}
