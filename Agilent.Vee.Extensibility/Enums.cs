/*
 * Declares the add-in side enums used by IApplication, IProject, ITerminal, IVariable and
 * IToolWindow. Values are implicit and count from 0 in declaration order, so Pro is 1 and
 * ErrorOutput is 4. Reordering or inserting a member here changes numbers that the same-named
 * contract enum keeps.
 */
namespace Agilent.Vee.Extensibility
{
    // Each enum has the members and values of its contract of the same name in Agilent.Vee.Contract.

    public enum DataType
    {
        Any,
        Int32,
        Real64,
        Text,
        Record,
        Object
    }

    public enum ExecutionMode
    {
        Vee3,
        Vee4,
        Vee5,
        Vee6
    }

    public enum ProductEdition
    {
        Express,
        Pro
    }

    public enum TerminalType
    {
        DataInput,
        DataOutput,
        SequenceInput,
        SequenceOutput,
        ErrorOutput
    }

    public enum ToolBarDockPosition
    {
        /// <summary>
        /// Top is 0 here but 2 in ToolWindowDockPosition, whose members run Left, Right, Top,
        /// Bottom.
        /// </summary>
        Top,
        Bottom,
        Left,
        Right
    }

    public enum ToolWindowDockPosition
    {
        Left,
        Right,
        Top,
        Bottom,
        Fill
    }

    public enum ToolWindowState
    {
        Docked,
        Floating,
        AutoHidden,
        Hidden
    }

    public enum VariableScope
    {
        Global,
        Context,
        Library
    }

    public enum VariableType
    {
        /// <summary>
        /// This enum matches DataType member for member except Object, which VariableType does not
        /// have.
        /// </summary>
        Any,
        Int32,
        Real64,
        Text,
        Record
    }
}
