/*
 * Runs either an extraction or a repack of an update file, chosen by the first command-line
 * argument. Handle picks a profile by name, turns it into a file list, and passes that list with
 * the input path to the extractor or repacker, whose collect step must run before the step that
 * consumes its result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using HuaweiUpdateExtractor.Base;
using HuaweiUpdateExtractor.Core;

namespace HuaweiUpdateExtractor
{
	internal class MainConsole : ConsoleWindow
	{
		static void ShowHelp()
		{
			var processName = Process.GetCurrentProcess().ProcessName;

			Console.WriteLine("{0} extract input output [profile]", processName);
			Console.WriteLine("{0} repack input output [profile]", processName);
		}

		public override void Handle(string[] args)
		{
			//
			// Load configuration
			//
			var profileFile = new ProfileFile("Profiles.xml");

			//
			// Check arguments
			//
			if (args.Length < 3)
			{
				ShowHelp();
				return;
			}

			//
			// Get default files
			//
			List<File> files = new List<File>();

			//
			// Check if profile was specified
			//
			var profiles = profileFile.GetProfiles();
			Profile profile;

			// A fourth argument overrides the saved last-used profile name; matching ignores case,
			// and an unknown name leaves profile null.
			if (args.Length > 3)
			{
				profile = profiles.FirstOrDefault(p => p.Name.Equals(args[3], StringComparison.OrdinalIgnoreCase));
			}
			else
			{
				profile = profiles.FirstOrDefault(p => p.Name.Equals(Properties.Settings.Default.LastUsedProfile, StringComparison.OrdinalIgnoreCase));
			}

			// With no matching profile, files stays an empty list rather than null.
			if (profile != null)
			{
				files = profile.GetFiles();
			}

			//
			// Run
			//
			switch (args[0].ToUpper())
			{
				// ToUpper makes the command case-insensitive, so "extract" also lands here.
				case "EXTRACT":
					{
						var e = new HuaweiExtract(args[1], files);
						var headers = e.CollectHeaders(Properties.Settings.Default.ExtractVerifyHeader);

						e.Extract(headers, args[2], Properties.Settings.Default.ExtractVerifyFile, Properties.Settings.Default.KeepTimestamps);
					}
					break;

				case "REPACK":
					{
						var r = new HuaweiRepack(args[1], files);
						var list = r.CollectFiles(Properties.Settings.Default.RepackVerifyHeader);

						r.Repack(list, args[2], Properties.Settings.Default.SignAlgorithm, Properties.Settings.Default.SignKeyFile, Properties.Settings.Default.UpdateTimestamps);
					}
					break;

				// Any other command word prints usage and does nothing.
				default:
					ShowHelp();
					break;
			}
		}
	}
}
