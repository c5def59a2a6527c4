/*
 * Reads a wxWidgets XRC resource file and, for each child of its resource element, writes a text
 * file in an "output" folder. Each file holds C# field declarations and an InitializeComponent
 * body that fetches each control through XmlResource.XrcCtrl. Main runs in one pass: load the
 * input, reset the folder, gather class/name pairs for a container, then make two passes over that
 * list. Unnamed and wxID_STATIC objects carry a "//" prefix, so their generated lines come out
 * commented.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace zzXmlParser
{
	class XmlParser
	{
		/// <summary>
		/// Replaces a leading "wx" in any case, so "wxButton" becomes "WX.Button".
		/// </summary>
		public static string NSPREFIX = "WX.";
		/// <summary>
		/// The prefix marks a name to emit commented out; both passes strip it with Remove(0, 2),
		/// which relies on its length of two.
		/// </summary>
		public static string COMMENT = "//";

		[STAThread]
		static void Main(string[] args)
		{
			XmlDocument xDocInput = new XmlDocument();
			XmlDocument xDocOutput = new XmlDocument();
			string sInputXMLPath;
			int iArgLength = args.Length;

			try
			{

				if(iArgLength > 0)
				{
					sInputXMLPath = args[0];
				}
				else
				{
					Console.WriteLine("File Path: ");
					sInputXMLPath = Console.ReadLine();
				}

				xDocInput.Load(sInputXMLPath);

				// Deleting recursively gives each run an empty folder; otherwise the AppendAllText
				// calls below would add to files left from earlier runs.
				if (Directory.Exists("output"))
				{
					Directory.Delete(@"output", true);
				}

				XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(xDocInput.NameTable);
				xmlnsManager.AddNamespace("ab", "http://www.wxwidgets.org/wxxrc");

				// If no resource element matches, this is null and reading ChildNodes throws,
				// which the general catch reports.
				XmlNode xDocInputNode = xDocInput.SelectSingleNode("//ab:resource", xmlnsManager);

                Directory.CreateDirectory("output");

				XmlNodeList xDocChildNodes = xDocInputNode.ChildNodes;

                foreach (XmlNode xDocChild in xDocChildNodes)
                {
                    XmlAttribute xDocAttributeName = xDocChild.Attributes["name"];

                    // An element child without a name stops the whole run, so later containers get
                    // no file.
                    if (null == xDocAttributeName)
                    {
                        Console.WriteLine("Unable to get name attribute");

                        return;
                    }
					string sContainerName = xDocAttributeName.Value;
					// Gives one file per container, for example a container named MainFrame gives
					// output\MainFrame.txt.
					string sOutputPathAndFileName = @"output\" + xDocAttributeName.Value + ".txt";
					string sVarPrefix = string.Empty;
					List<KeyValuePair<string, string>> sListNodeClassNameAndNodeOjbName = new List<KeyValuePair<string, string>>();

					// The query keeps descendant objects whose class, with those letters folded to
					// lowercase, contains neither "sizer" nor "spacer". This skips layout helpers
					// such as wxBoxSizer.
					XmlNodeList xNodeList = xDocChild.SelectNodes("descendant::ab:object[@class[not(contains(translate(., 'SIZER', 'sizer'), 'sizer') or contains(translate(., 'SPACER', 'spacer'), 'spacer'))]]", xmlnsManager);

                    //Check each childnode
                    foreach (XmlNode xNodeObjectWithClass in xNodeList)
					{
						string sNodeObjectWithClassValue = xNodeObjectWithClass.Attributes["class"].Value;

						if(sNodeObjectWithClassValue.Length >= 2 && sNodeObjectWithClassValue.Substring(0, 2).ToLower() == "wx")
						{
							sNodeObjectWithClassValue = sNodeObjectWithClassValue.Remove(0, 2);
							sNodeObjectWithClassValue = NSPREFIX + sNodeObjectWithClassValue;
						}

						XmlAttribute xDocAttributeNodeObjectWithClass = xNodeObjectWithClass.Attributes["name"];
						string sNodeObjName;
						if (xDocAttributeNodeObjectWithClass == null)
						{
							sNodeObjName = "####### No Name Found #######";
							sNodeObjName = COMMENT + sNodeObjName;
						}
                        else if(xDocAttributeNodeObjectWithClass.Value == "wxID_STATIC")
                        {
                            sNodeObjName = xDocAttributeNodeObjectWithClass.Value;
                            sNodeObjName = COMMENT + sNodeObjName;
                        }
                        else
						{
							sNodeObjName = xDocAttributeNodeObjectWithClass.Value;
						}

                        sListNodeClassNameAndNodeOjbName.Add(new KeyValuePair<string, string>(sNodeObjectWithClassValue, sNodeObjName));
                    }

					// A container with no matching controls gets no file.
					if(sListNodeClassNameAndNodeOjbName.Count() == 0)
					{ continue; }
					
					// The first pass writes one field line per control, such as "private
					// WX.Button<tabs>okButton;".
					foreach (KeyValuePair<string, string> OutputData in sListNodeClassNameAndNodeOjbName)
					{
						string sValue;

						if(OutputData.Value.StartsWith(COMMENT))
						{
							string sTempValue = OutputData.Value.Remove(0, 2);
							sValue = COMMENT + "private " + OutputData.Key + "\t\t\t" + sTempValue + ";" + Environment.NewLine;

						}else
						{
							sValue = "private " + OutputData.Key + "\t\t\t" + OutputData.Value + ";" + Environment.NewLine;
						}

						File.AppendAllText(sOutputPathAndFileName, sValue);
					}

					// The method header opens after all fields; the second pass fills the body and
					// the write after it closes it.
					File.AppendAllText(sOutputPathAndFileName, Environment.NewLine + Environment.NewLine + "private void InitializeComponent()" + Environment.NewLine + "{" + Environment.NewLine);

					foreach (KeyValuePair<string, string> OutputData in sListNodeClassNameAndNodeOjbName)
					{
						string sValue;

						if (OutputData.Value.StartsWith(COMMENT))
						{
							string sTempValue = OutputData.Value.Remove(0, 2);

							// The marker is stripped from the name and put back at the line's
							// start, so the whole XrcCtrl assignment stays commented.
							sValue = COMMENT + "\t" + sVarPrefix + sTempValue + " = (" + OutputData.Key + ")XmlResource.XrcCtrl(" + sContainerName + ", \"" + sTempValue + "\", typeof(" + OutputData.Key +"));" + Environment.NewLine;
						}
						else
						{
							sValue = "\t" + sVarPrefix + OutputData.Value + " = (" + OutputData.Key + ")XmlResource.XrcCtrl(" + sContainerName + ", \""+ OutputData.Value +"\", typeof(" + OutputData.Key + "));" + Environment.NewLine;
						}

						File.AppendAllText(sOutputPathAndFileName, sValue);
					}

					File.AppendAllText(sOutputPathAndFileName, "}" + Environment.NewLine + Environment.NewLine);

                }
			}
			catch (XmlException xmlEx)
			{
				Console.WriteLine("{0}",xmlEx.Message);
			}
			catch(Exception ex)
			{
				// Other failures, such as a missing input file, print their message and end the
				// run.
				Console.WriteLine("{0}",ex.Message);
			}
			finally
			{

			}
		}
	}
}
