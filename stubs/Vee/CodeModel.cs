// Plain stand-in for Agilent VEE (see Application.cs). This file: a project's program, its
// objects, variables, libraries, functions, terminals and connections.
using System;
using System.Collections.Generic;
using Agilent.Vee.Extensibility;

namespace Vee
{
    public class CodeModel : ICodeModel
    {
        public CodeModel(IProject project)
        {
            Project = project;
            Main = new MainUserObject(this);
            LocalUserFunctionLibrary = new UserFunctionLibrary("Local", "") { CodeModel = this };
        }

        public IList<IGlobalVariable> GlobalVariables { get; } = new List<IGlobalVariable>();
        public IList<ILibrary> ImportedLibraries { get; } = new List<ILibrary>();
        public IUserFunctionLibrary LocalUserFunctionLibrary { get; private set; }
        public IMainUserObject Main { get; private set; }
        public IProject Project { get; private set; }

        public event EventHandler<VariableEventArgs> GlobalVariableAdded;
        public event EventHandler<VariableEventArgs> GlobalVariableDeleted;
        public event EventHandler<LibraryEventArgs> LibraryLoaded;
        public event EventHandler<LibraryEventArgs> LibraryDeleted;

        public GlobalVariable AddGlobalVariable(GlobalVariable variable)
        {
            variable.CodeModel = this;
            GlobalVariables.Add(variable);
            GlobalVariableAdded?.Invoke(this, new VariableEventArgs(variable));
            return variable;
        }

        public void DeleteGlobalVariable(GlobalVariable variable)
        {
            GlobalVariables.Remove(variable);
            GlobalVariableDeleted?.Invoke(this, new VariableEventArgs(variable));
        }

        public T LoadLibrary<T>(T library) where T : Library
        {
            library.CodeModel = this;
            ImportedLibraries.Add(library);
            LibraryLoaded?.Invoke(this, new LibraryEventArgs(library));
            return library;
        }

        public void DeleteLibrary(Library library)
        {
            ImportedLibraries.Remove(library);
            LibraryDeleted?.Invoke(this, new LibraryEventArgs(library));
        }
    }

    /// <summary>An object in a VEE program; its context holds it.</summary>
    public class VeeObject : IVeeObject
    {
        private static int s_lastId;

        public VeeObject(string title)
        {
            Id = "Object" + ++s_lastId;
            Title = title;
        }

        public string Id { get; private set; }
        public ICodeModel CodeModel { get; internal set; }
        public string Title { get; private set; }
        public string FullName { get { return Context == this ? Title : Context.FullName + "." + Title; } }
        public string DeviceName { get; set; } = "";
        public IContext Context { get; internal set; }
        public string Description { get; set; } = "";
        /// <summary>Whether VEE was asked to bring the object into view.</summary>
        public bool Shown { get; private set; }

        public event EventHandler<VeeObjectEventArgs> VeeObjectTitleChanged;

        public void MakeVisible()
        {
            Shown = true;
        }

        /// <summary>Retitles the object: the object and its context tell of it.</summary>
        public void Rename(string title)
        {
            Title = title;
            VeeObjectEventArgs e = new VeeObjectEventArgs(this);
            VeeObjectTitleChanged?.Invoke(this, e);
            if (Context != this)
            {
                ((VeeObject)Context).VeeObjectTitleChanged?.Invoke(Context, e);
            }
        }
    }

    /// <summary>An object that holds objects, variables and the connections between them.</summary>
    public class Context : VeeObject, IContext
    {
        public Context(string title) : base(title)
        {
            ContextWindow = new ContextWindow(this);
        }

        public IContextWindow ContextWindow { get; private set; }
        public bool IsSecured { get; set; }
        public IList<IVeeObject> VeeObjects { get; } = new List<IVeeObject>();
        public IList<IContextVariable> ContextVariables { get; } = new List<IContextVariable>();
        public IConnections Connections { get; } = new Connections();

        public event EventHandler<VeeObjectEventArgs> VeeObjectAdded;
        public event EventHandler<VeeObjectEventArgs> VeeObjectDeleted;
        public event EventHandler<VariableEventArgs> ContextVariableAdded;
        public event EventHandler<VariableEventArgs> ContextVariableDeleted;

        public T Add<T>(T veeObject) where T : VeeObject
        {
            veeObject.Context = this;
            veeObject.CodeModel = CodeModel;
            VeeObjects.Add(veeObject);
            VeeObjectAdded?.Invoke(this, new VeeObjectEventArgs(veeObject));
            return veeObject;
        }

        public void Delete(VeeObject veeObject)
        {
            VeeObjects.Remove(veeObject);
            VeeObjectDeleted?.Invoke(this, new VeeObjectEventArgs(veeObject));
        }

        public ContextVariable AddVariable(ContextVariable variable)
        {
            ContextVariables.Add(variable);
            ContextVariableAdded?.Invoke(this, new VariableEventArgs(variable));
            return variable;
        }

        public void DeleteVariable(ContextVariable variable)
        {
            ContextVariables.Remove(variable);
            ContextVariableDeleted?.Invoke(this, new VariableEventArgs(variable));
        }

        /// <summary>Wires an output terminal of one object to an input terminal of another.</summary>
        public Connection Connect(Terminal start, Terminal end)
        {
            Connection connection = new Connection(start, end);
            ((Connections)Connections).Add(connection);
            return connection;
        }
    }

    public class UserObject : Context, IUserObject
    {
        public UserObject(string title) : base(title)
        {
        }
    }

    public class MainUserObject : UserObject, IMainUserObject
    {
        public MainUserObject(ICodeModel codeModel) : base("Main")
        {
            Context = this;
            CodeModel = codeModel;
        }
    }

    public class ContextWindow : IContextWindow
    {
        public ContextWindow(IContext model)
        {
            Model = model;
        }

        public IVeeObject Model { get; private set; }
        public string FullName { get { return Model.FullName; } }
    }

    /// <summary>A function of a compiled or remote library.</summary>
    public class Function : IFunction
    {
        public Function(string name, params string[] inputs)
        {
            Name = name;
            Inputs = inputs;
        }

        public ILibrary Library { get; internal set; }
        public bool IsUserFunction { get { return this is IUserFunction; } }
        public bool IsCompiledFunction { get { return this is ICompiledFunction; } }
        public bool IsRemoteFunction { get { return this is IRemoteFunction; } }
        public string Name { get; private set; }
        public string[] Inputs { get; private set; }
        public string CallingName { get { return CallingNameOf(Library, Name); } }
        public string CallingNameWithInputParameters { get { return CallingName + "(" + string.Join(", ", Inputs) + ")"; } }

        // A function of an imported library is called by the library's name and its own.
        internal static string CallingNameOf(ILibrary library, string name)
        {
            return library is IUserFunctionLibrary && !((IUserFunctionLibrary)library).IsImported ? name : library.Name + "." + name;
        }
    }

    public class CompiledFunction : Function, ICompiledFunction
    {
        public CompiledFunction(string name, params string[] inputs) : base(name, inputs)
        {
        }
    }

    public class RemoteFunction : Function, IRemoteFunction
    {
        public RemoteFunction(string name, params string[] inputs) : base(name, inputs)
        {
        }

        public string Description { get; set; } = "";
    }

    /// <summary>A user function: a context of its own, kept in a user function library.</summary>
    public class UserFunction : Context, IUserFunction
    {
        public UserFunction(string name, params string[] inputs) : base(name)
        {
            Context = this;
            Inputs = inputs;
        }

        public ILibrary Library { get; internal set; }
        public bool IsUserFunction { get { return true; } }
        public bool IsCompiledFunction { get { return false; } }
        public bool IsRemoteFunction { get { return false; } }
        public string Name { get { return Title; } }
        public string[] Inputs { get; private set; }
        public string CallingName { get { return Function.CallingNameOf(Library, Name); } }
        public string CallingNameWithInputParameters { get { return CallingName + "(" + string.Join(", ", Inputs) + ")"; } }
        public bool IsPrivate { get; set; }
        public bool IsImported { get { return ((IUserFunctionLibrary)Library).IsImported; } }
    }

    public class Library : ILibrary
    {
        public Library(string name, string fileName)
        {
            Name = name;
            FileName = fileName;
        }

        public ICodeModel CodeModel { get; internal set; }
        public string Name { get; private set; }
        public string FileName { get; private set; }
        public bool IsUserFunctionLibrary { get { return this is IUserFunctionLibrary; } }
        public bool IsCompiledFunctionLibrary { get { return this is ICompiledFunctionLibrary; } }
        public bool IsRemoteFunctionLibrary { get { return this is IRemoteFunctionLibrary; } }
        public IList<IFunction> Functions { get; } = new List<IFunction>();

        public T Add<T>(T function) where T : Function
        {
            function.Library = this;
            Functions.Add(function);
            return function;
        }
    }

    public class CompiledFunctionLibrary : Library, ICompiledFunctionLibrary
    {
        public CompiledFunctionLibrary(string name, string fileName) : base(name, fileName)
        {
        }
    }

    public class RemoteFunctionLibrary : Library, IRemoteFunctionLibrary
    {
        public RemoteFunctionLibrary(string name, string fileName) : base(name, fileName)
        {
        }
    }

    public class UserFunctionLibrary : Library, IUserFunctionLibrary
    {
        /// <summary>A library of user functions; one with a file name is imported.</summary>
        public UserFunctionLibrary(string name, string fileName) : base(name, fileName)
        {
        }

        public bool IsImported { get { return FileName.Length > 0; } }
        public bool IsSecured { get; set; }
        public IList<ILibraryVariable> LibraryVariables { get; } = new List<ILibraryVariable>();

        public event EventHandler<UserFunctionEventArgs> UserFunctionAdded;
        public event EventHandler<UserFunctionEventArgs> UserFunctionDeleted;
        public event EventHandler<VariableEventArgs> LibraryVariableAdded;
        public event EventHandler<VariableEventArgs> LibraryVariableDeleted;

        public UserFunction AddUserFunction(UserFunction userFunction)
        {
            userFunction.Library = this;
            userFunction.CodeModel = CodeModel;
            Functions.Add(userFunction);
            UserFunctionAdded?.Invoke(this, new UserFunctionEventArgs(userFunction));
            return userFunction;
        }

        public void DeleteUserFunction(UserFunction userFunction)
        {
            Functions.Remove(userFunction);
            UserFunctionDeleted?.Invoke(this, new UserFunctionEventArgs(userFunction));
        }

        public LibraryVariable AddVariable(LibraryVariable variable)
        {
            variable.Library = this;
            LibraryVariables.Add(variable);
            LibraryVariableAdded?.Invoke(this, new VariableEventArgs(variable));
            return variable;
        }

        public void DeleteVariable(LibraryVariable variable)
        {
            LibraryVariables.Remove(variable);
            LibraryVariableDeleted?.Invoke(this, new VariableEventArgs(variable));
        }
    }

    public class Variable : IVariable
    {
        protected Variable(string name, VariableScope scope, VariableType type, int dimension)
        {
            Name = name;
            Scope = scope;
            Type = type;
            Dimension = dimension;
        }

        public string Name { get; private set; }
        public VariableScope Scope { get; private set; }
        public VariableType Type { get; private set; }
        public int Dimension { get; private set; }
        /// <summary>Whether VEE was asked to show the variable.</summary>
        public bool Shown { get; private set; }

        public void ViewVariable()
        {
            Shown = true;
        }
    }

    public class GlobalVariable : Variable, IGlobalVariable
    {
        public GlobalVariable(string name, VariableType type, int dimension, bool isDeclared)
            : base(name, VariableScope.Global, type, dimension)
        {
            IsDeclared = isDeclared;
        }

        public ICodeModel CodeModel { get; internal set; }
        public bool IsDeclared { get; private set; }
    }

    public class LibraryVariable : Variable, ILibraryVariable
    {
        public LibraryVariable(string name, VariableType type, int dimension)
            : base(name, VariableScope.Library, type, dimension)
        {
        }

        public IUserFunctionLibrary Library { get; internal set; }
    }

    public class ContextVariable : Variable, IContextVariable
    {
        public ContextVariable(string name, VariableType type, int dimension)
            : base(name, VariableScope.Context, type, dimension)
        {
        }
    }

    public class Terminal : ITerminal
    {
        public Terminal(IVeeObject hostVeeObject, TerminalType terminalType, DataType requiredType, bool optional)
        {
            HostVeeObject = hostVeeObject;
            TerminalType = terminalType;
            RequiredType = requiredType;
            Optional = optional;
        }

        public TerminalType TerminalType { get; private set; }
        public DataType RequiredType { get; private set; }
        public bool Optional { get; private set; }
        public IVeeObject HostVeeObject { get; private set; }
    }

    public class Connection : IConnection
    {
        public Connection(ITerminal startTerminal, ITerminal endTerminal)
        {
            StartTerminal = startTerminal;
            EndTerminal = endTerminal;
        }

        public ITerminal StartTerminal { get; private set; }
        public ITerminal EndTerminal { get; private set; }
    }

    /// <summary>The connections of a context; they fan out from the first one's start terminal.</summary>
    public class Connections : IConnections
    {
        private readonly List<IConnection> m_connections = new List<IConnection>();

        public ITerminal GetStartTerminal { get { return m_connections[0].StartTerminal; } }

        public IList<ITerminal> GetEndTerminals
        {
            get { return m_connections.FindAll(c => c.StartTerminal == GetStartTerminal).ConvertAll(c => c.EndTerminal); }
        }

        public void Add(IConnection connection)
        {
            m_connections.Add(connection);
        }

        public IEnumerator<IConnection> GetEnumerator()
        {
            return m_connections.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
