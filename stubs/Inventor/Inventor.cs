// Stand-in for the CAD application's API (namespace Inventor): the application itself is not part of
// this repository. It holds only the members that 001_DWFGeneratorDWFLibraryUtils and Family.cs use.
// Documents open by their file extension and stay listed until closed; the DWF translator add-in
// writes a text file with the document's name and every option it was given. Collections are 1-based.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Inventor
{
	public enum DocumentTypeEnum
	{
		kUnknownDocumentObject,
		kPartDocumentObject,
		kAssemblyDocumentObject,
		kDrawingDocumentObject,
		kPresentationDocumentObject
	}

	public enum IOMechanismEnum
	{
		kUnspecifiedIOMechanism,
		kFileBrowseIOMechanism
	}

	public enum DesignViewTypeEnum
	{
		kMasterDesignViewType,
		kPublicDesignViewType,
		kPrivateDesignViewType
	}

	public enum ObjectTypeEnum
	{
	}

	public interface ContentCenter { }
	public interface CategoriesEnumerator { }
	public interface Category { }
	public interface FamilyTable { }
	public interface FamilyTemplatesEnumerator { }
	public interface FamilyMembersEnumerator { }
	public interface Library { }
	public interface LibrariesEnumerator { }

	/// <summary>A read-only collection whose first item has index 1.</summary>
	public class ObjectCollection<T> : IEnumerable
	{
		protected readonly List<T> m_items;

		public ObjectCollection(params T[] items)
		{
			m_items = new List<T>(items);
		}

		public int Count { get { return m_items.Count; } }

		public T this[int index] { get { return m_items[index - 1]; } }

		public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
	}

	public class Application
	{
		public Application(int major, int minor, params ApplicationAddIn[] addIns)
		{
			SoftwareVersion = new SoftwareVersion(major, minor);
			ApplicationAddIns = new ApplicationAddIns(addIns);
		}

		public ApplicationAddIns ApplicationAddIns { get; private set; }
		public TransientObjects TransientObjects { get; } = new TransientObjects();
		public SoftwareVersion SoftwareVersion { get; private set; }
		public FileLocations FileLocations { get; } = new FileLocations();
		public Documents Documents { get; } = new Documents();
		public bool SilentOperation { get; set; }
		public bool Visible { get; set; } = true;

		/// <summary>Ends the application: every open document is closed without saving.</summary>
		public void Quit()
		{
			foreach (Document document in Documents.Cast<Document>().ToList())
				document.Close(true);
		}
	}

	public class SoftwareVersion
	{
		public SoftwareVersion(int major, int minor)
		{
			Major = major;
			Minor = minor;
		}

		public int Major { get; private set; }
		public int Minor { get; private set; }
	}

	public class FileLocations
	{
		public string FileLocationsFile { get; set; }
	}

	public class ApplicationAddIns : ObjectCollection<ApplicationAddIn>
	{
		public ApplicationAddIns(params ApplicationAddIn[] addIns) : base(addIns) { }
	}

	public class ApplicationAddIn
	{
		public ApplicationAddIn(string classId)
		{
			ClassIdString = classId;
		}

		public string ClassIdString { get; private set; }
		public bool Activated { get; private set; }
		public void Activate() { Activated = true; }
		public void Deactivate() { Activated = false; }
	}

	/// <summary>A translator that writes the document's name and the options it is given as text.</summary>
	public class TranslatorAddIn : ApplicationAddIn
	{
		public TranslatorAddIn(string classId) : base(classId) { }

		public bool get_HasSaveCopyAsOptions(object SourceObject, TranslationContext Context, NameValueMap Options)
		{
			return true;
		}

		public void SaveCopyAs(object SourceObject, TranslationContext Context, NameValueMap Options, DataMedium TargetData)
		{
			using (var writer = new StreamWriter(TargetData.FileName))
			{
				writer.WriteLine("Document=" + ((Document)SourceObject).FullFileName);
				Write(writer, Options, "");
			}
		}

		static void Write(TextWriter writer, NameValueMap options, string indent)
		{
			foreach (KeyValuePair<string, object> option in options.Value)
			{
				NameValueMap nested = option.Value as NameValueMap;
				if (nested == null)
				{
					writer.WriteLine(indent + option.Key + "=" + option.Value);
				}
				else
				{
					writer.WriteLine(indent + option.Key + ":");
					Write(writer, nested, indent + "  ");
				}
			}
		}
	}

	public class TransientObjects
	{
		public TranslationContext CreateTranslationContext() { return new TranslationContext(); }
		public DataMedium CreateDataMedium() { return new DataMedium(); }
		public NameValueMap CreateNameValueMap() { return new NameValueMap(); }
	}

	public class TranslationContext
	{
		public IOMechanismEnum Type { get; set; }
	}

	public class DataMedium
	{
		public string FileName { get; set; }
	}

	/// <summary>Named values in the order they were first set.</summary>
	public class NameValueMap
	{
		public Dictionary<string, object> Value { get; } = new Dictionary<string, object>();

		public void Add(string Name, object Value)
		{
			this.Value.Add(Name, Value);
		}
	}

	public class Documents : IEnumerable
	{
		internal readonly List<Document> m_open = new List<Document>();

		public int Count { get { return m_open.Count; } }

		public IEnumerator GetEnumerator() { return m_open.GetEnumerator(); }

		/// <summary>Opens a document of the kind its extension names and lists it until it is closed.</summary>
		public Document Open(string FullDocumentName, bool OpenVisible)
		{
			Document document;
			switch (Path.GetExtension(FullDocumentName).ToLowerInvariant())
			{
				case ".idw":
				case ".dwg":
					document = new Document(FullDocumentName, DocumentTypeEnum.kDrawingDocumentObject);
					break;
				case ".ipt":
					document = new PartDocument(FullDocumentName, new PartComponentDefinition(null));
					break;
				case ".iam":
					document = new AssemblyDocument(FullDocumentName, new AssemblyComponentDefinition(new RepresentationsManager(new DesignViewRepresentations(), new PositionalRepresentations()), null));
					break;
				case ".ipn":
					document = new PresentationDocument(FullDocumentName, new PresentationExplodedViews());
					break;
				default:
					throw new ArgumentException("Not a document: " + FullDocumentName);
			}
			document.m_documents = this;
			m_open.Add(document);
			return document;
		}
	}

	public class Document
	{
		internal Documents m_documents;

		public Document(string fullFileName, DocumentTypeEnum documentType)
		{
			FullFileName = fullFileName;
			DocumentType = documentType;
		}

		public DocumentTypeEnum DocumentType { get; private set; }
		public string FullFileName { get; private set; }

		public void Close(bool SkipSave)
		{
			if (m_documents != null)
				m_documents.m_open.Remove(this);
			m_documents = null;
		}
	}

	public class PartDocument : Document
	{
		public PartDocument(string fullFileName, PartComponentDefinition definition)
			: base(fullFileName, DocumentTypeEnum.kPartDocumentObject)
		{
			ComponentDefinition = definition;
		}

		public PartComponentDefinition ComponentDefinition { get; private set; }
	}

	public class PartComponentDefinition
	{
		/// <param name="factory">the iPart factory, or null for a plain part</param>
		public PartComponentDefinition(iPartFactory factory)
		{
			iPartFactory = factory;
		}

		public bool IsiPartFactory { get { return iPartFactory != null; } }
		public iPartFactory iPartFactory { get; private set; }
	}

	public class iPartFactory
	{
		public iPartFactory(iPartTableRow defaultRow) { DefaultRow = defaultRow; }
		public iPartTableRow DefaultRow { get; private set; }
	}

	public class iPartTableRow
	{
		public iPartTableRow(string memberName) { MemberName = memberName; }
		public string MemberName { get; private set; }
	}

	public class AssemblyDocument : Document
	{
		public AssemblyDocument(string fullFileName, AssemblyComponentDefinition definition)
			: base(fullFileName, DocumentTypeEnum.kAssemblyDocumentObject)
		{
			ComponentDefinition = definition;
		}

		public AssemblyComponentDefinition ComponentDefinition { get; private set; }
	}

	public class AssemblyComponentDefinition
	{
		/// <param name="factory">the iAssembly factory, or null for a plain assembly</param>
		public AssemblyComponentDefinition(RepresentationsManager representations, iAssemblyFactory factory)
		{
			RepresentationsManager = representations;
			iAssemblyFactory = factory;
		}

		public RepresentationsManager RepresentationsManager { get; private set; }
		public bool IsiAssemblyFactory { get { return iAssemblyFactory != null; } }
		public iAssemblyFactory iAssemblyFactory { get; private set; }
	}

	public class iAssemblyFactory
	{
		public iAssemblyFactory(iAssemblyTableRow defaultRow) { DefaultRow = defaultRow; }
		public iAssemblyTableRow DefaultRow { get; private set; }
	}

	public class iAssemblyTableRow
	{
		public iAssemblyTableRow(string memberName) { MemberName = memberName; }
		public string MemberName { get; private set; }
	}

	public class RepresentationsManager
	{
		public RepresentationsManager(DesignViewRepresentations designViews, PositionalRepresentations positionalRepresentations)
		{
			DesignViewRepresentations = designViews;
			PositionalRepresentations = positionalRepresentations;
		}

		public DesignViewRepresentations DesignViewRepresentations { get; private set; }
		public PositionalRepresentations PositionalRepresentations { get; private set; }
	}

	public class DesignViewRepresentations : ObjectCollection<DesignViewRepresentation>
	{
		public DesignViewRepresentations(params DesignViewRepresentation[] views) : base(views) { }
	}

	public class DesignViewRepresentation
	{
		public DesignViewRepresentation(string name, DesignViewTypeEnum type)
		{
			Name = name;
			DesignViewType = type;
		}

		public string Name { get; private set; }
		public DesignViewTypeEnum DesignViewType { get; private set; }
	}

	public class PositionalRepresentations : ObjectCollection<PositionalRepresentation>
	{
		public PositionalRepresentations(params PositionalRepresentation[] representations) : base(representations) { }
	}

	public class PositionalRepresentation
	{
		public PositionalRepresentation(string name) { Name = name; }
		public string Name { get; private set; }
	}

	public class PresentationDocument : Document
	{
		public PresentationDocument(string fullFileName, PresentationExplodedViews views)
			: base(fullFileName, DocumentTypeEnum.kPresentationDocumentObject)
		{
			PresentationExplodedViews = views;
		}

		public PresentationExplodedViews PresentationExplodedViews { get; private set; }
	}

	public class PresentationExplodedViews : ObjectCollection<PresentationExplodedView>
	{
		public PresentationExplodedViews(params PresentationExplodedView[] views) : base(views) { }
	}

	public class PresentationExplodedView
	{
		public PresentationExplodedView(string name) { Name = name; }
		public string Name { get; private set; }
	}
}
