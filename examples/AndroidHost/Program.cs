// Does the Android host's part for MivaLin: starts the app's launcher Activity, pumps its main thread,
// prints the top screen after each command, and reads commands from stdin:
//   tap <id> | type <id> <text> | scan <barcode> [labelType] | back | answer <button text> | row <list id> <n> | wait <seconds> | job <id> | quit
using System;
using Android.StandIn;
using Symbol.XamarinEMDK.Barcode;

namespace MivaLin.AndroidHost
{
	static class Program
	{
		static void Main(string[] args)
		{
			Type launcher = null;
			if (args.Length > 0 && args[0] == "sampling")	// the sampling kiosk; a server URL after it is the kiosk's setting
			{
				launcher = typeof(com.mivalin.android.core.GarnonoSplashScreenView);
				if (args.Length > 1)
					Shared.AppManager.instance.settings.serverIP = args[1];
			}
			else if (args.Length > 0 && args[0] == "admin-console")	// the admin console (PIN sign-in); a server URL after it is its setting
			{
				launcher = typeof(com.mivalin.android.core.admin.AdminConsoleSplashScreenView);
				if (args.Length > 1)
					Shared.AppManager.instance.settings.serverIP = args[1];
			}
			Host.Launch(typeof(com.mivalin.android.core.Setup).Assembly, launcher);
			Console.Write(Host.Describe());
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length == 0)
					continue;
				Console.WriteLine("> " + line.Trim());
				try
				{
					switch (parts[0])
					{
						case "tap": Host.Tap(parts[1]); break;
						case "type": Host.Type(parts[1], parts.Length > 2 ? parts[2] : ""); break;
						case "scan": Scan(parts); break;
						case "back": Host.Back(); break;
						case "answer": Host.Answer(line.Trim().Substring(7)); break;
						case "row": Host.Row(parts[1], int.Parse(parts[2])); break;
						case "wait": System.Threading.Thread.Sleep(int.Parse(parts[1]) * 1000); Host.Pump(); break;
						case "job": Host.RunJob(int.Parse(parts[1])); break;
						case "quit": return;
						default: Console.WriteLine("! unknown command"); continue;
					}
				}
				catch (Exception e) when (e is ArgumentException || e is InvalidOperationException || e is IndexOutOfRangeException || e is FormatException)
				{
					Console.WriteLine("! " + e.Message);
				}
				Console.Write(Host.Describe());
			}
		}

		static void Scan(string[] parts)
		{
			var labelType = parts.Length > 2 ? Enum.Parse<ScanDataCollection.LabelType>(parts[2], true) : ScanDataCollection.LabelType.Code128;
			Host.Post(() =>
			{
				if (!ScanTrigger.Scan(parts[1], labelType))
					Console.WriteLine("! the scanner is not reading");
			});
			Host.Pump();
		}
	}
}
