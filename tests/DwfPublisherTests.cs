/*
 * Tests for DWF publishing and for reading the publish options file, each running in its own
 * temporary folder that is deleted afterwards. A test edits the options file through SetOption,
 * calls ExportDWF through Publish and compares the written lines with the expected key=value
 * lines. The publisher must be built after an option is edited, because it reads the options file
 * from the folder it is given. The last test checks that an error message box shows the
 * exception's source, message and error icon.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DWFGenerator.DWFLibrary;
using DWFGenerator.DWFLibrary.Utils;
using Inventor;
using Xunit;

namespace Tests
{
	/// <summary>DWF publishing on the stand-in for the CAD application, with a fresh options folder per test.</summary>
	public class DwfPublisherTests : IDisposable
	{
		/// <summary>
		/// The application below is built with a translator add-in under this ID. The error test
		/// builds an application with a different add-in ID and expects the export to fail.
		/// </summary>
		const string DwfTranslator = "{0AC6FD95-2F4D-42CE-8BE0-8AEA580399E4}";
		readonly string dir = Path.Combine(Path.GetTempPath(), "dwf-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Version 2009 selects the R2009 option categories that the tests edit.
		/// </summary>
		readonly Inventor.Application app = new Inventor.Application(2009, 0, new TranslatorAddIn(DwfTranslator));

		public DwfPublisherTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			// Deletes recursively, so whatever a test wrote, out.dwfx included, goes with the
			// folder.
			Directory.Delete(dir, true);
		}

		string OptionsFile { get { return Path.Combine(dir, "Publish Options.xml"); } }

		/// <summary>Changes one option of a category in the options file, which is written first when missing.</summary>
		void SetOption(string categoryId, string name, string value)
		{
			// Building a publisher writes the default options file, so that a first edit has
			// categories to change.
			if (!File.Exists(OptionsFile))
				new DWFPublisher(dir);
			XDocument file = XDocument.Load(OptionsFile);
			// Single throws if the category ID is missing or appears twice, and Element returns
			// null for an unknown option name, so a mistyped ID or name fails the test here rather
			// than silently changing nothing.
			file.Root.Elements().Single(c => (string)c.Attribute("ID") == categoryId).Element(name).Value = value;
			file.Save(OptionsFile);
		}

		string[] Publish(Document document, out long result)
		{
			// The export is asked for out.dwf, but the lines are read from out.dwfx, the name the
			// tests expect for the DWFx output.
			result = new DWFPublisher(dir).ExportDWF(app, document, Path.Combine(dir, "out.dwf"));
			return File.ReadAllLines(Path.Combine(dir, "out.dwfx"));
		}

		[Fact]
		public void ACADOptionsReader_WritesDefaultsThenReadsTheFile()
		{
			var reader = new ACADOptionsReader(dir);
			Assert.True(File.Exists(OptionsFile));
			// Each app version selects its own categories: 2009 gives DWFx common options and a
			// Mechanical2009 page setup at index 2, while 2007 gives the Common2007 category and a
			// Layout page setup at index 1.
			reader.SetAppVersion(2009);
			Assert.Equal("DWFx", ((ACADCommonPublishOption2009)reader.GetPublishCommonOptions()).DWFType);
			Assert.Equal("DwfOptions.AutoCAD.Mechanical2009", reader.GetPageSetupOption(2).ID);
			reader.SetAppVersion(2007);
			Assert.Equal("DwfOptions.AutoCAD.Common2007", reader.GetPublishCommonOptions().ID);
			Assert.Equal("Layout", reader.GetPageSetupOption(1).WhatToPlot);

			// A new reader after the edit reports Extents instead of the default Layout, which
			// shows that values come from the file rather than from built-in defaults.
			SetOption("DwfOptions.AutoCAD.AutoCAD2007", "WhatToPlot", "Extents");
			reader = new ACADOptionsReader(dir);
			reader.SetAppVersion(2007);
			Assert.Equal("Extents", reader.GetPageSetupOption(1).WhatToPlot);
		}

		[Fact]
		public void ExportDWF_PublishesADrawingAsDwfxAndRemovesTheStaleDwf()
		{
			// A leftover out.dwf is expected to be gone after a successful DWFx publish.
			File.WriteAllText(Path.Combine(dir, "out.dwf"), "stale");
			Document drawing = app.Documents.Open("sheet.idw", false);
			long result;
			string[] written = Publish(drawing, out result);

			Assert.Equal(PublishResult.DWF_EXPORT_SUCCESS, result);
			Assert.False(File.Exists(Path.Combine(dir, "out.dwf")));
			Assert.Equal(new[] { "Document=sheet.idw", "Publish_Mode=CustomDWFPublish", "Publish_All_Sheets=True" }, written.Take(3));
			Assert.Contains("Enable_Markup_Edits=True", written);
		}

		[Fact]
		public void ExportDWF_PublishesAnAssemblysPublicViewsRepresentationsAndDefaultMember()
		{
			SetOption("DwfOptions.Inventor.R2009.3D", "IncludeDesignViews", "true");
			SetOption("DwfOptions.Inventor.R2009.3D", "IncludePositionalReps", "true");
			// Only the private view Mine should be left out. Shared is still numbered
			// Design_View3, so the numbers follow each view's place in the collection, not how
			// many views were written.
			var views = new DesignViewRepresentations(
				new DesignViewRepresentation("Master", DesignViewTypeEnum.kMasterDesignViewType),
				new DesignViewRepresentation("Mine", DesignViewTypeEnum.kPrivateDesignViewType),
				new DesignViewRepresentation("Shared", DesignViewTypeEnum.kPublicDesignViewType));
			var positions = new PositionalRepresentations(new PositionalRepresentation("Open"), new PositionalRepresentation("Closed"));
			// The factory's only row, rig-02, is expected as Member1 with its 3D model, while both
			// all-member flags stay False.
			var assembly = new AssemblyDocument("rig.iam", new AssemblyComponentDefinition(
				new RepresentationsManager(views, positions), new iAssemblyFactory(new iAssemblyTableRow("rig-02"))));
			long result;
			string text = string.Join("\n", Publish(assembly, out result));

			Assert.Equal(PublishResult.DWF_EXPORT_SUCCESS, result);
			Assert.Contains("Design_Views:\n  Design_View1:\n    Name=Master\n  Design_View3:\n    Name=Shared\nPositional_Representations:\n"
				+ "  Positional_Representation1:\n    Name=Open\n  Positional_Representation2:\n    Name=Closed\n"
				+ "iAssembly_All_Members=False\niAssembly_3D_Models=False\niAssemblies:\n  Member1:\n    Name=rig-02\n    3DModel=True", text);

			// With one positional representation and no iAssembly factory, the text ends at the
			// bare Positional_Representations: header. The header gets no entries, and no
			// iAssembly lines follow.
			var single = new AssemblyDocument("one.iam", new AssemblyComponentDefinition(
				new RepresentationsManager(views, new PositionalRepresentations(new PositionalRepresentation("Only"))), null));
			text = string.Join("\n", Publish(single, out result));
			Assert.EndsWith("Positional_Representations:", text);
		}

		[Fact]
		public void ExportDWF_PublishesAnIPartsDefaultMemberAndAPresentationsViews()
		{
			SetOption("DwfOptions.Inventor.R2009.3D", "IncludeAnimations", "true");
			long result;
			string text = string.Join("\n", Publish(new PartDocument("bolt.ipt", new PartComponentDefinition(new iPartFactory(new iPartTableRow("M8x20")))), out result));
			Assert.EndsWith("iPart_All_Members=False\niPart_3D_Models=False\niParts:\n  Member1:\n    Name=M8x20\n    3DModel=True", text);

			// With IncludeAnimations set, a presentation lists each exploded view and then
			// Animations=True.
			text = string.Join("\n", Publish(new PresentationDocument("rig.ipn", new PresentationExplodedViews(new PresentationExplodedView("Explode"))), out result));
			Assert.EndsWith("Presentations:\n  Presentation1:\n    Name=Explode\nAnimations=True", text);
		}

		[Fact]
		public void ExportDWF_ReportsItsErrors()
		{
			Document drawing = app.Documents.Open("sheet.idw", false);
			var publisher = new DWFPublisher(dir);
			// Each failure is given its own result code: a null document, an empty application
			// string, and an application without the DWF translator.
			Assert.Equal(PublishResult.DWF_NO_OPERATION, publisher.ExportDWF(app, null, Path.Combine(dir, "out.dwf")));
			Assert.Equal(PublishResult.DWF_PARAMETER_ERRORS, publisher.ExportDWF("", "sheet.idw", Path.Combine(dir, "out.dwf")));
			var bare = new Inventor.Application(2009, 0, new ApplicationAddIn("{00000000-0000-0000-0000-000000000000}"));
			Assert.Equal(PublishResult.DWF_EXPORT_FAILED, publisher.ExportDWF(bare, drawing, Path.Combine(dir, "out.dwf")));

			SetOption("DwfOptions.Inventor.R2009.2D", "DWFType", "PDF");
			// The PDF type is set in the 2D category, which the drawing uses, and it produces
			// DWF_TYPE_ERROR.
			Assert.Equal(PublishResult.DWF_TYPE_ERROR, new DWFPublisher(dir).ExportDWF(app, drawing, Path.Combine(dir, "out.dwf")));
			// None of the failed exports leaves an output file.
			Assert.Empty(Directory.GetFiles(dir, "out.*"));
		}

		[Fact]
		public void ErrorMessage_ShowsTheException()
		{
			// Caption, text and icon are expected in that order, as ShowAndClose returns them.
			Assert.Equal(new object[] { "source", "failed", SystemIcons.Hand },
				MessageBoxes.ShowAndClose(() => PublishResult.ErrorMessage(new Exception("failed") { Source = "source" })));
		}
	}
}
