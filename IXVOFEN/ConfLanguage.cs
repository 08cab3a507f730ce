/*
 * Translates interface texts by looking up a default text in a list of pairs loaded from
 * one-line-per-entry text files. readLanguage must first run with no language, which loads the
 * index file as default texts. It then runs with a language name, which fills each pair's local
 * text by line position. getLocalText matches case-insensitively and returns the local text or the
 * default. Chinese entries hold underscore-terminated hex codes that are decoded to characters.
 */
using System;
using System.IO;
using System.Text;
using System.Globalization;
using System.Collections;

namespace IXVOFEN
{
	public enum EnumSprache
	{
		/// <summary>
		/// The names are used through ToString as file base names and as SelectedLanguage values.
		/// </summary>
		sprachindex,
		deutsch,
		englisch,
		chinesisch
	}
	
	public class ConfLanguage
	{
		/// <summary>
		/// Holds ObjectLanguage pairs in the line order of the index file, and that order pairs
		/// them with the lines of each language file.
		/// </summary>
		private ArrayList m_alLanguage;
		
		private string m_strSelectedLanguage;
		
		private string m_strLastError;
		
		private const int c_iLCID = 1031;
		private const string c_strFontName_Standard = "MS Sans Serif";
		private const double c_dFontSize_Standard = 8.25;

		
		#region property
		public string Default_FontName
		{
			get
			{
				return c_strFontName_Standard;
			}
		}
		
		public double Default_FontSize
		{
			get
			{
				return c_dFontSize_Standard;
			}
		}
		
		public string LastError
		{
			get
			{
				return m_strLastError;
			}
		}
		
		public string SelectedLanguage
		{
			get
			{
				return m_strSelectedLanguage;
			}
		}
		#endregion property
		
		#region constructor
		public ConfLanguage()
		{
			m_alLanguage = new ArrayList();
			m_alLanguage.TrimToSize();
		}
		#endregion constructor
		
		#region pub
		public bool readLanguage(string strPfad, string strSprache)
		{
			bool bOk = true;
			bool bDefaultTextEinlesen = false;
			
			// A null or empty language selects the index file and switches to appending default
			// texts; SelectedLanguage becomes empty.
			if (strSprache == "" || strSprache == null)
			{
				strSprache = EnumSprache.sprachindex.ToString();
				m_strSelectedLanguage = "";
				bDefaultTextEinlesen = true;
			}
			else
			{
				m_strSelectedLanguage = strSprache;
			}

			string strFileName = strPfad + "\\\\" + strSprache + ".txt";
			try
			{
				// A missing file is not an error: the method returns true and the list stays as it
				// was.
				if (File.Exists(strFileName))
				{
					using(StreamReader objStreamReader = new StreamReader(strFileName, Encoding.Default))
					{
						string strLine = "";
						int i = 0;
						while ((strLine = objStreamReader.ReadLine()) != null)
						{
							if (bDefaultTextEinlesen)
							{
								// Each call in this mode appends every line again, so loading the
								// index twice doubles the entries.
								ObjectLanguage ol = new ObjectLanguage(bDefaultTextEinlesen, strLine);
								m_alLanguage.Add(ol);
							}
							else
							{
								// Line i of the language file fills entry i. Surplus lines are
								// ignored, and entries past the file's end keep the local text of
								// any earlier load.
								if (m_alLanguage.Count > i)
								{
									ObjectLanguage ol = (ObjectLanguage)m_alLanguage[i];
									ol.Local = strLine;
									m_alLanguage[i] = ol;
									i++;
								}
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				m_strLastError = e.Message;
				bOk = false;
			}

			m_alLanguage.TrimToSize();
			return bOk;
		}
		
		public string getLocalText(string strDefaultText)
		{
			string strLocalText = "";
			int iLCID = CultureInfo.CurrentCulture.LCID;
			
			foreach (ObjectLanguage ol in m_alLanguage)
			{
				// Umlauts are expanded only in the query, so "Größe" becomes "groesse" and matches
				// an index line "Groesse". The first match wins.
				if (resetUmlaute(strDefaultText).ToLower() == ol.Default.ToLower())
				{
					if (m_strSelectedLanguage == EnumSprache.chinesisch.ToString() && ol.Local != null)
					{
						strLocalText = getChinesisch(ol.Local);
					}
					else
					{
						strLocalText = ol.Local;
					}
					break;
				}
			}
			// A missing or empty translation falls back to the caller's text unchanged.
			if (strLocalText == "" || strLocalText == null)
				strLocalText = strDefaultText;
			
			// German output under any other culture has its umlauts written as two letters, e.g.
			// "Größe" becomes "Groesse".
			if (iLCID != c_iLCID)
			{
				if (m_strSelectedLanguage == EnumSprache.deutsch.ToString())
				{
					strLocalText = resetUmlaute(strLocalText);
				}
			}
			return strLocalText;
		}
		
		/// <summary>
		/// Translates, then replaces a run of iAnzahlHexCode copies of the character with that hex
		/// code. For example "41" with 2 replaces "AA" by strAdd. A count of zero gives an empty
		/// search string, which makes Replace throw.
		/// </summary>
		public string getLocalText(string strHexCode, int iAnzahlHexCode, string strDefaultText, string strAdd)
		{
			string strLocalText = getLocalText(strDefaultText);
			
			string strReplace = "";
			
			int iCode = Convert.ToInt32(strHexCode, 16);
			
			for (int i = 0; i < iAnzahlHexCode; i++)
			{
				strReplace += Convert.ToChar(iCode).ToString();
			}
			
			return strLocalText.Replace(strReplace, strAdd);
		}
		
		/// <summary>
		/// Each "_" ends one hex group, so "41_42_" gives "AB". Digits after the last underscore
		/// are dropped.
		/// </summary>
		private string getChinesisch(string strCode)
		{
			string strTextChinesisch = "";
			int iLength = strCode.Length;
			int iStr2Int;
			string strText = "";
			
			for (int i = 0; i < iLength; i++)
			{
				string strZeichen = strCode.Substring(i, 1);
				if (strZeichen == "_")
				{
					iStr2Int = Convert.ToInt32(strText, 16);
					strText = "";
					strTextChinesisch += Convert.ToChar(iStr2Int).ToString();
				}
				else
				{
					strText += strCode.Substring(i, 1);
				}
			}
			
			return strTextChinesisch;
		}
		#endregion pub
		
		#region priv
		private string setUmlaute(string strText)
		{
			// Only lowercase forms are handled, and every "ss" becomes "ß".
			return strText.Replace("ae", "ä").Replace("oe", "ö").Replace("ue", "ü").Replace("ss", "ß");
		}
		
		private string resetUmlaute(string strText)
		{
			return strText.Replace("ä", "ae").Replace("ö", "oe").Replace("ü", "ue").Replace("ß", "ss").Replace("Ü", "Ue").Replace("Ö", "Oe").Replace("Ä", "Ae");
		}
		#endregion priv
	}
	
	/// <summary>
	/// One entry: the default text from the index file and its translation for the selected
	/// language.
	/// </summary>
	public class ObjectLanguage
	{
		private string m_strDefault;
		private string m_strLocal;
		
		public string Default
		{
			get
			{
				return m_strDefault;
			}
		}
		
		public string Local
		{
			get
			{
				return m_strLocal;
			}
			set
			{
				m_strLocal = value;
			}
		}
		
		/// <summary>
		/// The flag chooses which side the string fills; readLanguage builds entries only with
		/// true, so Default is set and Local starts null.
		/// </summary>
		public ObjectLanguage(bool bDefaultText, string str)
		{
			if (bDefaultText)
			{
				m_strDefault = str;
			}
			else
			{
				m_strLocal = str;
			}
		}
	}
}
