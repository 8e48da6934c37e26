/*
 * Declares the contracts for a project's program, reached from IProjectContract.CodeModel: global
 * variables, imported libraries, the local user-function library and the Main user object.
 * Contexts hold VEE objects, context variables and the connections between terminals. The
 * CodeModel, Library, Project and HostVeeObject properties lead from a part back to what it
 * belongs to. Libraries hold functions of three kinds, marked by the IsUserFunction,
 * IsCompiledFunction and IsRemoteFunction flags and by matching subtypes. Variables share
 * IVariableContract and differ by Scope. As in the other contract files, events are Add/Remove
 * pairs that take handler contracts.
 */
using System.AddIn.Contract;

namespace Agilent.Vee.Contract
{
    // A project's program: objects, variables, libraries, functions, terminals and views.

    public interface ICodeModelContract : IContract
    {
        /// <summary>
        /// The code model holds its global variables and imported libraries as lists, and its local
        /// user-function library as a single contract.
        /// </summary>
        IListContract<IGlobalVariableContract> GlobalVariables { get; }
        IListContract<ILibraryContract> ImportedLibraries { get; }
        IUserFunctionLibraryContract LocalUserFunctionLibrary { get; }
        /// <summary>
        /// Main adds no members to IUserObjectContract. It is a context with its own objects,
        /// variables and connections.
        /// </summary>
        IMainUserObjectContract Main { get; }
        IProjectContract Project { get; }
        /// <summary>
        /// These handlers receive the affected variable or library through
        /// IVariableEventArgsContract or ILibraryEventArgsContract.
        /// </summary>
        void GlobalVariableAddedEventAdd(IVariableEventHandlerContract handler);
        void GlobalVariableAddedEventRemove(IVariableEventHandlerContract handler);
        void GlobalVariableDeletedEventAdd(IVariableEventHandlerContract handler);
        void GlobalVariableDeletedEventRemove(IVariableEventHandlerContract handler);
        void LibraryLoadedEventAdd(ILibraryEventHandlerContract handler);
        void LibraryLoadedEventRemove(ILibraryEventHandlerContract handler);
        void LibraryDeletedEventAdd(ILibraryEventHandlerContract handler);
        void LibraryDeletedEventRemove(ILibraryEventHandlerContract handler);
    }

    /// <summary>
    /// Context returns the containing context. IContextContract itself derives from this interface,
    /// so a context also has a Context, and containment can be followed upward.
    /// </summary>
    public interface IVeeObjectContract : IContract
    {
        string Id { get; }
        ICodeModelContract CodeModel { get; }
        string Title { get; }
        string FullName { get; }
        string DeviceName { get; }
        IContextContract Context { get; }
        string Description { get; }
        void MakeVisible();
        /// <summary>
        /// The handler gets the renamed object through IVeeObjectEventArgsContract.VeeObject.
        /// </summary>
        void VeeObjectTitleChangedEventAdd(IVeeObjectEventHandlerContract handler);
        void VeeObjectTitleChangedEventRemove(IVeeObjectEventHandlerContract handler);
    }

    /// <summary>
    /// A context is both a VEE object and a container: it holds VeeObjects, ContextVariables and
    /// Connections, and may have a ContextWindow view.
    /// </summary>
    public interface IContextContract : IVeeObjectContract
    {
        IContextWindowContract ContextWindow { get; }
        bool IsSecured { get; }
        IListContract<IVeeObjectContract> VeeObjects { get; }
        IListContract<IContextVariableContract> ContextVariables { get; }
        IConnectionsContract Connections { get; }
        /// <summary>
        /// These are added and deleted events for objects and for context variables. The object
        /// events hand over an IVeeObjectContract, and the variable events hand over an
        /// IVariableContract.
        /// </summary>
        void VeeObjectAddedEventAdd(IVeeObjectEventHandlerContract handler);
        void VeeObjectAddedEventRemove(IVeeObjectEventHandlerContract handler);
        void VeeObjectDeletedEventAdd(IVeeObjectEventHandlerContract handler);
        void VeeObjectDeletedEventRemove(IVeeObjectEventHandlerContract handler);
        void ContextVariableAddedEventAdd(IVariableEventHandlerContract handler);
        void ContextVariableAddedEventRemove(IVariableEventHandlerContract handler);
        void ContextVariableDeletedEventAdd(IVariableEventHandlerContract handler);
        void ContextVariableDeletedEventRemove(IVariableEventHandlerContract handler);
    }

    /// <summary>
    /// IUserObjectContract and IMainUserObjectContract declare no members. Only their type tells a
    /// user object or Main apart from other contexts.
    /// </summary>
    public interface IUserObjectContract : IContextContract
    {
    }

    public interface IMainUserObjectContract : IUserObjectContract
    {
    }

    /// <summary>
    /// The three Is flags correspond to the subtypes IUserFunctionContract,
    /// ICompiledFunctionContract and IRemoteFunctionContract.
    /// </summary>
    public interface IFunctionContract : IContract
    {
        ILibraryContract Library { get; }
        bool IsUserFunction { get; }
        bool IsCompiledFunction { get; }
        bool IsRemoteFunction { get; }
        string Name { get; }
        string CallingName { get; }
        string CallingNameWithInputParameters { get; }
    }

    /// <summary>
    /// A user function derives from both IFunctionContract and IContextContract. It is therefore
    /// also a context with objects, variables and connections, and it adds IsPrivate and
    /// IsImported.
    /// </summary>
    public interface IUserFunctionContract : IFunctionContract, IContextContract
    {
        bool IsPrivate { get; }
        bool IsImported { get; }
    }

    public interface ICompiledFunctionContract : IFunctionContract
    {
    }

    /// <summary>
    /// A remote function adds Description. It is not an IVeeObjectContract, so this is its only
    /// Description.
    /// </summary>
    public interface IRemoteFunctionContract : IFunctionContract
    {
        string Description { get; }
    }

    /// <summary>
    /// Functions is typed as IFunctionContract. The Is flags, or the library subtype, tell which
    /// kind of library and functions a caller has.
    /// </summary>
    public interface ILibraryContract : IContract
    {
        ICodeModelContract CodeModel { get; }
        string Name { get; }
        string FileName { get; }
        bool IsUserFunctionLibrary { get; }
        bool IsCompiledFunctionLibrary { get; }
        bool IsRemoteFunctionLibrary { get; }
        IListContract<IFunctionContract> Functions { get; }
    }

    /// <summary>
    /// Of the three library kinds, only the user-function library adds members: variables, security
    /// and import flags, and events for added or deleted functions and library variables.
    /// </summary>
    public interface IUserFunctionLibraryContract : ILibraryContract
    {
        bool IsImported { get; }
        bool IsSecured { get; }
        IListContract<ILibraryVariableContract> LibraryVariables { get; }
        void UserFunctionAddedEventAdd(IUserFunctionEventHandlerContract handler);
        void UserFunctionAddedEventRemove(IUserFunctionEventHandlerContract handler);
        void UserFunctionDeletedEventAdd(IUserFunctionEventHandlerContract handler);
        void UserFunctionDeletedEventRemove(IUserFunctionEventHandlerContract handler);
        void LibraryVariableAddedEventAdd(IVariableEventHandlerContract handler);
        void LibraryVariableAddedEventRemove(IVariableEventHandlerContract handler);
        void LibraryVariableDeletedEventAdd(IVariableEventHandlerContract handler);
        void LibraryVariableDeletedEventRemove(IVariableEventHandlerContract handler);
    }

    public interface ICompiledFunctionLibraryContract : ILibraryContract
    {
    }

    public interface IRemoteFunctionLibraryContract : ILibraryContract
    {
    }

    /// <summary>
    /// Scope is Global, Context or Library, matching the subtypes IGlobalVariableContract,
    /// IContextVariableContract and ILibraryVariableContract. Type uses VariableTypeContract, which
    /// lacks DataTypeContract's Object member.
    /// </summary>
    public interface IVariableContract : IContract
    {
        string Name { get; }
        VariableScopeContract Scope { get; }
        VariableTypeContract Type { get; }
        int Dimension { get; }
        void ViewVariable();
    }

    public interface IGlobalVariableContract : IVariableContract
    {
        ICodeModelContract CodeModel { get; }
        bool IsDeclared { get; }
    }

    public interface ILibraryVariableContract : IVariableContract
    {
        IUserFunctionLibraryContract Library { get; }
    }

    public interface IContextVariableContract : IVariableContract
    {
    }

    /// <summary>
    /// A terminal reports its kind (one of five TerminalTypeContract values), a required
    /// DataTypeContract, whether it is optional, and the object that hosts it.
    /// </summary>
    public interface ITerminalContract : IContract
    {
        TerminalTypeContract TerminalType { get; }
        DataTypeContract RequiredType { get; }
        bool Optional { get; }
        IVeeObjectContract HostVeeObject { get; }
    }

    public interface IConnectionContract : IContract
    {
        ITerminalContract StartTerminal { get; }
        ITerminalContract EndTerminal { get; }
    }

    /// <summary>
    /// GetStartTerminal and GetEndTerminals are properties despite their names. They expose one
    /// start terminal against a list of end terminals, and the collection also enumerates each
    /// IConnectionContract.
    /// </summary>
    public interface IConnectionsContract : IContract, System.Collections.Generic.IEnumerable<IConnectionContract>
    {
        ITerminalContract GetStartTerminal { get; }
        IListContract<ITerminalContract> GetEndTerminals { get; }
    }

    public interface IVeeViewContract : IContract
    {
        /// <summary>
        /// Model returns the VEE object behind the view. IContextContract.ContextWindow returns the
        /// context-window kind of view.
        /// </summary>
        IVeeObjectContract Model { get; }
        string FullName { get; }
    }

    public interface IVeeObjectViewContract : IVeeViewContract
    {
    }

    public interface IContextWindowContract : IVeeViewContract
    {
    }
}
