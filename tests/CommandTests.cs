/*
 * Tests VEE's command system across an AppDomain boundary. The add-in runs in its own domain
 * through TestAddIn, and the test drives VEE's side directly. In the add-in's domain, the add-in
 * adds or reads buttons, expanders, pop-ups, tool bars and context-menu links through the
 * adapters. Steps passed to InAddIn capture no locals. Anything that must outlive one step sits in
 * a static field of the add-in's domain, such as CommandSteps.Button or
 * RecordingAddIn.Application. Most assertions compare the exact order of lines the add-in logged,
 * which is the order in which the events fired.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Keys = System.Windows.Forms.Keys;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using Vee;
using Xunit;

namespace Agilent.Vee.AddInSideAdapter.Tests
{
    /// <summary>A button the add-in implements itself; it logs where VEE executes it.</summary>
    public class OwnButton : ICommandButton
    {
        /// <summary>
        /// FullName "Mine.Own" is the key the tests later pass to VEE's command collection, so
        /// changing these values breaks those lookups.
        /// </summary>
        public string Category { get { return "Mine"; } }
        public string Name { get { return "Own"; } }
        public string FullName { get { return "Mine.Own"; } }
        public string Caption { get; set; }
        public string ToolTipText { get; set; }
        public bool ToolTipEnabled { get; set; }
        public bool Enabled { get; set; }
        public Image Image { get; set; }
        public Keys KeyBinding { get; set; }
        public bool Checkable { get; set; }
        public bool Checked { get; set; }
#pragma warning disable 0067
        public event CancelEventHandler UpdatingState;
        public event EventHandler UpdatedState;
        public event PropertyChangedEventHandler PropertyChanged;
        public event CancelEventHandler Executing;
        public event EventHandler Executed;
#pragma warning restore 0067

        public void UpdateState() { }

        public void Execute()
        {
            // Logging the AppDomain's friendly name shows where VEE ran the button. The test
            // expects "RecordingAddIn", the name TestAddIn passed when it created the domain.
            RecordingAddIn.Log("own button executed in " + AppDomain.CurrentDomain.FriendlyName);
        }
    }

    /// <summary>What the add-in keeps between steps, in its AppDomain.</summary>
    public static class CommandSteps
    {
        /// <summary>
        /// Static fields are per AppDomain, and every InAddIn step runs in the add-in's domain, so
        /// a button stored here by one step is still here in the next.
        /// </summary>
        public static ICommandButton Button;
    }

    /// <summary>Links the add-in gathers in a collection of its own.</summary>
    public class LinkList : System.Collections.Generic.List<ICommandLink>, ICommandLinkCollection
    {
    }

    /// <summary>
    /// Reads, in the add-in's AppDomain, a context menu VEE hands over as a contract, and hands
    /// its links back to VEE in a collection of the add-in's.
    /// </summary>
    public class ContextMenuReader : MarshalByRefObject
    {
        /// <summary>
        /// Runs in the add-in's domain, because the test creates the reader there and calls it
        /// through a proxy. Read logs the menu's name, then, for each link, the runtime type of the
        /// link, the runtime type of its command and the command's FullName. It gathers the links
        /// in a LinkList and wraps that list as a contract so VEE can take it back.
        /// </summary>
        public ICommandLinkCollectionContract Read(IContextMenuContract contract)
        {
            IContextMenu menu = new IContextMenuContractToViewAddInAdapter(contract);
            RecordingAddIn.Log(menu.Name);
            LinkList links = new LinkList();
            foreach (ICommandLink link in menu.CommandLinks)
            {
                RecordingAddIn.Log(link.GetType().Name + " " + link.Command.GetType().Name + " " + link.Command.FullName);
                links.Add(link);
            }
            return new ICommandLinkCollectionViewToContractAddInAdapter(links);
        }
    }

    public class CommandTests
    {
        [Fact]
        public void VeeExecutesAndUpdatesAButtonCommandTheAddInAdded()
        {
            using (TestAddIn addIn = new TestAddIn())
            {
                addIn.InAddIn(() =>
                {
                    // The true argument makes the button checkable, which is why executing it
                    // flips Checked to True before the executed handler logs.
                    ICommandButton button = RecordingAddIn.Application.Commands.AddButtonCommand("Tools", "Greet", "Greet", true,
                        (s, e) => RecordingAddIn.Log("executed, checked " + ((ICommandButton)s).Checked),
                        (s, e) => RecordingAddIn.Log("updated"));
                    // ToolTipText and KeyBinding are set before the PropertyChanged handler is
                    // attached, so they log nothing; the last assertion reads them back on VEE's
                    // side instead.
                    button.ToolTipText = "Says hello";
                    button.KeyBinding = Keys.F5;
                    button.Executing += (s, e) => RecordingAddIn.Log("executing " + ((ICommand)s).FullName);
                    button.UpdatingState += (s, e) => RecordingAddIn.Log("updating " + ((ICommand)s).Caption);
                    button.PropertyChanged += (s, e) => RecordingAddIn.Log("changed " + e.PropertyName);
                });
                // The add-in's call created a VEE-side CommandButton, filed under the key
                // "Category.Name".
                CommandButton command = (CommandButton)addIn.Vee.Commands["Tools.Greet"];
                command.Caption = "Hello";
                addIn.Vee.Commands.RaiseCommand("Tools.Greet");
                command.UpdateState();

                // Expected order: Caption set on VEE's side reaches the add-in as "changed
                // Caption". RaiseCommand then gives Executing, the Checked toggle, and the
                // executed handler. UpdateState gives UpdatingState, which already sees the new
                // caption "Hello", followed by the updated handler.
                Assert.Equal("changed Caption\nexecuting Tools.Greet\nchanged Checked\nexecuted, checked True\nupdating Hello\nupdated\n", addIn.Log);
                Assert.Equal("Says hello " + Keys.F5, command.ToolTipText + " " + command.KeyBinding);
            }
        }

        [Fact]
        public void AnAddInDocksAToolBarAndReadsTheCommandLinksVeePlacedOnIt()
        {
            using (TestAddIn addIn = new TestAddIn())
            {
                // VEE builds an expander "Recent" holding a link to "Open", and docks it on a tool
                // bar "Standard", before the add-in looks at anything.
                CommandCollection commands = (CommandCollection)addIn.Vee.Commands;
                ICommandExpanderButton recent = commands.AddExpanderButtonCommand("File", "Recent", "Recent");
                ((CommandLinkCollection)recent.CommandLinks).Add(commands.AddButtonCommand("File", "Open", "Open"));
                CommandBar toolBar = (CommandBar)addIn.Vee.CommandBars.AddToolBar("Standard");
                ((CommandLinkCollection)toolBar.CommandLinks).Add(recent);
                addIn.InAddIn(() =>
                {
                    ICommandBarCollection toolBars = RecordingAddIn.Application.CommandBars;
                    toolBars.AddToolBar("Scratch");
                    // The names are read while "Scratch" still exists. RemoveToolBar returns the
                    // removed bar, which gives the expected line "Standard,Scratch, removed
                    // Scratch".
                    RecordingAddIn.Log(string.Join(",", toolBars.Select(t => t.Name)) + ", removed " + toolBars.RemoveToolBar("Scratch").Name);
                    ICommandBar standard = toolBars["Standard"];
                    standard.Text = "Standard tools";
                    standard.HasOptionsButton = true;
                    // The assertion at the end reads VEE's Dock back as "(Left, 1, 2, True)", and
                    // counts this single UpdateLayout call as LayoutUpdates 1.
                    standard.DockTo(ToolBarDockPosition.Left, 1, 2, true);
                    standard.UpdateLayout();
                    ICommandLink link = standard.CommandLinks.Single();
                    link.BeginGroup = true;
                    // This cast only works because the link's command arrives as the expander view
                    // rather than as a plain ICommand.
                    ICommandLink inner = ((ICommandExpanderButton)link.Command).CommandLinks.Single();
                    RecordingAddIn.Log(standard.Name + " " + link.Command.Caption + " > " + inner.Command.Caption + " " + inner.Visible);
                });

                Assert.Equal("Standard,Scratch, removed Scratch\nStandard Recent > Open True\n", addIn.Log);
                Assert.Equal("Standard tools True (Left, 1, 2, True) 1 True", toolBar.Text + " " + toolBar.HasOptionsButton + " " + toolBar.Dock + " " + toolBar.LayoutUpdates + " " + toolBar.CommandLinks.Single().BeginGroup);
                // Only "Standard" is left on VEE's side, so the add-in's removal of "Scratch"
                // reached VEE.
                Assert.Single(addIn.Vee.CommandBars);
            }
        }

        [Fact]
        public void VeesCommandsArriveAsTheirDerivedViewsAndHandedBackReachTheVeryCommand()
        {
            using (TestAddIn addIn = new TestAddIn())
            {
                CommandCollection commands = (CommandCollection)addIn.Vee.Commands;
                CommandButton run = (CommandButton)commands.AddButtonCommand("Debug", "Run", "Run");
                commands.AddExpanderButtonCommand("File", "Recent", "Recent");
                commands.AddPopupButtonCommand("View", "Zoom", "Zoom");
                addIn.InAddIn(() =>
                {
                    ICommandCollection veeCommands = RecordingAddIn.Application.Commands;
                    // ToList takes a snapshot first, because Remove inside the loop changes the
                    // collection being enumerated.
                    foreach (ICommand command in veeCommands.ToList())
                    {
                        RecordingAddIn.Log(command.GetType().Name);
                        // Only the button is raised, so Run's ExecutionCount is expected to be
                        // exactly 1.
                        if (command is ICommandButton)
                        {
                            veeCommands.RaiseCommand(command);
                        }
                        veeCommands.Remove(command);
                    }
                });

                // Each command arrives as the adapter of its most derived kind: button, expander
                // or pop-up.
                Assert.Equal("ICommandButtonContractToViewAddInAdapter\nICommandExpanderButtonContractToViewAddInAdapter\n" +
                    "ICommandPopupButtonContractToViewAddInAdapter\n", addIn.Log);
                Assert.Equal(1, run.ExecutionCount);
                // Every removal made in the add-in emptied VEE's own collection.
                Assert.Equal(0, commands.Count);
            }
        }

        [Fact]
        public void VeeExecutesAButtonTheAddInImplementsInTheAddInsDomain()
        {
            using (TestAddIn addIn = new TestAddIn())
            {
                addIn.InAddIn(() =>
                {
                    CommandSteps.Button = new OwnButton { Caption = "Own" };
                    // VEE now holds a command whose implementation lives in the add-in's domain.
                    RecordingAddIn.Application.Commands.AddButtonCommand(CommandSteps.Button);
                });
                // Raising it from VEE's side runs OwnButton.Execute in the add-in's domain, which
                // gives the first log line.
                addIn.Vee.Commands.RaiseCommand("Mine.Own");
                // Looking the command up by name in the add-in must return the very OwnButton
                // object, not a new adapter around it.
                addIn.InAddIn(() => RecordingAddIn.Log("got its own button back: " + ReferenceEquals(RecordingAddIn.Application.Commands["Mine.Own"], CommandSteps.Button)));
                Assert.Equal("Own", addIn.Vee.Commands["Mine.Own"].Caption);
                addIn.InAddIn(() =>
                {
                    // Raising and removing by object pass the add-in's own button back through the
                    // collection. The raise logs a second execution, and the removal makes
                    // Contains false.
                    RecordingAddIn.Application.Commands.RaiseCommand(CommandSteps.Button);
                    RecordingAddIn.Application.Commands.Remove(CommandSteps.Button);
                });

                Assert.False(addIn.Vee.Commands.Contains("Mine.Own"));
                Assert.Equal("own button executed in RecordingAddIn\ngot its own button back: True\nown button executed in RecordingAddIn\n", addIn.Log);
            }
        }

        [Fact]
        public void EachAddCommandOverloadWiresItsExecutedAndUpdatedHandlers()
        {
            using (TestAddIn addIn = new TestAddIn())
            {
                addIn.InAddIn(() =>
                {
                    ICommandCollection commands = RecordingAddIn.Application.Commands;
                    // Plain and Check get an executed handler; Expander and Popup get an updated
                    // handler; Late gets no executed handler but an updated one.
                    commands.AddButtonCommand("A", "Plain", "Plain", (s, e) => RecordingAddIn.Log("Plain executed"));
                    commands.AddButtonCommand("A", "Check", "Check", true, (s, e) => RecordingAddIn.Log("Check executed"));
                    commands.AddExpanderButtonCommand("A", "Expander", "Expander", (s, e) => RecordingAddIn.Log("Expander updated"));
                    commands.AddPopupButtonCommand("A", "Popup", "Popup", (s, e) => RecordingAddIn.Log("Popup updated"));
                    // Late's executed handler is attached afterwards, through the event of the
                    // button that the call returned.
                    commands.AddButtonCommand("A", "Late", "Late", false, null, (s, e) => RecordingAddIn.Log("Late updated")).Executed += (s, e) => RecordingAddIn.Log("Late executed");
                });
                // VEE walks its commands in the order they were added. It executes each button,
                // then updates every command, which yields the expected log order.
                foreach (ICommand command in addIn.Vee.Commands)
                {
                    ICommandButton button = command as ICommandButton;
                    if (button != null)
                    {
                        button.Execute();
                    }
                    command.UpdateState();
                }

                Assert.Equal("Plain executed\nCheck executed\nExpander updated\nPopup updated\nLate executed\nLate updated\n", addIn.Log);
                // Check is the only checkable one among the three buttons, so executing it flipped
                // Checked to True, while Plain and Late stay False.
                Assert.Equal("False True False", string.Join(" ", addIn.Vee.Commands.OfType<ICommandButton>().Select(b => b.Checked)));
            }
        }

        [Fact]
        public void ARemovedHandlerIsNoLongerCalled()
        {
            using (TestAddIn addIn = new TestAddIn())
            {
                CommandButton run = (CommandButton)addIn.Vee.Commands.AddButtonCommand("Debug", "Run", "Run");
                addIn.InAddIn(() =>
                {
                    ICommandButton button = (ICommandButton)RecordingAddIn.Application.Commands["Debug.Run"];
                    EventHandler first = (s, e) => RecordingAddIn.Log("first");
                    button.Executed += first;
                    // Removing the same delegate instance must detach it across the boundary, so
                    // only "second" is logged.
                    button.Executed -= first;
                    button.Executed += (s, e) => RecordingAddIn.Log("second");
                });
                run.Execute();

                Assert.Equal("second\n", addIn.Log);
            }
        }

        [Fact]
        public void AHandlerThatCancelsStopsVeeExecutingOrUpdatingTheCommand()
        {
            using (TestAddIn addIn = new TestAddIn())
            {
                CommandButton run = (CommandButton)addIn.Vee.Commands.AddButtonCommand("Debug", "Run", "Run", true);
                addIn.InAddIn(() =>
                {
                    ICommandButton button = (ICommandButton)RecordingAddIn.Application.Commands["Debug.Run"];
                    // Setting Cancel in the add-in's handlers must stop VEE from going on.
                    button.Executing += (s, e) => { RecordingAddIn.Log("cancels executing"); e.Cancel = true; };
                    button.UpdatingState += (s, e) => { RecordingAddIn.Log("cancels updating"); e.Cancel = true; };
                    button.Executed += (s, e) => RecordingAddIn.Log("executed");
                    button.UpdatedState += (s, e) => RecordingAddIn.Log("updated");
                });
                run.Execute();
                run.UpdateState();

                // The cancelled run leaves the count at 0 and Checked still False on this
                // checkable button. Neither Executed nor UpdatedState reaches the add-in.
                Assert.Equal(0, run.ExecutionCount);
                Assert.False(run.Checked);
                Assert.Equal("cancels executing\ncancels updating\n", addIn.Log);
            }
        }

        [Fact]
        public void ACancelSetBeforeTheAddInsHandlerRunsIsKept()
        {
            using (TestAddIn addIn = new TestAddIn())
            {
                CommandButton run = (CommandButton)addIn.Vee.Commands.AddButtonCommand("Debug", "Run", "Run");
                // This VEE-side handler is attached before the add-in's handler, so it runs first
                // and sets Cancel.
                run.Executing += (s, e) => e.Cancel = true;
                addIn.InAddIn(() =>
                {
                    ((ICommandButton)RecordingAddIn.Application.Commands["Debug.Run"]).Executing += (s, e) => RecordingAddIn.Log("cancelled already: " + e.Cancel);
                });
                run.Execute();

                // The add-in's handler sees Cancel already True and does not clear it, so the
                // command still does not run.
                Assert.Equal("cancelled already: True\n", addIn.Log);
                Assert.Equal(0, run.ExecutionCount);
            }
        }

        [Fact]
        public void TheLinksOfAContextMenuVeeHandsOverArriveAsTheirDerivedViews()
        {
            using (TestAddIn addIn = new TestAddIn())
            {
                CommandCollection commands = (CommandCollection)addIn.Vee.Commands;
                ContextMenu menu = new ContextMenu("Canvas");
                CommandLinkCollection links = (CommandLinkCollection)menu.CommandLinks;
                links.Add(commands.AddButtonCommand("Edit", "Cut", "Cut"));
                links.Add(commands.AddExpanderButtonCommand("Edit", "Align", "Align"));
                links.Add(commands.AddPopupButtonCommand("Edit", "Zoom", "Zoom"));
                // Creates the reader inside the add-in's domain and returns a proxy to it.
                ContextMenuReader reader = (ContextMenuReader)addIn.Domain.CreateInstanceAndUnwrap(typeof(ContextMenuReader).Assembly.FullName, typeof(ContextMenuReader).FullName);
                // The menu crosses to the add-in as a contract, and the links come back as a
                // contract that is wrapped again as a view on VEE's side.
                ICommandLinkCollection handedBack = new ICommandLinkCollectionContractToViewAddInAdapter(reader.Read(new IContextMenuViewToContractAddInAdapter(menu)));

                Assert.Equal("Canvas\n" +
                    "ICommandLinkButtonContractToViewAddInAdapter ICommandButtonContractToViewAddInAdapter Edit.Cut\n" +
                    "ICommandLinkExpanderButtonContractToViewAddInAdapter ICommandExpanderButtonContractToViewAddInAdapter Edit.Align\n" +
                    "ICommandLinkPopupButtonContractToViewAddInAdapter ICommandPopupButtonContractToViewAddInAdapter Edit.Zoom\n", addIn.Log);
                // xUnit compares the two sequences item by item, so each link handed back must
                // equal VEE's original link.
                Assert.Equal(links, handedBack);
            }
        }
    }
}
