// The caller's part of DWF publishing, on the stand-in for the CAD application.
//   DwfPublish <optionsFolder> <document> <destination>   publishes the document
//   DwfPublish --acad <optionsFolder> <version>           prints the AutoCAD publish options
using System;
using System.IO;

using DWFGenerator.DWFLibrary;
using DWFGenerator.DWFLibrary.Utils;

namespace DwfPublish
{
	static class Program
	{
		static int Main(string[] args)
		{
			if (args.Length == 3 && args[0] == "--acad")
			{
				var reader = new ACADOptionsReader(Path.GetFullPath(args[1]));
				reader.SetAppVersion(int.Parse(args[2]));
				Print("common", reader.GetPublishCommonOptions());
				Print("page setup 1 (AutoCAD)", reader.GetPageSetupOption(1));
				Print("page setup 2 (Mechanical)", reader.GetPageSetupOption(2));
				return 0;
			}
			if (args.Length != 3)
			{
				Console.Error.WriteLine("usage: DwfPublish <optionsFolder> <document> <destination> | --acad <optionsFolder> <version>");
				return 2;
			}
			var app = new Inventor.Application(2009, 0, new Inventor.TranslatorAddIn("{0AC6FD95-2F4D-42CE-8BE0-8AEA580399E4}"));
			Inventor.Document document = app.Documents.Open(args[1], false);
			long result = new DWFPublisher(Path.GetFullPath(args[0])).ExportDWF(app, document, args[2]);
			Console.WriteLine("result: " + result);
			foreach (string written in new[] { Path.ChangeExtension(args[2], ".dwf"), Path.ChangeExtension(args[2], ".dwfx") })
				if (File.Exists(written))
					Console.WriteLine("written: " + written);
			return 0;
		}

		static void Print(string title, object options)
		{
			Console.WriteLine(title + ":");
			if (options == null)
				return;
			foreach (var property in options.GetType().GetProperties())
				Console.WriteLine("  " + property.Name + "=" + property.GetValue(options, null));
		}
	}
}
