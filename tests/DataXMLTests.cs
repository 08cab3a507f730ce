/*
 * Tests DataXML against one file written in the constructor and loaded into a new instance for
 * each test. The file has a node whose name encodes a space as _SPACE_, an element without
 * attributes, and three Eintrag entries, one of them hidden with anzeigen="0".
 */
using System;
using System.Collections;
using System.IO;
using IXVOFEN;
using Xunit;

namespace IXVOFEN.Tests
{
	public class DataXMLTests : IDisposable
	{
		private readonly string m_strFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
		private readonly DataXML m_Xml = new DataXML();

		public DataXMLTests()
		{
			File.WriteAllText(Path.Combine(m_strFolder, "Anlage.xml"),
				"<Daten>" +
				"<Anlage_SPACE_1><Becken laenge=\"40\" breite=\"12\"/><Geblaese typ=\"G1\"/><Geblaese typ=\"G2\"/></Anlage_SPACE_1>" +
				"<Leer/>" +
				"<Eintrag anzeigen=\"1\" name=\"Nord\" datei=\"nord.xml\"/>" +
				"<Eintrag anzeigen=\"0\" name=\"Alt\" datei=\"alt.xml\"/>" +
				"<Eintrag anzeigen=\"1\" name=\"Sued\" datei=\"sued.xml\"/>" +
				"</Daten>");
			Assert.True(m_Xml.LoadXml("Anlage.xml", m_strFolder));
		}

		public void Dispose()
		{
			Directory.Delete(m_strFolder, true);
		}

		[Fact]
		public void GetXmlData_ReadsTheAttributeOfTheFirstMatchingChild()
		{
			string strValue = null;

			// "Anlage 1" finds the element Anlage_SPACE_1; of the two Geblaese children the first
			// wins.
			Assert.True(m_Xml.getXmlData("Anlage 1", "Geblaese", "typ", ref strValue));
			Assert.Equal("G1", strValue);
		}

		[Fact]
		public void GetXmlData_MissingNodeElementOrParametersGiveFalseAndTheirMessage()
		{
			string strValue = null;

			Assert.False(m_Xml.getXmlData("Anlage 1", "Ruehrwerk", "typ", ref strValue));
			Assert.Equal("Element Ruehrwerk nicht vorhanden.", m_Xml.LastError);
			// Each failure has its own message: missing child element, missing node, node without
			// attributes.
			Assert.False(m_Xml.getXmlData("Anlage 2", "Becken", "laenge", ref strValue));
			Assert.Equal("Node nicht vorhanden", m_Xml.LastError);
			Assert.False(m_Xml.getXmlData("Leer", "Becken", "laenge", ref strValue));
			Assert.Equal("Keine Parameter vorhanden.", m_Xml.LastError);
			// A failed lookup still sets the ref value to the empty string.
			Assert.Equal("", strValue);
		}

		[Fact]
		public void GetXmlDataAnlage_TakesOnlyShownEntriesKeyedInDocumentOrder()
		{
			SortedList slName = new SortedList();
			SortedList slDatei = new SortedList();

			// The empty first argument searches the root's children.
			Assert.True(m_Xml.getXmlDataAnlage("", "Eintrag", ref slName, ref slDatei));

			Assert.Equal(new object[] { "Nord", "Sued" }, slName.GetValueList());
			Assert.Equal(new object[] { "nord.xml", "sued.xml" }, slDatei.GetValueList());
			// Keys count the shown entries only, so Sued gets key 1 though it is the third
			// Eintrag.
			Assert.Equal(new object[] { 0, 1 }, slDatei.GetKeyList());
		}

		[Fact]
		public void Counts_OfChildrenAttributesAndRootEntries()
		{
			// The raw element name is used here: Becken and two Geblaese make 3 children, laenge
			// and breite 2 attributes, and the root has 5 children.
			Assert.Equal(3, m_Xml.getElementCount("Anlage_SPACE_1"));
			Assert.Equal(2, m_Xml.getAttributCount("Anlage_SPACE_1", "Becken"));
			Assert.Equal(5, m_Xml.getRootCount());
		}

		[Fact]
		public void LoadXml_MissingFileGivesItsMessage()
		{
			DataXML xml = new DataXML();

			// A missing file gives false and this message rather than an exception.
			Assert.False(xml.LoadXml("Fehlt.xml", m_strFolder));
			Assert.Equal("Keine gespeicherten Daten vorhanden.", xml.LastError);
		}
	}
}
