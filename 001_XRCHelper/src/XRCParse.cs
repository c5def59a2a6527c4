/*
 * Reads a wxWidgets XRC resource file and, for each top-level child of the resource element,
 * writes a text file under an "output" directory. Each file holds C# field declarations and an
 * InitializeComponent body that fetches every non-sizer, non-spacer object through
 * XmlResource.XrcCtrl. When "-o" and a path follow the input path, the input is first copied to
 * that path and Enhance rewrites the copy, which is then parsed instead of the input. Main drives
 * the whole run, and the Element list collected for each form feeds both generated sections.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace XRCHelper
{
	/// <summary>
	/// One entry per generated line pair: _key is the class name and _value the object name. When
	/// _isComment is set, both the declaration and the lookup line start with COMMENT.
	/// </summary>
	public struct Element
	{
		public string _key;
		public string _value;
		public bool _isComment; 
		public Element(string key, string value, bool isComment)
		{
			_key = key;
			_value = value;
			_isComment = isComment;
		}
	}

	class XmlParser
	{
		/// <summary>
		/// Replaces a leading "wx" of the class name, so "wxButton" becomes "WX.Button".
		/// </summary>
		public static string NSPREFIX = "WX.";
		public static string COMMENT = "//";

		/// <summary>
		/// Rewrites the given file in place. Load and Save errors propagate as exceptions to Main,
		/// and every path that returns gives true.
		/// </summary>
		private static bool Enhance(string sXMLFilePath)
		{
			//open xml document
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(sXMLFilePath);
			XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
			nsmgr.AddNamespace("ab", "http://www.wxwidgets.org/wxxrc");
			XmlNode root = xmlDoc.SelectSingleNode("//ab:resource", nsmgr);

			//minsize override
			string xpathMinsize = "//ab:object/ab:object/ab:size";
			// Matches size elements two object levels deep. When the sized object sits inside a
			// "sizeritem", a minsize element carrying the same text is inserted into the sizeritem
			// just before that object.
			XmlNodeList sizeList = xmlDoc.SelectNodes(xpathMinsize, nsmgr);
			foreach (XmlNode objNode in sizeList)
			{
				XmlNode parent = objNode.ParentNode;
				if (parent != null)
				{
					XmlNode parentSize = parent.ParentNode;
					if (parentSize != null)
					{
						string node = parentSize.Attributes["class"].Value;
						if (parentSize.Attributes["class"].Value == "sizeritem")
						{
							XmlElement xElem2 = xmlDoc.CreateElement("minsize", "http://www.wxwidgets.org/wxxrc");
							xElem2.AppendChild(xmlDoc.CreateTextNode(objNode.InnerText));
							parentSize.InsertBefore(xElem2, parent);
						}
					}
				}
			}

			//replace wxGROW with wxEXPAND
			xmlDoc.InnerXml = xmlDoc.InnerXml.Replace("wxGROW", "wxEXPAND");

			//write into oroginal file
			xmlDoc.Save(sXMLFilePath);

			return true;
		}

		class CommandLineParser
		{
			enum Option
			{
				INPUT_FILE = 0,
				ENHANCED_FILE,
			}

			Dictionary<Option, object> m_Options = new Dictionary<Option, object>(20);

			public string EnhancedFileName
			{
				get
				{
					object value;
					// A missing option yields an empty string, which Main reads as "no
					// enhancement".
					return m_Options.TryGetValue(Option.ENHANCED_FILE, out value) ? (string)value : string.Empty;
				}
			}

			/// <summary>
			/// args[0] is always taken as the input path, and only the arguments after it are
			/// scanned for "-o".
			/// </summary>
			public CommandLineParser(string[] args)
			{
				if (0 == args.Length)
				{
					m_Options[Option.INPUT_FILE] = string.Empty;
				}
				else
				{
					m_Options[Option.INPUT_FILE] = args[0];

					if (args.Length < 2)
					{
						m_Options[Option.ENHANCED_FILE] = string.Empty;
					}
					else
					{
						for (int index = 1; index < args.Length; ++index)
						{
							string argString = args[index];
							switch (argString)
							{
								case "-o":
								case "-O":
									{
										string oPath = string.Empty;
										// A trailing "-o" with no path stores an empty string, so
										// no enhancement runs.
										if (index + 1 < args.Length)
										{
											oPath = args[++index];
										}

										// Add throws if "-o" appears twice because the key already
										// exists; Main's general handler then prints the message.
										m_Options.Add(Option.ENHANCED_FILE, oPath);
										break;
									}
							}
						}
					}
				}
			}
		}

		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				//parse commandline args
				CommandLineParser parser = new CommandLineParser(args);
				string enhancedFile = parser.EnhancedFileName;

				//load document
				XmlDocument document = new XmlDocument();
				XmlDocument enhancedDocument = new XmlDocument();

				string xrcPath;
				// With no arguments the path is read from the console, and enhancement cannot be
				// requested.
				if (args.Length > 0)
				{
					xrcPath = args[0];
				}
				else
				{
					Console.WriteLine("File Path: ");
					xrcPath = Console.ReadLine();
				}

				if (enhancedFile.Length > 0)
				{
					// The existing target is overwritten, and Enhance edits only the copy, so the
					// input file stays unchanged.
					File.Copy(xrcPath, enhancedFile, true);
					bool enhanceResult = Enhance(enhancedFile);
					if (enhanceResult)
					{
						xrcPath = enhancedFile;
					}
				}

				document.Load(xrcPath);

				//delete output dir if it exists
				if (Directory.Exists("output"))
					Directory.Delete("output", true);

				//create XmlNamespaceManager
				XmlNamespaceManager nm = new XmlNamespaceManager(document.NameTable);
				nm.AddNamespace("ab", "http://www.wxwidgets.org/wxxrc");

				//create and select resource element
				XmlNode resource = document.SelectSingleNode("//ab:resource", nm);

				//create output dir
				Directory.CreateDirectory("output");

				//iterate throyg each form object. i.e. loop through all child nodes according to schema
				XmlNodeList childList = resource.ChildNodes;
				foreach (XmlNode node in childList)
				{
					// A child without a name stops the whole run, and files already written for
					// earlier forms remain.
					XmlAttribute attName = node.Attributes["name"];
					if (null == attName)
					{
						Console.WriteLine("Unable to get name attribute");
						return;
					}

					string frame = attName.Value;                               //frameName
					// Every write appends. The output directory was deleted beforehand, so the
					// files start empty, but two forms with the same name share one file.
					string path = "output\\" + attName.Value + ".txt";         //path where to store the strings
					string prefix = string.Empty;
					File.AppendAllText(path, "#region " + frame + " Children" + Environment.NewLine);

					//list for the elements structure
					List<Element> elements = new List<Element>();

					/*select all objects of the xml in one node list including inside a frame, panel, dialog */
					XmlNodeList objsList = node.SelectNodes("descendant::ab:object[@class[not(contains(translate(., 'SIZER', 'sizer'), 'sizer') or contains(translate(., 'SPACER', 'spacer'), 'spacer'))]]", nm);
					// The XPath drops objects whose class contains "sizer" or "spacer" in either
					// letter case, using translate to lower those letters.
					foreach (XmlNode objNode in objsList)
					{
						//get Class
						string sClass = objNode.Attributes["class"].Value;          //class name
						// Assumes the class name has at least two characters.
						if (sClass.Substring(0, 2).ToLower() == "wx")
						{
							sClass = sClass.Remove(0, 2);
							sClass = NSPREFIX + sClass;
						}

						//get name from children
						string sName;
						bool isComment;
						XmlAttribute attr = objNode.Attributes["name"];
						// Unnamed objects and wxID_STATIC are kept but emitted as commented-out
						// lines.
						if (null == attr)
						{
							sName = "####### No Name Found #######";
							isComment = true;
						}
						else if (attr.Value == "wxID_STATIC")
						{
							sName = attr.Value;
							isComment = true;
						}
						else
						{
							sName = attr.Value;
							isComment = false;
						}

						elements.Add(new Element(sClass, sName, isComment));
					}

					// A form with no collected objects gets only its opening #region line.
					if (0 == elements.Count)
						continue;

					//build declared variables strings
					foreach (Element element in elements)
					{
						// For example, Element("WX.Button", "btnOk", false) gives "private
						// WX.Button\t\t\tbtnOk;".
						var s = element._isComment ? COMMENT + "private " + element._key + "\t\t\t" + element._value + ";" + Environment.NewLine : "private " + element._key + "\t\t\t" + element._value + ";" + Environment.NewLine;
						File.AppendAllText(path, s);
					}
					File.AppendAllText(path, "#endregion \\ " + frame + " Children" + Environment.NewLine);

					//initialize components strings
					File.AppendAllText(path, "#region Initialize " + frame + " Components");
					File.AppendAllText(path, Environment.NewLine + Environment.NewLine + "private void InitializeComponent()" + Environment.NewLine + "{" + Environment.NewLine);

					foreach (Element element in elements)
					{
						// prefix stays empty. For example: "\tbtnOk =
						// (WX.Button)XmlResource.XrcCtrl(MyFrame, \"btnOk\", typeof(WX.Button));".
						// The frame name is inserted unquoted.
						var s = (element._isComment) ? COMMENT + "\t" + prefix + element._value + " = (" + element._key + ")XmlResource.XrcCtrl(" + frame + ", \"" + element._value + "\", typeof(" + element._key + "));" + Environment.NewLine : "\t" + prefix + element._value + " = (" + element._key + ")XmlResource.XrcCtrl(" + frame + ", \"" + element._value + "\", typeof(" + element._key + "));" + Environment.NewLine;
						File.AppendAllText(path, s);
					}

					File.AppendAllText(path, "}" + Environment.NewLine + Environment.NewLine);
					// No newline follows the closing region line.
					File.AppendAllText(path, "#endregion // Initialize " + frame + " Components");
				}
			}
			catch (XmlException ex)
			{
				// Both handlers only print the message, and the program then ends normally.
				Console.WriteLine("{0}", ex.Message);
			}
			catch (Exception ex)
			{
				Console.WriteLine("{0}", ex.Message);
			}
		}
	}
}
