/*
 * Declares the view interfaces for a project's program, the counterparts of CodeModelContracts.cs
 * with .NET events and IList<T> in place of handler pairs and IListContract. From ICodeModel a
 * caller reaches global variables, imported libraries, the local user-function library and Main.
 * Contexts hold objects, variables and connections, and libraries hold functions. The CodeModel,
 * Library, Project, HostVeeObject and Model properties lead back from a part to the code model,
 * library, project, host object or shown object. Events carry the changed item in a
 * VariableEventArgs, LibraryEventArgs, UserFunctionEventArgs or VeeObjectEventArgs.
 */
using System;
using System.Collections.Generic;

namespace Agilent.Vee.Extensibility
{
    // A project's program: objects, variables, libraries, functions, terminals and views.

    public interface ICodeModel
    {
        IList<IGlobalVariable> GlobalVariables { get; }
        IList<ILibrary> ImportedLibraries { get; }
        IUserFunctionLibrary LocalUserFunctionLibrary { get; }
        IMainUserObject Main { get; }
        IProject Project { get; }
        /// <summary>
        /// VariableEventArgs.Variable is typed as IVariable, so reading CodeModel or IsDeclared
        /// needs the IGlobalVariable type.
        /// </summary>
        event EventHandler<VariableEventArgs> GlobalVariableAdded;
        event EventHandler<VariableEventArgs> GlobalVariableDeleted;
        event EventHandler<LibraryEventArgs> LibraryLoaded;
        event EventHandler<LibraryEventArgs> LibraryDeleted;
    }

    public interface IVeeObject
    {
        string Id { get; }
        ICodeModel CodeModel { get; }
        string Title { get; }
        string FullName { get; }
        string DeviceName { get; }
        /// <summary>
        /// Context is the containing context. IContext derives from IVeeObject, so a context has a
        /// Context too.
        /// </summary>
        IContext Context { get; }
        string Description { get; }
        void MakeVisible();
        event EventHandler<VeeObjectEventArgs> VeeObjectTitleChanged;
    }

    /// <summary>
    /// A context is a VEE object that also holds objects, variables and connections. Its events
    /// report objects and context variables being added or deleted.
    /// </summary>
    public interface IContext : IVeeObject
    {
        IContextWindow ContextWindow { get; }
        bool IsSecured { get; }
        IList<IVeeObject> VeeObjects { get; }
        IList<IContextVariable> ContextVariables { get; }
        IConnections Connections { get; }
        event EventHandler<VeeObjectEventArgs> VeeObjectAdded;
        event EventHandler<VeeObjectEventArgs> VeeObjectDeleted;
        event EventHandler<VariableEventArgs> ContextVariableAdded;
        event EventHandler<VariableEventArgs> ContextVariableDeleted;
    }

    /// <summary>
    /// IUserObject and IMainUserObject declare no members. Only their type tells them apart from
    /// other contexts.
    /// </summary>
    public interface IUserObject : IContext
    {
    }

    public interface IMainUserObject : IUserObject
    {
    }

    /// <summary>
    /// The three Is flags correspond to the IUserFunction, ICompiledFunction and IRemoteFunction
    /// subtypes.
    /// </summary>
    public interface IFunction
    {
        ILibrary Library { get; }
        bool IsUserFunction { get; }
        bool IsCompiledFunction { get; }
        bool IsRemoteFunction { get; }
        string Name { get; }
        string CallingName { get; }
        string CallingNameWithInputParameters { get; }
    }

    /// <summary>
    /// A user function is both an IFunction and an IContext. Through IContext it also inherits
    /// IVeeObject's Id, Title and Description.
    /// </summary>
    public interface IUserFunction : IFunction, IContext
    {
        bool IsPrivate { get; }
        bool IsImported { get; }
    }

    public interface ICompiledFunction : IFunction
    {
    }

    public interface IRemoteFunction : IFunction
    {
        string Description { get; }
    }

    /// <summary>
    /// Functions is typed as IFunction. The Is flags, or the library subtype, tell the kind of
    /// library.
    /// </summary>
    public interface ILibrary
    {
        ICodeModel CodeModel { get; }
        string Name { get; }
        string FileName { get; }
        bool IsUserFunctionLibrary { get; }
        bool IsCompiledFunctionLibrary { get; }
        bool IsRemoteFunctionLibrary { get; }
        IList<IFunction> Functions { get; }
    }

    /// <summary>
    /// Only the user-function library holds variables and raises events, for functions and for
    /// library variables.
    /// </summary>
    public interface IUserFunctionLibrary : ILibrary
    {
        bool IsImported { get; }
        bool IsSecured { get; }
        IList<ILibraryVariable> LibraryVariables { get; }
        event EventHandler<UserFunctionEventArgs> UserFunctionAdded;
        event EventHandler<UserFunctionEventArgs> UserFunctionDeleted;
        event EventHandler<VariableEventArgs> LibraryVariableAdded;
        event EventHandler<VariableEventArgs> LibraryVariableDeleted;
    }

    public interface ICompiledFunctionLibrary : ILibrary
    {
    }

    public interface IRemoteFunctionLibrary : ILibrary
    {
    }

    /// <summary>
    /// Scope is Global, Context or Library, in line with the IGlobalVariable, IContextVariable and
    /// ILibraryVariable subtypes.
    /// </summary>
    public interface IVariable
    {
        string Name { get; }
        VariableScope Scope { get; }
        VariableType Type { get; }
        int Dimension { get; }
        void ViewVariable();
    }

    public interface IGlobalVariable : IVariable
    {
        ICodeModel CodeModel { get; }
        bool IsDeclared { get; }
    }

    public interface ILibraryVariable : IVariable
    {
        IUserFunctionLibrary Library { get; }
    }

    public interface IContextVariable : IVariable
    {
    }

    public interface ITerminal
    {
        TerminalType TerminalType { get; }
        /// <summary>
        /// RequiredType is a DataType enum value, unlike EvoTerminal.RequiredDataType, which holds
        /// a System.Type.
        /// </summary>
        DataType RequiredType { get; }
        bool Optional { get; }
        IVeeObject HostVeeObject { get; }
    }

    public interface IConnection
    {
        ITerminal StartTerminal { get; }
        ITerminal EndTerminal { get; }
    }

    public interface IConnections : IEnumerable<IConnection>
    {
        /// <summary>
        /// These are properties despite their names: one start terminal and a list of end
        /// terminals, next to the enumeration of each IConnection.
        /// </summary>
        ITerminal GetStartTerminal { get; }
        IList<ITerminal> GetEndTerminals { get; }
    }

    public interface IVeeView
    {
        /// <summary>
        /// Model is the VEE object that the view shows. IContext.ContextWindow returns the
        /// IContextWindow kind of view.
        /// </summary>
        IVeeObject Model { get; }
        string FullName { get; }
    }

    public interface IVeeObjectView : IVeeView
    {
    }

    public interface IContextWindow : IVeeView
    {
    }
}
