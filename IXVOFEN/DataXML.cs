/*
 * Loads an XML file from disk and answers lookups against its root element: one attribute of a
 * named child within a section, a list of entries marked for display, and counts of children or
 * attributes. LoadXml stores the root element that every lookup starts from, so it has to succeed
 * first. Lookups that fail return false or an empty value and keep a message in LastError. A later
 * failure overwrites that message, and a success leaves it unchanged.
 */
using System;
using System.Collections;
using System.Xml;

namespace IXVOFEN
{
	public class DataXML
	{
		protected XmlDocument m_Doc = null;
		private XmlElement m_Root = null;
		private string m_strLastError;

        public DataXML()
		{
			m_Doc = new XmlDocument();
			// With no resolver, external resources such as DTDs are not fetched while loading.
			m_Doc.XmlResolver = null;
		}

		public bool LoadXml(string strFile, string strFilePath)
		{
			bool bResult = false;
			try
			{
				// Folder and file are joined with a backslash, so "dir" and "a.xml" give
				// "dir\a.xml".
				string strName = strFilePath + "\\" + strFile;
				m_Doc.Load(strName);
				m_Root = m_Doc.DocumentElement;
				bResult = true;
			}
			catch
			{
				// A missing file and malformed XML both end here with the same message.
				m_strLastError = "Keine gespeicherten Daten vorhanden.";
			}

			return bResult;
		}

		public bool getXmlData(string strNode, string strElement, string strKey, ref string strValue)
		{
			bool bResult = false;
			strValue = "";

			try
			{
				// Spaces in the section path become _SPACE_, so "My Node" is looked up as
				// "My_SPACE_Node". strElement is not converted.
				XmlElement oNodeRoot = (XmlElement)m_Root.SelectSingleNode(replaceString(strNode," "));
				if (oNodeRoot != null)
				{
					if (!oNodeRoot.IsEmpty)
					{
						XmlElement oChild = (XmlElement)oNodeRoot.SelectSingleNode(strElement);
						// The element-child count only bounds the sibling walk. The loop ends by
						// setting i to this count.
						int iElementCount = oNodeRoot.SelectNodes("*").Count;
						int i = 0;
						if (oChild != null)
						{
							while (i < iElementCount)
							{
								if (oChild.Name.CompareTo(strElement) == 0)
								{
									// GetAttribute gives "" for a missing attribute, so the method
									// can return true with an empty value.
									strValue = oChild.GetAttribute(strKey);
									bResult = true;
									i = iElementCount;
								}
								else
								{
									oChild = (XmlElement)oChild.NextSibling;
									if (oChild != null)
									{
										i++;
									}
									else
									{
										i = iElementCount;
									}
								}
							}
						}
						else
						{
							// Element nicht vorhanden
							m_strLastError = "Element " + strElement + " nicht vorhanden.";
						}
					}
					else
					{
						// Keine Parameter vorhanden
						m_strLastError = "Keine Parameter vorhanden.";
					}
				}
				else
				{
					// Node nicht vorhanden
					m_strLastError = "Node nicht vorhanden";
				}
			}
			catch (XmlException e)
			{
				m_strLastError = e.Message;
			}
			return bResult;
		}

		public bool getXmlDataAnlage(string strNode, string strElement, ref SortedList slName, ref SortedList slDatei) 
		{
			bool bResult = false;
			try
			{
			
				string strName;
				string strAnzeigen;
				string strDatei;
				int iCount = 0;

				XmlNodeList nodeList = m_Root.SelectNodes(strElement);
				if (nodeList.Count > 0)
				{
					foreach (XmlElement node in nodeList)
					{
						strAnzeigen = node.GetAttribute("anzeigen");
						strName = node.GetAttribute("name");
						strDatei = node.GetAttribute("datei");

						if ((strAnzeigen != null) && (strName != null) && (strDatei != null))
						{
							// Only entries with anzeigen="1" are kept. They get keys 0, 1, 2 in
							// both lists, so equal keys belong to the same entry. The lists must
							// not already hold these keys, since SortedList.Add rejects
							// duplicates.
							if (strAnzeigen == "1")
							{
								slName.Add(iCount, strName);
								slDatei.Add(iCount, strDatei);
								iCount++;
								bResult = true;
							}
						}
						strAnzeigen = null;
						strName = null;
						strDatei = null;
					}
				}
				else
				{
					m_strLastError = "Keine Eintragungen vorhanden";
				}
			}
			catch (XmlException e)
			{
				m_strLastError = e.Message;
			}
			return bResult;
		}

		/// <summary>
		/// Zeichenketten Bearbeitung.
		/// Ersetzt das ursprüngliche Zeichen mit Zeichen.
		/// Ist für die Funktionen getXmlData und saveXmlData notwendig um das Leerzeichen zu ersetzen.
		/// Leerzeichen werden bei der Bearbeitung von XML Ausdrücken als ungültiges Element zurückgeliefert.
		/// </summary>
		private string replaceString(string str, string strOld)
		{
			string strNew = "";
			switch (strOld)
			{
				case " ":
					strNew = "_SPACE_";
					break;
				case "_SPACE_":
					strNew = " ";
					break;
			}
			// Any strOld other than the two cases is removed, because it is replaced by "".
			return str.Replace(strOld, strNew);
		}

		public int getElementCount(string strElement)
		{
			// This throws when strElement matches nothing.
			return ((XmlElement)m_Root.SelectSingleNode(strElement)).SelectNodes("*").Count;
		}

		public int getAttributCount(string strNode, string strElement)
		{
			return m_Root.SelectSingleNode(strNode).SelectSingleNode(strElement).Attributes.Count;
		}

		public int getRootCount()
		{
			// Counts only the root's direct element children.
			return m_Root.SelectNodes("*").Count;
		}

		public string LastError
		{
			get{ return m_strLastError;}
		}


	}
}
