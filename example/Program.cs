using System;
using System.IO;
using IXVOFEN;

namespace Example
{
	/// <summary>
	/// Plays the main program's part for the library, no more: reads the settings, translates texts
	/// through the language files beside it, works out one aeration figure and logs the run.
	/// </summary>
	class Program
	{
		static int Main(string[] args)
		{
			string strPfad = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);

			ConfApp conf = new ConfApp(strPfad);
			if (!conf.readParameter())
			{
				Console.WriteLine(conf.LastError);
				return 1;
			}
			Console.WriteLine("Provider: " + conf.ConfDbProvider);
			Console.WriteLine("DbName_Aggregate: " + conf.ConfDbNameAggregate);
			Console.WriteLine("Language: " + conf.Sprachauswahl);
			Console.WriteLine("HelpFile: " + conf.HelpFile + ", HelpFile_e: " + conf.HelpFile_English);

			ConfLanguage language = new ConfLanguage();
			language.readLanguage(strPfad, "");
			language.readLanguage(strPfad, conf.Sprachauswahl);
			Console.WriteLine(language.getLocalText("Sprache") + ": " + language.SelectedLanguage);

			// 10 kg O2/h with compressed air at 6 m depth, diffusers 250 mm high, 20 °C, 2 mg/l,
			// oxygen transfer factor 0.5, aerated 24 h a day.
			double dSOTR = AeroFunction.SOTR(true, 10.0, 0.5, 6.0, 250, 20.0, 2.0, 24.0);
			Console.WriteLine(language.getLocalText("Sauerstoffzufuhr SOTR") + ": " + dSOTR.ToString("0.00") + " kg/h");
			Console.WriteLine(language.getLocalText("Beckenvolumen") + ": " + AeroFunction.BeckenVolumenRechteck(40.0, 12.0, 6.0).ToString("0") + " m3");

			Logfile.DocumentInLogFile(strPfad, "Example: SOTR " + dSOTR.ToString("0.00") + " kg/h");
			Console.WriteLine("Log: " + Path.Combine(strPfad, "Daten", "AquaAero.log"));
			return 0;
		}
	}
}
