/*
 * Declares the enums that cross the contract boundary. No member has an explicit value, so members
 * number from 0 in declaration order: Vee3 is 0, Vee6 is 3 and Fill is 4.
 */
namespace Agilent.Vee.Contract
{
    // Each enum has the members and values of its view of the same name in Agilent.Vee.Extensibility.

    public enum DataTypeContract
    {
        Any,
        Int32,
        Real64,
        Text,
        Record,
        /// <summary>
        /// Object (5) has no counterpart in VariableTypeContract. The other five members share
        /// their names and numbers with that enum.
        /// </summary>
        Object
    }

    public enum ExecutionModeContract
    {
        Vee3,
        Vee4,
        Vee5,
        Vee6
    }

    public enum ProductEditionContract
    {
        Express,
        Pro
    }

    public enum TerminalTypeContract
    {
        DataInput,
        DataOutput,
        SequenceInput,
        SequenceOutput,
        ErrorOutput
    }

    public enum ToolBarDockPositionContract
    {
        /// <summary>
        /// The order here is Top, Bottom, Left, Right, while ToolWindowDockPositionContract runs
        /// Left, Right, Top, Bottom. Top is 0 here but 2 there, so the two enums do not match by
        /// number.
        /// </summary>
        Top,
        Bottom,
        Left,
        Right
    }

    public enum ToolWindowDockPositionContract
    {
        Left,
        Right,
        Top,
        Bottom,
        Fill
    }

    public enum ToolWindowStateContract
    {
        Docked,
        Floating,
        AutoHidden,
        Hidden
    }

    public enum VariableScopeContract
    {
        Global,
        Context,
        Library
    }

    public enum VariableTypeContract
    {
        Any,
        Int32,
        Real64,
        Text,
        Record
    }
}
