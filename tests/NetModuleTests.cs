/*
 * Runs the zip and message box modules through the test host, which loads a module and calls its
 * methods by name with one argument string. The host's Variables answer the modules'
 * substitutions, and Maps collects what they store in host maps. Each test builds a source tree in
 * its own temporary folder, including a file with a Unicode name in a subfolder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Tests
{
	/// <summary>The network modules as the host joins them: create, SetModuleBase, call by name.</summary>
	public class NetModuleTests : IDisposable
	{
		readonly string dir = Path.Combine(Path.GetTempPath(), "netmodule-" + Guid.NewGuid().ToString("N"));
		readonly NetModuleHost.Host host = new NetModuleHost.Host();
		readonly object zip;

		public NetModuleTests()
		{
			Directory.CreateDirectory(Path.Combine(dir, "src", "sub"));
			File.WriteAllText(Path.Combine(dir, "src", "a.txt"), "alpha");
			File.WriteAllText(Path.Combine(dir, "src", "sub", "ü-файл.txt"), "бета");
			// Each test gets its own test class instance, so each also gets a freshly loaded zip
			// module with its host link set.
			zip = host.Load(typeof(NetZip.UnicodeZipNetModule).Assembly);
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		string P(string name) { return Path.Combine(dir, name); }

		int Zip(string arg) { return host.Call(zip, "ZipUnicode", arg); }

		[Fact]
		public void ZipUnicode_PacksNamedFilesWithUnicodeNames()
		{
			File.WriteAllText(Path.Combine(dir, "src", "O'Brien.txt"), "gamma");
			// The package name without an extension gives package.zip. The entries keep the order
			// of the arguments and their relative paths with forward slashes, an apostrophe in a
			// name included.
			Assert.Equal(0, Zip("-o -9 -source:" + P("src") + " " + P("package") + " a.txt O'Brien.txt sub/ü-файл.txt"));

			using (var file = new ZipFile(P("package.zip")))
			{
				Assert.Equal(new[] { "a.txt", "O'Brien.txt", "sub/ü-файл.txt" }, file.Cast<ZipEntry>().Select(e => e.Name));
				using (var reader = new StreamReader(file.GetInputStream(file.GetEntry("sub/ü-файл.txt"))))
					Assert.Equal("бета", reader.ReadToEnd());
			}
		}

		[Fact]
		public void ZipUnicode_RefusesExistingPackageWithoutOverwriteAndMissingSource()
		{
			File.WriteAllText(P("old.zip"), "keep");
			// Without -o an existing package is left as it was and -1 is returned. A missing
			// source folder also gives -1 and creates no package.
			Assert.Equal(-1, Zip("-source:" + P("src") + " " + P("old.zip") + " a.txt"));
			Assert.Equal("keep", File.ReadAllText(P("old.zip")));
			Assert.Equal(-1, Zip("-source:" + P("missing") + " " + P("new.zip") + " a.txt"));
			Assert.False(File.Exists(P("new.zip")));
		}

		[Fact]
		public void UnzipUnicode_KeepsFoldersOrFlattensThem()
		{
			Zip("-source:" + P("src") + " " + P("package.zip") + " a.txt sub/ü-файл.txt");

			Assert.Equal(0, host.Call(zip, "UnzipUnicode", "-dest:" + P("out") + " " + P("package.zip")));
			Assert.Equal("бета", File.ReadAllText(Path.Combine(P("out"), "sub", "ü-файл.txt")));
			// Without -e the sub folder is kept; with -e every file lands directly in flat. The
			// ordinal sort makes the comparison independent of the order the files are listed in.
			Assert.Equal(0, host.Call(zip, "UnzipUnicode", "-e -dest:" + P("flat") + " " + P("package.zip")));
			Assert.Equal(new[] { "a.txt", "ü-файл.txt" }, Directory.GetFiles(P("flat")).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
		}

		[Fact]
		public void UnzipUnicode_SkipsEntriesLeadingOutsideTheDestination()
		{
			using (var stream = new ZipOutputStream(File.Create(P("evil.zip"))))
			{
				foreach (string name in new[] { "../escaped.txt", "inside.txt" })
				{
					stream.PutNextEntry(new ZipEntry(name));
					// The names are ASCII, so their character count equals their UTF-8 byte count.
					stream.Write(Encoding.UTF8.GetBytes(name), 0, name.Length);
				}
			}

			using (var file = new ZipFile(P("evil.zip")))
				Assert.Equal("../escaped.txt", file[0].Name);
			Assert.Equal(0, host.Call(zip, "UnzipUnicode", "-dest:" + P("out") + " " + P("evil.zip")));
			Assert.True(File.Exists(Path.Combine(P("out"), "inside.txt")));
			// Under out, ../escaped.txt would resolve to the temporary folder itself, so its
			// absence there shows the entry was skipped.
			Assert.False(File.Exists(P("escaped.txt")));
		}

		[Fact]
		public void ZipListFilesUnicode_FillsTheHostMap()
		{
			File.WriteAllText(Path.Combine(dir, "src", "sub", "a.txt"), "nested");
			Zip("-source:" + P("src") + " " + P("package.zip") + " sub/a.txt a.txt sub/ü-файл.txt");
			// The map name is given as $LIST and resolved through the host's variables to files.
			host.Variables["$LIST"] = "files";

			Assert.Equal(0, host.Call(zip, "ZipListFilesUnicode", P("package.zip") + " $LIST"));
			Assert.Equal("a.txt", host.Maps["files"]["a.txt"]);
			// The root a.txt keeps the key a.txt even though sub/a.txt is listed first. The
			// clashing nested file is keyed by its relative path, while unique names such as
			// ü-файл.txt are keyed by the bare name.
			Assert.Equal(Path.Combine("sub", "a.txt"), host.Maps["files"][Path.Combine("sub", "a.txt")]);
			Assert.Equal(Path.Combine("sub", "ü-файл.txt"), host.Maps["files"]["ü-файл.txt"]);

			using (var stream = new ZipOutputStream(File.Create(P("folders.zip"))))
			{
				stream.PutNextEntry(new ZipEntry("one/"));
				stream.PutNextEntry(new ZipEntry("two/"));
			}
			Assert.Equal(0, host.Call(zip, "ZipListFilesUnicode", P("folders.zip") + " $LIST"));
			// Folder entries are listed without their trailing slash.
			Assert.Equal("two", host.Maps["files"]["two"]);
		}

		[Fact]
		public void ZipListFilesUnicode_LogsAnEmptyMapName()
		{
			Zip("-source:" + P("src") + " " + P("package.zip") + " a.txt");
			var errors = new StringWriter();
			TextWriter stderr = Console.Error;
			Console.SetError(errors);
			try
			{
				// The error text reaches the host's error log, which writes to Console.Error, so
				// the redirect captures it. No map is created.
				Assert.Equal(-1, host.Call(zip, "ZipListFilesUnicode", P("package.zip")));
			}
			finally
			{
				Console.SetError(stderr);
			}
			Assert.Contains("mapname is empty", errors.ToString());
			Assert.Empty(host.Maps);
		}

		[Fact]
		public void DotNetRead_ShowsSubstitutedCaptionTextAndIcon()
		{
			object box = host.Load(typeof(DWFMarkup.NetMessageBox).Assembly);
			host.Variables["$COMPASS_Headline_0"] = "Headline";
			// The value holds the characters @(\n) literally, and the box is expected to show them
			// as a real line break.
			host.Variables["#greeting"] = "first@(\\n)second";

			Assert.Equal(new object[] { "Headline", "first\nsecond", SystemIcons.Warning }, MessageBoxes.ShowAndClose(() => Assert.Equal(0, host.Call(box, "DotNetRead", "greeting ICON_WARNING"))));
			// Without a variable the text is the argument itself, and without an icon name the box
			// uses the information icon.
			Assert.Equal(new object[] { "Headline", "plain", SystemIcons.Information }, MessageBoxes.ShowAndClose(() => Assert.Equal(0, host.Call(box, "DotNetRead", "plain"))));
		}
	}
}
