/*
 * Declares the System.AddIn contracts that pass between VEE and an add-in: the add-in's own
 * lifecycle, the application it is connected to, the open solution and its projects, and an object
 * that an add-in can place in a program. Each interface derives from IContract. Lists cross as
 * IListContract, and a control crosses as an INativeHandleContract. Events become Add/Remove
 * method pairs that take a handler contract from EventContracts.cs, and that contract's
 * EventHandler method is the callback. A caller starts at IApplicationContract and goes to the
 * solution, then its projects, then each project's code model in CodeModelContracts.cs.
 */
using System.AddIn.Contract;

namespace Agilent.Vee.Contract
{
    // The add-in and what VEE hands it: application, solution, projects.

    public interface IVeeExtensibilityContract : IContract
    {
        /// <summary>
        /// This follows the same lifecycle that IVeeExtensibility documents: the add-in is
        /// connected first, told when startup completes, and disconnected at shutdown.
        /// </summary>
        void OnBeginShutdown();
        void OnConnection(IApplicationContract application, IVeeExtensibilityContract addin);
        void OnDisconnection();
        void OnStartupComplete();
    }

    /// <summary>
    /// This is the root that the add-in receives in OnConnection. Every property except the two
    /// strings and the edition returns a further contract.
    /// </summary>
    public interface IApplicationContract : IContract
    {
        string InstallationDirectory { get; }
        string Version { get; }
        /// <summary>
        /// The edition is one of two values, Express (0) or Pro (1).
        /// </summary>
        ProductEditionContract ProductEdition { get; }
        ISolutionContract Solution { get; }
        ICommandCollectionContract Commands { get; }
        ICommandBarCollectionContract CommandBars { get; }
        IWindowManagerContract WindowManager { get; }
        IOutputWindowContract OutputWindow { get; }
        /// <summary>
        /// SolutionOpened is the only one of these four events whose handler gets the solution,
        /// through ISolutionEventArgsContract. The other three take IEventHandlerContract, whose
        /// argument contract declares no members.
        /// </summary>
        void SolutionOpeningEventAdd(IEventHandlerContract handler);
        void SolutionOpeningEventRemove(IEventHandlerContract handler);
        void SolutionOpenedEventAdd(ISolutionEventHandlerContract handler);
        void SolutionOpenedEventRemove(ISolutionEventHandlerContract handler);
        void SolutionClosingEventAdd(IEventHandlerContract handler);
        void SolutionClosingEventRemove(IEventHandlerContract handler);
        void SolutionClosedEventAdd(IEventHandlerContract handler);
        void SolutionClosedEventRemove(IEventHandlerContract handler);
    }

    public interface ISolutionContract : IContract
    {
        bool Modified { get; }
        string Name { get; }
        /// <summary>
        /// The view side presents this list as IList&lt;IProject&gt; in ISolution.
        /// </summary>
        IListContract<IProjectContract> Projects { get; }
        IProjectContract StartupProject { get; }
    }

    public interface IProjectContract : IContract
    {
        ICodeModelContract CodeModel { get; }
        /// <summary>
        /// ExecutionMode is the one writable property of a project. Its values run from Vee3 (0) to
        /// Vee6 (3).
        /// </summary>
        ExecutionModeContract ExecutionMode { get; set; }
        ISolutionContract Solution { get; }
        string GetExecutionModeName();
        void Merge(string fileName);
        void MergeLibrary(string fileName);
        /// <summary>
        /// The handler gets the mode through IExecutionModeEventArgsContract.ExecutionMode.
        /// </summary>
        void ExecutionModeChangedEventAdd(IExecutionModeEventHandlerContract handler);
        void ExecutionModeChangedEventRemove(IExecutionModeEventHandlerContract handler);
    }

    /// <summary>
    /// This is the contract form of EvoTerminal. Its three read-write properties become Get/Set
    /// method pairs, and the value and required type travel as object and System.Type.
    /// </summary>
    public interface IEvoTerminalContract : IContract
    {
        string GetName();
        void SetName(string name);
        /// <summary>
        /// GetRequireDDatatype is the getter that pairs with SetRequiredDataType. Both act on the
        /// terminal's required data type.
        /// </summary>
        System.Type GetRequireDDatatype();
        void SetRequiredDataType(System.Type type);
        object GetValue();
        void SetValue(object value);
    }

    /// <summary>
    /// This is the contract counterpart of IExtensibleVeeObject. Each property of the view becomes
    /// a Get or Get/Set method here.
    /// </summary>
    public interface IExtensibleVeeObjectContract : IContract
    {
        string GetTitle();
        /// <summary>
        /// There are three terminal lists. No list exists for control outputs; the only error path
        /// is the ErrorOutput string.
        /// </summary>
        IListContract<IEvoTerminalContract> GetDataInputs();
        IListContract<IEvoTerminalContract> GetDataOutputs();
        IListContract<IEvoTerminalContract> GetControlInputs();
        string GetErrorOutput();
        void SetErrorOutput(string value);
        string GetObjectData();
        void SetObjectData(string data);
        void ShowHelp();
        /// <summary>
        /// EvoTerminal documents that input values are set before the object executes and output
        /// values are read after. The example Adder clears the error text in PreRun and sets it in
        /// Execute when an input is null.
        /// </summary>
        void PreRun();
        void Execute();
        void PostRun();
        /// <summary>
        /// The add-in's user interface crosses as a native handle, not as the WinForms Control that
        /// the view returns.
        /// </summary>
        INativeHandleContract GetControl();
        int GetDefaultWidth();
        int GetDefaultHeight();
        /// <summary>
        /// Add and remove notices name the terminal as a string. They exist for data inputs and
        /// control inputs only, never for outputs.
        /// </summary>
        void InputEvoTerminalAdded(string name);
        void InputEvoTerminalRemoved(string name);
        void ControlEvoTerminalAdded(string name);
        void ControlEvoTerminalRemoved(string name);
        void GetCurrentApplication(IApplicationContract application);
        /// <summary>
        /// ModifiedSet and TerminalChanged use the plain handler, so their arguments carry no data.
        /// </summary>
        void ModifiedSetEventAdd(IEventHandlerContract handler);
        void ModifiedSetEventRemove(IEventHandlerContract handler);
        void TerminalChangedEventAdd(IEventHandlerContract handler);
        void TerminalChangedEventRemove(IEventHandlerContract handler);
    }
}
