/*
 * Tests ConfLanguage on a temporary folder holding sprachindex.txt, whose lines pair up by
 * position with the lines of each language file. Load writes one language file, reads the index
 * with an empty language name and then the language itself, as Program does. Dispose restores the
 * thread culture that one test changes.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using IXVOFEN;
using Xunit;

namespace IXVOFEN.Tests
{
	public class ConfLanguageTests : IDisposable
	{
		private readonly string m_strFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
		private readonly CultureInfo m_Culture = Thread.CurrentThread.CurrentCulture;

		public ConfLanguageTests()
		{
			// Three index lines; a language file needs the same order to match them.
			File.WriteAllLines(Path.Combine(m_strFolder, "sprachindex.txt"), new string[] { "Groesse", "Anteil in %%", "Becken" });
		}

		public void Dispose()
		{
			Thread.CurrentThread.CurrentCulture = m_Culture;
			Directory.Delete(m_strFolder, true);
		}

		private ConfLanguage Load(string strSprache, params string[] astrLines)
		{
			File.WriteAllLines(Path.Combine(m_strFolder, strSprache + ".txt"), astrLines);
			ConfLanguage language = new ConfLanguage();
			Assert.True(language.readLanguage(m_strFolder, ""));
			Assert.True(language.readLanguage(m_strFolder, strSprache));
			return language;
		}

		[Fact]
		public void GetLocalText_TranslatesLineByLineIgnoringCaseAndUmlautSpelling()
		{
			ConfLanguage language = Load("englisch", "Size", "Share in %%", "Basin");

			// "GRÖßE" finds "Groesse": the lookup ignores case and treats ö as oe and ß as ss.
			Assert.Equal("Size", language.getLocalText("GRÖßE"));
			Assert.Equal("Basin", language.getLocalText("becken"));
			// A text missing from the index comes back unchanged.
			Assert.Equal("Unbekannt", language.getLocalText("Unbekannt"));
		}

		[Fact]
		public void GetLocalText_ChinesischDecodesHexCodesAndFallsBackWithoutThem()
		{
			// Hex codes each followed by an underscore become the characters with those code
			// points.
			ConfLanguage language = Load("chinesisch", "5927_5C0F_");

			Assert.Equal("\u5927\u5C0F", language.getLocalText("Größe"));
			// Fewer lines than sprachindex.txt: the texts without a translation come back as they are.
			Assert.Equal("Becken", language.getLocalText("Becken"));
		}

		[Fact]
		public void GetLocalText_DeutschKeepsUmlautsOnlyUnderGermanCulture()
		{
			ConfLanguage language = Load("deutsch", "Größe");

			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			// Under de-DE the German file's own spelling is returned; under en-US the index
			// spelling comes back instead.
			Assert.Equal("Größe", language.getLocalText("Groesse"));
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			Assert.Equal("Groesse", language.getLocalText("Groesse"));
		}

		[Fact]
		public void GetLocalText_ReplacesARunOfTheHexCodedCharacter()
		{
			ConfLanguage language = Load("englisch", "Size", "Share in %%");

			// A run of two '%' in the translated text becomes 25; the "% %" of the next assertion
			// is not a run and is not in the index, so it stays as given.
			Assert.Equal("Share in 25", language.getLocalText("25", 2, "Anteil in %%", "25"));
			Assert.Equal("Rest % %", language.getLocalText("25", 2, "Rest % %", "25"));
		}
	}
}
