/*
 * Tests VEE's tool windows and output panes as the add-in sees them from its own domain.
 * WindowAddIn keeps, in that domain, the window manager and two handler delegates, so that later
 * InAddIn steps can use them. ToolWindowTests open two VEE tool windows and check two things: the
 * add-in receives the window events in order, and its changes show up on VEE's ToolWindow objects.
 * OutputWindowTests checks that pane writes, clears and removals made by the add-in become VEE's
 * pane text and pane list.
 */
using System;
using System.Drawing;
using System.Linq;
using Agilent.Vee.Extensibility;
using Vee;
using Xunit;

namespace Agilent.Vee.AddInSideAdapter.Tests
{
    /// <summary>The add-in's side of the window tests: what it keeps between steps.</summary>
    public static class WindowAddIn
    {
        /// <summary>
        /// Fixed identifiers for the two tool windows the tests open. Name maps them back to
        /// readable words for the log, and prints any other identifier in its string form.
        /// </summary>
        public static readonly Guid Properties = new Guid("00000000-0000-0000-0000-0000000000a1");
        public static readonly Guid Watch = new Guid("00000000-0000-0000-0000-0000000000a2");
        public static IWindowManager Windows;
        /// <summary>
        /// Static readonly, so that a later step removes the very delegate instance it added; a
        /// fresh lambda would not match.
        /// </summary>
        public static readonly EventHandler<ToolWindowEventArgs> First = (s, e) => LogEvent("first", e), Second = (s, e) => LogEvent("second", e);

        public static string Name(Guid id)
        {
            return id == Properties ? "Properties" : id == Watch ? "Watch" : id.ToString();
        }

        public static void LogEvent(string name, ToolWindowEventArgs e)
        {
            RecordingAddIn.Log(name + " " + Name(e.ToolWindowId));
        }
    }

    public class ToolWindowTests
    {
        /// <summary>
        /// Opens Properties before Watch, which fixes the order of the "initializing" lines.
        /// </summary>
        private static WindowManager OpenVeeWindows(TestAddIn addIn)
        {
            WindowManager windows = (WindowManager)addIn.Vee.WindowManager;
            windows.OpenToolWindow(WindowAddIn.Properties, "Properties");
            windows.OpenToolWindow(WindowAddIn.Watch, "Watch");
            return windows;
        }

        [Fact]
        public void AnAddInWorksVeesToolWindowsAndSeesTheirEvents()
        {
            using (TestAddIn addIn = new TestAddIn())
            {
                addIn.InAddIn(() =>
                {
                    IWindowManager windows = WindowAddIn.Windows = RecordingAddIn.Application.WindowManager;
                    windows.ToolWindowInitializing += (s, e) => WindowAddIn.LogEvent("initializing", e);
                    windows.ToolWindowActivating += (s, e) => WindowAddIn.LogEvent("activating", e);
                    windows.ToolWindowActivated += (s, e) => WindowAddIn.LogEvent("activated", e);
                    windows.ToolWindowClosing += (s, e) => WindowAddIn.LogEvent("closing", e);
                    windows.ToolWindowClosed += (s, e) => WindowAddIn.LogEvent("closed", e);
                    windows.ToolWindowLayoutInitialized += (s, e) => RecordingAddIn.Log("layout initialized");
                });
                WindowManager vee = OpenVeeWindows(addIn);
                ToolWindow veeWatch = (ToolWindow)vee.ToolWindows[WindowAddIn.Watch], veeProperties = (ToolWindow)vee.ToolWindows[WindowAddIn.Properties];
                // Fires "layout initialized" only after both windows were initialized.
                vee.InitializeLayout();

                addIn.InAddIn(() =>
                {
                    IWindowManager windows = WindowAddIn.Windows;
                    IToolWindowCollection toolWindows = windows.ToolWindows;
                    RecordingAddIn.Log(windows.MainWindow.Text + ": " + string.Join(", ", toolWindows.Select(t => t.Caption + " " + t.State + " " + t.Active)));
                    IToolWindow watch = toolWindows[WindowAddIn.Watch];
                    // Fires activating and activated. Yet the final assertion expects VEE's Watch
                    // window not to be focused, unlike Properties, which is activated with no
                    // argument.
                    watch.Activate(false);
                    watch.Caption = "Watch 1";
                    watch.FloatingLocation = new Point(10, 20);
                    watch.FloatingSize = new Size(300, 200);
                    watch.Image = new Bitmap(16, 16);
                    // Undocking gives the "Floating" state logged on the next line, together with
                    // the location, size and image that were set.
                    watch.Undock();
                    RecordingAddIn.Log(WindowAddIn.Name(watch.Id) + " " + watch.Caption + " " + watch.State + " " + watch.Active + " " + watch.FloatingLocation + " " + watch.FloatingSize + " " + watch.Image.Size);
                    // Ends AutoHidden, with VEE's Dock recorded as (Properties, Bottom).
                    watch.DockTo(WindowAddIn.Properties, ToolWindowDockPosition.Bottom);
                    watch.AutoHide();
                    IToolWindow properties = toolWindows[WindowAddIn.Properties];
                    properties.Activate();
                    // Docking to the main window is recorded on VEE's side with Guid.Empty as the
                    // target. Close then hides Properties and fires closing and closed.
                    properties.DockToMainWindow(ToolWindowDockPosition.Left);
                    properties.Close();
                    // Contains works both by identifier and by object. RemoveToolWindow returns
                    // the removed window, after which Contains turns false.
                    RecordingAddIn.Log(toolWindows.Contains(WindowAddIn.Watch) + " " + toolWindows.Contains(watch) + " " + (toolWindows.RemoveToolWindow(watch).Id == WindowAddIn.Watch) + " " + toolWindows.Contains(watch));
                    RecordingAddIn.Log(WindowAddIn.Name(toolWindows.RemoveToolWindow(WindowAddIn.Properties).Id) + " removed, " + toolWindows.Count() + " left");
                });

                Assert.Equal("initializing Properties\ninitializing Watch\nlayout initialized\n" +
                    "Agilent VEE: Properties Docked False, Watch Docked False\n" +
                    "activating Watch\nactivated Watch\n" +
                    "Watch Watch 1 Floating True {X=10,Y=20} {Width=300, Height=200} {Width=16, Height=16}\n" +
                    "activating Properties\nactivated Properties\nclosing Properties\nclosed Properties\n" +
                    "True True True False\nProperties removed, 0 left\n", addIn.Log);
                Assert.Equal(new object[] { false, ToolWindowState.AutoHidden, Tuple.Create(WindowAddIn.Properties, ToolWindowDockPosition.Bottom) }, new object[] { veeWatch.Focused, veeWatch.State, veeWatch.Dock });
                Assert.Equal(new object[] { true, ToolWindowState.Hidden, Tuple.Create(Guid.Empty, ToolWindowDockPosition.Left) }, new object[] { veeProperties.Focused, veeProperties.State, veeProperties.Dock });
            }
        }

        [Fact]
        public void AToolWindowClosingHandlerThatCancelsKeepsVeesWindowOpen()
        {
            using (TestAddIn addIn = new TestAddIn())
            {
                addIn.InAddIn(() =>
                {
                    WindowAddIn.Windows = RecordingAddIn.Application.WindowManager;
                    // Cancels only for Watch. VEE's Watch window stays Docked and logs no "closed"
                    // line, while Properties closes normally.
                    WindowAddIn.Windows.ToolWindowClosing += (s, e) => e.Cancel = e.ToolWindowId == WindowAddIn.Watch;
                    WindowAddIn.Windows.ToolWindowClosed += (s, e) => WindowAddIn.LogEvent("closed", e);
                });
                WindowManager vee = OpenVeeWindows(addIn);

                vee.ToolWindows[WindowAddIn.Watch].Close();
                addIn.InAddIn(() => WindowAddIn.Windows.ToolWindows[WindowAddIn.Properties].Close());

                Assert.Equal("closed Properties\n", addIn.Log);
                Assert.Equal(ToolWindowState.Docked, vee.ToolWindows[WindowAddIn.Watch].State);
            }
        }

        [Fact]
        public void AHandlerTheAddInRemovedIsNoLongerCalled()
        {
            using (TestAddIn addIn = new TestAddIn())
            {
                addIn.InAddIn(() =>
                {
                    IWindowManager windows = WindowAddIn.Windows = RecordingAddIn.Application.WindowManager;
                    // First is added and removed again, so activating Watch reaches only Second.
                    // The later step swaps them, so activating Properties reaches only First.
                    windows.ToolWindowActivated += WindowAddIn.First;
                    windows.ToolWindowActivated += WindowAddIn.Second;
                    windows.ToolWindowActivated -= WindowAddIn.First;
                });
                WindowManager vee = OpenVeeWindows(addIn);
                vee.ToolWindows[WindowAddIn.Watch].Activate();
                addIn.InAddIn(() =>
                {
                    WindowAddIn.Windows.ToolWindowActivated -= WindowAddIn.Second;
                    WindowAddIn.Windows.ToolWindowActivated += WindowAddIn.First;
                });
                vee.ToolWindows[WindowAddIn.Properties].Activate();

                Assert.Equal("second Watch\nfirst Properties\n", addIn.Log);
            }
        }
    }

    public class OutputWindowTests
    {
        private static string Text(TestAddIn addIn, string pane)
        {
            return ((OutputWindowPane)addIn.Vee.OutputWindow.GetPane(pane)).Text.Replace(Environment.NewLine, "\n");
        }

        [Fact]
        public void WhatAnAddInWritesToItsPaneIsVeesPaneText()
        {
            using (TestAddIn addIn = new TestAddIn())
            {
                // Written before the add-in runs; ClearAllPanes in the add-in empties it again.
                addIn.Vee.OutputWindow.GetPane("General").WriteLine("VEE started");
                addIn.InAddIn(() =>
                {
                    IOutputWindow output = RecordingAddIn.Application.OutputWindow;
                    output.ClearAllPanes();
                    IOutputWindowPane build = output.CreatePane("Build");
                    // "draft" is cleared. "compiling " and then "done" written through GetPane
                    // land in the same pane, giving "compiling done\n".
                    build.Write("draft");
                    build.Clear();
                    build.Write("compiling ");
                    output.GetPane("Build").WriteLine("done");
                    // Scratch becomes active, ShowPane then makes Build active, and Scratch is
                    // removed, hence "Scratch, then Build".
                    output.ActivePane = output.CreatePane("Scratch");
                    string active = output.ActivePane.Name;
                    output.ShowPane(build.Name);
                    output.RemovePane("Scratch");
                    RecordingAddIn.Log(active + ", then " + output.ActivePane.Name);
                });

                Assert.Equal("Scratch, then Build\n", addIn.Log);
                Assert.Equal("compiling done\n", Text(addIn, "Build"));
                Assert.Equal("", Text(addIn, "General"));
                // "Test" comes last because the Log call creates it only after Scratch was
                // removed.
                Assert.Equal(new[] { "General", "Build", "Test" }, ((OutputWindow)addIn.Vee.OutputWindow).Panes.Select(p => p.Name));
            }
        }
    }
}
