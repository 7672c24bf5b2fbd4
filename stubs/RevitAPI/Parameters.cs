// Stand-in for Autodesk's Revit API: parameters, the shared-parameters file, bindings, transactions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum StorageType { None, Integer, Double, String, ElementId }

    public enum ParameterType { Invalid, Text }

    public class Definition
    {
        public string Name { get; internal set; }
    }

    public class ExternalDefinition : Definition
    {
        public Guid GUID { get; internal set; }
        public bool Visible { get; internal set; }
        internal ParameterType type;
    }

    public class ExternalDefinitionCreationOptions
    {
        public ExternalDefinitionCreationOptions(string name, ParameterType type) { Name = name; Type = type; }
        public string Name { get; set; }
        public ParameterType Type { get; set; }
        public Guid GUID { get; set; } = Guid.NewGuid();
        public bool Visible { get; set; } = true;
    }

    /// <summary>A shared-parameters file, read from and written back to disk in Revit's tab-separated text form.</summary>
    public class DefinitionFile
    {
        internal DefinitionFile(string filename)
        {
            Filename = filename;
            Groups = new DefinitionGroups(this);
            Dictionary<string, int> groupCols = null, paramCols = null;
            var groupNames = new Dictionary<string, DefinitionGroup>();
            foreach (string line in File.ReadAllLines(filename))
            {
                string[] tokens = line.Split('\t');
                if (tokens[0] == "*GROUP") groupCols = Columns(tokens);
                else if (tokens[0] == "*PARAM") paramCols = Columns(tokens);
                else if (tokens[0] == "GROUP" && groupCols != null)
                    groupNames[tokens[groupCols["ID"]]] = Groups.Add(tokens[groupCols["NAME"]]);
                else if (tokens[0] == "PARAM" && paramCols != null)
                {
                    var def = new ExternalDefinition
                    {
                        GUID = new Guid(tokens[paramCols["GUID"]]),
                        Name = tokens[paramCols["NAME"]],
                        Visible = tokens[paramCols["VISIBLE"]] == "1",
                        type = tokens[paramCols["DATATYPE"]] == "TEXT" ? ParameterType.Text : ParameterType.Invalid
                    };
                    groupNames[tokens[paramCols["GROUP"]]].Definitions.list.Add(def);
                }
            }
        }

        private static Dictionary<string, int> Columns(string[] header)
        {
            var cols = new Dictionary<string, int>();
            for (int i = 1; i < header.Length; i++) cols[header[i]] = i;
            return cols;
        }

        public string Filename { get; }
        public DefinitionGroups Groups { get; }

        internal void Save()
        {
            var lines = new List<string>
            {
                "# This is a Revit shared parameter file.", "# Do not edit manually.",
                "*META\tVERSION\tMINVERSION", "META\t2\t1", "*GROUP\tID\tNAME"
            };
            for (int i = 0; i < Groups.list.Count; i++) lines.Add("GROUP\t" + (i + 1) + "\t" + Groups.list[i].Name);
            lines.Add("*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION\tUSERMODIFIABLE");
            for (int i = 0; i < Groups.list.Count; i++)
                foreach (ExternalDefinition d in Groups.list[i].Definitions.list)
                    lines.Add("PARAM\t" + d.GUID.ToString("D") + "\t" + d.Name + "\t" + (d.type == ParameterType.Text ? "TEXT" : "") + "\t\t" + (i + 1) + "\t" + (d.Visible ? 1 : 0) + "\t\t1");
            File.WriteAllLines(Filename, lines);
        }
    }

    public class DefinitionGroups
    {
        private readonly DefinitionFile file;
        internal readonly List<DefinitionGroup> list = new List<DefinitionGroup>();
        internal DefinitionGroups(DefinitionFile file_) { file = file_; }
        public DefinitionGroup this[string name] { get { return list.FirstOrDefault(g => g.Name == name); } }
        internal DefinitionGroup Add(string name) { var g = new DefinitionGroup(file, name); list.Add(g); return g; }
        public DefinitionGroup Create(string name)
        {
            if (this[name] != null) throw new ArgumentException("A group named " + name + " already exists.");
            DefinitionGroup g = Add(name);
            file.Save();
            return g;
        }
    }

    public class DefinitionGroup
    {
        internal DefinitionGroup(DefinitionFile file, string name) { Name = name; Definitions = new Definitions(file); }
        public string Name { get; }
        public Definitions Definitions { get; }
    }

    public class Definitions
    {
        private readonly DefinitionFile file;
        internal readonly List<ExternalDefinition> list = new List<ExternalDefinition>();
        internal Definitions(DefinitionFile file_) { file = file_; }
        public Definition this[string name] { get { return list.FirstOrDefault(d => d.Name == name); } }
        public Definition Create(ExternalDefinitionCreationOptions options)
        {
            if (this[options.Name] != null) throw new ArgumentException("A definition named " + options.Name + " already exists.");
            var def = new ExternalDefinition { Name = options.Name, GUID = options.GUID, Visible = options.Visible, type = options.Type };
            list.Add(def);
            file.Save();
            return def;
        }
    }

    public class CategorySet
    {
        internal readonly List<Category> list = new List<Category>();
        public bool Insert(Category category) { list.Add(category); return true; }
        public bool Contains(Category category) { return list.Any(c => c.Id == category.Id); }
    }

    public class Binding { }

    public class ElementBinding : Binding
    {
        public CategorySet Categories { get; set; }
    }

    public class InstanceBinding : ElementBinding { }

    /// <summary>The document's parameter bindings, keyed by the definition's GUID.</summary>
    public class BindingMap
    {
        private readonly Document document;
        private readonly Dictionary<Guid, Binding> map = new Dictionary<Guid, Binding>();
        internal BindingMap(Document document_) { document = document_; }
        private static Guid Key(Definition d) { return ((ExternalDefinition)d).GUID; }
        public bool Contains(Definition key) { return map.ContainsKey(Key(key)); }
        public Binding this[Definition key] { get { Binding b; map.TryGetValue(Key(key), out b); return b; } }

        /// <summary>Binds the definition and gives each element of the bound categories an empty parameter.</summary>
        public bool Insert(Definition key, Binding binding)
        {
            document.CheckModifiable();
            if (Contains(key)) return false;
            map[Key(key)] = binding;
            foreach (Element e in document.elements)
                if (e.Category != null && ((ElementBinding)binding).Categories.Contains(e.Category))
                    e.parameters.Add(new Parameter(e, key));
            return true;
        }
    }

    public class Parameter
    {
        private string value;
        private readonly Element element;
        internal Parameter(Element element_, Definition definition) { element = element_; Definition = definition; }
        public Definition Definition { get; }
        public ElementId Id { get { return new ElementId(Definition.Name.GetHashCode()); } }
        public StorageType StorageType { get { return StorageType.String; } }
        public bool HasValue { get { return value != null; } }
        public string AsString() { return value; }
        public bool Set(string value_)
        {
            element.Document.CheckModifiable();
            value = value_;
            return true;
        }
    }

    public class ParameterSet
    {
        private readonly List<Parameter> list;
        internal ParameterSet(List<Parameter> list_) { list = list_; }
        public ParameterSetIterator ForwardIterator() { return new ParameterSetIterator(list); }
    }

    public class ParameterSetIterator
    {
        private readonly IEnumerator enumerator;
        internal ParameterSetIterator(IEnumerable list) { enumerator = list.GetEnumerator(); }
        public bool MoveNext() { return enumerator.MoveNext(); }
        public object Current { get { return enumerator.Current; } }
    }

    public class FamilyParameter
    {
        public Definition Definition { get; internal set; }
        public ElementId Id { get; internal set; }
        public StorageType StorageType { get; internal set; }
    }

    public class FamilyParameterSet
    {
        internal readonly List<FamilyParameter> list = new List<FamilyParameter>();
        public FamilyParameterSetIterator ForwardIterator() { return new FamilyParameterSetIterator(list); }
    }

    public class FamilyParameterSetIterator : ParameterSetIterator
    {
        internal FamilyParameterSetIterator(IEnumerable list) : base(list) { }
    }

    /// <summary>Parameters of a family document; projects have none.</summary>
    public class FamilyManager
    {
        public FamilyParameterSet Parameters { get; } = new FamilyParameterSet();
    }

    public enum TransactionStatus { Uninitialized, Started, Committed, RolledBack, Error }

    public class Transaction : IDisposable
    {
        private readonly Document document;
        private bool started;
        public Transaction(Document document_, string name) { document = document_; Name = name; }
        public string Name { get; }
        public TransactionStatus Start()
        {
            if (document.IsModifiable) return TransactionStatus.Error;
            document.IsModifiable = started = true;
            return TransactionStatus.Started;
        }
        public TransactionStatus Commit() { document.IsModifiable = started = false; return TransactionStatus.Committed; }
        /// <summary>Ends a transaction still started; the stand-in keeps no undo record, so what it changed stays.</summary>
        public void Dispose() { if (started) document.IsModifiable = started = false; }
    }
}
