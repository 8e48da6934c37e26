/*
 * Checks how the code model that VEE builds reaches an add-in. Each test builds objects, variables
 * or libraries on the host-side CodeModel, then inside InAddIn reads them through the add-in's
 * views or subscribes handlers. Finally it makes changes on the host and compares RecordingAddIn's
 * log. Kind turns a view's runtime type into the interface name it arrived as, so the log records
 * which view each object became. The last test also uses reflection on the host objects to check
 * that removing the add-in's last handler leaves the host event with no subscriber.
 */
using System;
using System.Linq;
using System.Reflection;
using Agilent.Vee.Extensibility;
using Vee;
using Xunit;

namespace Agilent.Vee.AddInSideAdapter.Tests
{
    public class CodeModelTests
    {
        // The view an object arrived as in the add-in: "IUserObject" for an IUserObjectContractToViewAddInAdapter.
        private static string Kind(object view)
        {
            // A type name without that suffix comes back unchanged.
            return view.GetType().Name.Replace("ContractToViewAddInAdapter", "");
        }

        private static CodeModel CodeModelOf(TestAddIn addIn)
        {
            // The startup project's host-side code model, cast so that a test can build the
            // program with the stub's own methods before or while the add-in reads it.
            return (CodeModel)addIn.Vee.Solution.StartupProject.CodeModel;
        }

        [Fact]
        public void AnAddInReadsTheMainObjectItsObjectsAndConnections()
        {
            using (TestAddIn addIn = new TestAddIn())
            {
                CodeModel codeModel = CodeModelOf(addIn);
                MainUserObject main = (MainUserObject)codeModel.Main;
                main.DeviceName = "Bench";
                main.Description = "the program";
                main.IsSecured = true;
                UserObject userObject = main.Add(new UserObject("Filter"));
                // AddUserFunction returns the function it adds, so Scale sits in the local library
                // and also, as the second object, in Main.
                main.Add(((UserFunctionLibrary)codeModel.LocalUserFunctionLibrary).AddUserFunction(new UserFunction("Scale", "x")));
                main.Add(new Context("Loop"));
                VeeObject formula = userObject.Add(new VeeObject("Formula"));
                // One output terminal on Formula feeds two inputs, one on Filter and one on Main
                // itself, so both connections share the same start terminal.
                Terminal output = new Terminal(formula, TerminalType.DataOutput, DataType.Real64, false);
                main.Connect(output, new Terminal(userObject, TerminalType.DataInput, DataType.Any, true));
                main.Connect(output, new Terminal(main, TerminalType.DataInput, DataType.Real64, false));

                addIn.InAddIn(() =>
                {
                    IMainUserObject m = RecordingAddIn.Application.Solution.StartupProject.CodeModel.Main;
                    // Main's Context and its context window's Model both arrive as IMainUserObject
                    // views, as this line and the next one log.
                    RecordingAddIn.Log(string.Join(" ", m.Id.StartsWith("Object"), m.Title, m.FullName, m.DeviceName, m.Description, m.IsSecured, Kind(m.Context), m.CodeModel.Main.Title));
                    RecordingAddIn.Log(Kind(m.ContextWindow) + " " + m.ContextWindow.FullName + " " + Kind(m.ContextWindow.Model));
                    // MakeVisible reaches the host and sets Shown on the MainUserObject, which is
                    // checked after the add-in code returns.
                    m.MakeVisible();
                    RecordingAddIn.Log(string.Join(", ", m.VeeObjects.Select(o => Kind(o) + " " + o.FullName)));
                    // IndexOf on the same collection finds each view it handed out, giving
                    // positions 0 to 2 in the order the objects were added.
                    RecordingAddIn.Log(string.Join(", ", m.VeeObjects.Select(o => m.VeeObjects.IndexOf(o))));
                    IUserObject filter = (IUserObject)m.VeeObjects[0];
                    // Full names join the titles with dots down the nesting; for example, Main,
                    // then Filter, then Formula gives Main.Filter.Formula.
                    RecordingAddIn.Log(string.Join(", ", filter.VeeObjects.Select(o => Kind(o) + " " + o.FullName + " in " + Kind(o.Context))));
                    foreach (IConnection connection in m.Connections)
                    {
                        ITerminal start = connection.StartTerminal, end = connection.EndTerminal;
                        RecordingAddIn.Log(start.HostVeeObject.Title + " " + start.TerminalType + " " + start.RequiredType + " " + start.Optional
                            + " -> " + end.HostVeeObject.Title + " " + end.TerminalType + " " + end.RequiredType + " " + end.Optional);
                    }
                    // Both connections start at the Formula output, so the collection's start
                    // terminal is Formula and its end terminals are Filter and Main, in connection
                    // order.
                    RecordingAddIn.Log(m.Connections.GetStartTerminal.HostVeeObject.Title + " -> " + string.Join(", ", m.Connections.GetEndTerminals.Select(t => t.HostVeeObject.Title)));
                });

                Assert.Equal("True Main Main Bench the program True IMainUserObject Main\n" +
                    "IContextWindow Main IMainUserObject\n" +
                    "IUserObject Main.Filter, IUserFunction Main.Scale, IContext Main.Loop\n" +
                    "0, 1, 2\n" +
                    "IVeeObject Main.Filter.Formula in IUserObject\n" +
                    "Formula DataOutput Real64 False -> Filter DataInput Any True\n" +
                    "Formula DataOutput Real64 False -> Main DataInput Real64 False\n" +
                    "Formula -> Filter, Main\n", addIn.Log);
                Assert.True(main.Shown);
            }
        }

        [Fact]
        public void VeeTellsAnAddInOfObjectsAndVariablesChangingInTheMainObjectAUserObjectAndAUserFunction()
        {
            using (TestAddIn addIn = new TestAddIn())
            {
                CodeModel codeModel = CodeModelOf(addIn);
                MainUserObject main = (MainUserObject)codeModel.Main;
                UserObject userObject = main.Add(new UserObject("Filter"));
                UserFunction function = main.Add(((UserFunctionLibrary)codeModel.LocalUserFunctionLibrary).AddUserFunction(new UserFunction("Scale")));

                addIn.InAddIn(() =>
                {
                    IMainUserObject m = RecordingAddIn.Application.Solution.StartupProject.CodeModel.Main;
                    // The user object and the user function set up above arrive as views that cast
                    // to IContext, so all three contexts get the same five handlers.
                    foreach (IContext context in new IContext[] { m, (IContext)m.VeeObjects[0], (IContext)m.VeeObjects[1] })
                    {
                        // The title is read once into a local, so each handler logs the context it
                        // was added to, while the retitled line shows the object's new title.
                        string title = context.Title;
                        context.VeeObjectAdded += (s, e) => RecordingAddIn.Log(title + " added " + Kind(e.VeeObject) + " " + e.VeeObject.Title);
                        context.VeeObjectTitleChanged += (s, e) => RecordingAddIn.Log(title + " retitled " + e.VeeObject.Title);
                        context.VeeObjectDeleted += (s, e) => RecordingAddIn.Log(title + " deleted " + e.VeeObject.Title);
                        context.ContextVariableAdded += (s, e) => RecordingAddIn.Log(title + " added " + Kind(e.Variable) + " " + e.Variable.Name);
                        context.ContextVariableDeleted += (s, e) => RecordingAddIn.Log(title + " deleted " + e.Variable.Name);
                    }
                });
                // The host makes the same changes in Main, Filter and Scale in that order. Each
                // event reaches only the handlers on its own context, so the expected log is five
                // lines repeated for each title.
                foreach (Context context in new Context[] { main, userObject, function })
                {
                    VeeObject noise = context.Add(new VeeObject("Noise"));
                    noise.Rename("Hum");
                    // AddVariable returns the variable it adds, so it is deleted straight away,
                    // which gives the added and deleted gain lines.
                    context.DeleteVariable(context.AddVariable(new ContextVariable("gain", VariableType.Real64, 0)));
                    // Noise was renamed, so its deletion is logged as Hum.
                    context.Delete(noise);
                }

                Assert.Equal(string.Concat(new[] { "Main", "Filter", "Scale" }.Select(title =>
                    title + " added IVeeObject Noise\n" + title + " retitled Hum\n" + title + " added IContextVariable gain\n" +
                    title + " deleted gain\n" + title + " deleted Hum\n")), addIn.Log);
            }
        }

        [Fact]
        public void AnAddInReadsVariablesAndSeesVeeAddAndDeleteGlobalVariables()
        {
            using (TestAddIn addIn = new TestAddIn())
            {
                CodeModel codeModel = CodeModelOf(addIn);
                GlobalVariable limit = codeModel.AddGlobalVariable(new GlobalVariable("limit", VariableType.Real64, 1, true));
                ((MainUserObject)codeModel.Main).AddVariable(new ContextVariable("count", VariableType.Int32, 0));
                // LoadLibrary returns the library it loads, so pi is added to Math, which the
                // add-in then finds as its first imported library.
                codeModel.LoadLibrary(new UserFunctionLibrary("Math", "math.vee")).AddVariable(new LibraryVariable("pi", VariableType.Real64, 0));

                addIn.InAddIn(() =>
                {
                    ICodeModel c = RecordingAddIn.Application.Solution.StartupProject.CodeModel;
                    foreach (IGlobalVariable variable in c.GlobalVariables)
                    {
                        RecordingAddIn.Log(string.Join(" ", Kind(variable), variable.Name, variable.Scope, variable.Type, variable.Dimension, variable.IsDeclared, variable.CodeModel.Main.Title));
                        // ViewVariable on the view sets Shown on the host's GlobalVariable, which
                        // is checked at the end.
                        variable.ViewVariable();
                    }
                    IContextVariable count = c.Main.ContextVariables.Single();
                    // Context variables report the Context scope, and count has dimension 0, while
                    // limit was declared with dimension 1.
                    RecordingAddIn.Log(string.Join(" ", Kind(count), count.Name, count.Scope, count.Type, count.Dimension));
                    ILibraryVariable pi = ((IUserFunctionLibrary)c.ImportedLibraries[0]).LibraryVariables.Single();
                    RecordingAddIn.Log(string.Join(" ", Kind(pi), pi.Name, pi.Scope, pi.Type, pi.Library.Name));
                    c.GlobalVariableAdded += (s, e) => RecordingAddIn.Log("added " + Kind(e.Variable) + " " + e.Variable.Name);
                    c.GlobalVariableDeleted += (s, e) => RecordingAddIn.Log("deleted " + Kind(e.Variable) + " " + e.Variable.Name);
                });
                // The two handlers were subscribed inside the add-in, so this add and delete on
                // the host give the last two log lines.
                codeModel.DeleteGlobalVariable(codeModel.AddGlobalVariable(new GlobalVariable("offset", VariableType.Int32, 0, false)));

                Assert.Equal("IGlobalVariable limit Global Real64 1 True Main\n" +
                    "IContextVariable count Context Int32 0\n" +
                    "ILibraryVariable pi Library Real64 Math\n" +
                    "added IGlobalVariable offset\ndeleted IGlobalVariable offset\n", addIn.Log);
                Assert.True(limit.Shown);
            }
        }

        [Fact]
        public void AnAddInReadsLibrariesAndFunctionsAndSeesVeeChangeThem()
        {
            using (TestAddIn addIn = new TestAddIn())
            {
                CodeModel codeModel = CodeModelOf(addIn);
                UserFunctionLibrary local = (UserFunctionLibrary)codeModel.LocalUserFunctionLibrary;
                local.AddUserFunction(new UserFunction("Scale", "x", "factor") { IsPrivate = true, Description = "scales x" });
                codeModel.LoadLibrary(new CompiledFunctionLibrary("Dsp", "dsp.so")).Add(new CompiledFunction("fft", "data"));
                codeModel.LoadLibrary(new RemoteFunctionLibrary("Lab", "lab.vee")).Add(new RemoteFunction("Measure", "channel") { Description = "on the bench" });

                addIn.InAddIn(() =>
                {
                    ICodeModel c = RecordingAddIn.Application.Solution.StartupProject.CodeModel;
                    IUserFunctionLibrary localLibrary = c.LocalUserFunctionLibrary;
                    // The local library is neither imported nor secured, and it is not among
                    // ImportedLibraries, so it is put in front of them to be listed first.
                    RecordingAddIn.Log(localLibrary.IsImported + " " + localLibrary.IsSecured);
                    foreach (ILibrary library in new ILibrary[] { localLibrary }.Concat(c.ImportedLibraries))
                    {
                        // The local library's FileName is empty, which shows as the double space
                        // after Local in the expected log.
                        RecordingAddIn.Log(string.Join(" ", Kind(library), library.Name, library.FileName, library.IsUserFunctionLibrary, library.IsCompiledFunctionLibrary, library.IsRemoteFunctionLibrary, library.CodeModel.Main.Title));
                        foreach (IFunction function in library.Functions)
                        {
                            // Functions of the local library are called by their plain name, and
                            // those of imported libraries by the library name, a dot and the
                            // function name. CallingNameWithInputParameters adds the parameters in
                            // brackets, for example Dsp.fft(data).
                            RecordingAddIn.Log(string.Join(" ", Kind(function), function.Name, function.CallingName, function.CallingNameWithInputParameters, function.Library.Name,
                                function.IsUserFunction, function.IsCompiledFunction, function.IsRemoteFunction, (function as IRemoteFunction)?.Description + (function as IUserFunction)?.Description));
                        }
                    }
                    IUserFunction scale = (IUserFunction)localLibrary.Functions[0];
                    RecordingAddIn.Log(scale.IsPrivate + " " + scale.IsImported);
                    c.LibraryLoaded += (s, e) => RecordingAddIn.Log("loaded " + Kind(e.Library) + " " + e.Library.Name);
                    c.LibraryDeleted += (s, e) => RecordingAddIn.Log("deleted " + e.Library.Name);
                    localLibrary.UserFunctionAdded += (s, e) => RecordingAddIn.Log("added " + Kind(e.UserFunction) + " " + e.UserFunction.Name);
                    localLibrary.UserFunctionDeleted += (s, e) => RecordingAddIn.Log("deleted " + e.UserFunction.Name);
                    localLibrary.LibraryVariableAdded += (s, e) => RecordingAddIn.Log("added " + Kind(e.Variable) + " " + e.Variable.Name);
                    localLibrary.LibraryVariableDeleted += (s, e) => RecordingAddIn.Log("deleted " + e.Variable.Name);
                });
                // Each host call here adds and removes in one statement, because LoadLibrary,
                // AddUserFunction and AddVariable return what they added; the add-in hears both
                // halves of each.
                codeModel.DeleteLibrary(codeModel.LoadLibrary(new UserFunctionLibrary("More", "more.vee")));
                local.DeleteUserFunction(local.AddUserFunction(new UserFunction("Offset")));
                local.DeleteVariable(local.AddVariable(new LibraryVariable("gain", VariableType.Real64, 0)));

                Assert.Equal("False False\n" +
                    "IUserFunctionLibrary Local  True False False Main\n" +
                    "IUserFunction Scale Scale Scale(x, factor) Local True False False scales x\n" +
                    "ICompiledFunctionLibrary Dsp dsp.so False True False Main\n" +
                    "ICompiledFunction fft Dsp.fft Dsp.fft(data) Dsp False True False \n" +
                    "IRemoteFunctionLibrary Lab lab.vee False False True Main\n" +
                    "IRemoteFunction Measure Lab.Measure Lab.Measure(channel) Lab False False True on the bench\n" +
                    "True False\n" +
                    "loaded IUserFunctionLibrary More\ndeleted More\n" +
                    "added IUserFunction Offset\ndeleted Offset\n" +
                    "added ILibraryVariable gain\ndeleted gain\n", addIn.Log);
            }
        }

        // The add-in's handlers, and the code model view they are added to, in the add-in's AppDomain.
        private static class Handlers
        {
            /// <summary>
            /// Keeps the view between separate InAddIn calls, so the later removals act on the same
            /// view the handlers were added to.
            /// </summary>
            public static ICodeModel CodeModel;
            /// <summary>
            /// These are static methods, so each method group makes a delegate equal to the one
            /// added before, which removal needs.
            /// </summary>
            public static void First(object sender, VariableEventArgs e) { RecordingAddIn.Log("first " + e.Variable.Name); }
            public static void Second(object sender, VariableEventArgs e) { RecordingAddIn.Log("second " + e.Variable.Name); }
            /// <summary>
            /// Only ever removed and never added, so removing it must leave the other handlers in
            /// place.
            /// </summary>
            public static void NeverAdded(object sender, VariableEventArgs e) { RecordingAddIn.Log("never added " + e.Variable.Name); }
        }

        [Fact]
        public void AHandlerRemovedFromAViewNoLongerHearsVeeAndRemovingTheLastOneReleasesVeesEvent()
        {
            using (TestAddIn addIn = new TestAddIn())
            {
                CodeModel codeModel = CodeModelOf(addIn);
                Context loop = ((MainUserObject)codeModel.Main).Add(new Context("Loop"));
                addIn.InAddIn(() =>
                {
                    Handlers.CodeModel = RecordingAddIn.Application.Solution.StartupProject.CodeModel;
                    IContext context = (IContext)Handlers.CodeModel.Main.VeeObjects[0];
                    EventHandler<VeeObjectEventArgs> added = (s, e) => RecordingAddIn.Log("added " + e.VeeObject.Title);
                    // Adding a null handler, then adding and removing the same delegate, must
                    // leave nothing subscribed on the host, which the check on loop's
                    // VeeObjectAdded field shows.
                    context.VeeObjectAdded += null;
                    context.VeeObjectAdded += added;
                    context.VeeObjectAdded -= added;
                    // Removing a handler from an event that has none must not throw, or the test
                    // fails here.
                    Handlers.CodeModel.GlobalVariableDeleted -= Handlers.NeverAdded;
                    Handlers.CodeModel.GlobalVariableAdded += Handlers.First;
                    Handlers.CodeModel.GlobalVariableAdded += Handlers.Second;
                    Handlers.CodeModel.GlobalVariableAdded -= Handlers.NeverAdded;
                });
                // Each host add is heard by the handlers left at that moment: a reaches First and
                // Second, b reaches only Second, and c reaches none.
                codeModel.AddGlobalVariable(new GlobalVariable("a", VariableType.Real64, 0, true));
                addIn.InAddIn(() => Handlers.CodeModel.GlobalVariableAdded -= Handlers.First);
                codeModel.AddGlobalVariable(new GlobalVariable("b", VariableType.Real64, 0, true));
                addIn.InAddIn(() => Handlers.CodeModel.GlobalVariableAdded -= Handlers.Second);
                codeModel.AddGlobalVariable(new GlobalVariable("c", VariableType.Real64, 0, true));

                Assert.Equal("first a\nsecond a\nsecond b\n", addIn.Log);
                // The private delegate field behind a field-like event has the event's name, so
                // null here means nothing is left subscribed on the host after the add-in removed
                // its last handler.
                Assert.Null(typeof(CodeModel).GetField("GlobalVariableAdded", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(codeModel));
                // The same holds for the Loop context, whose field is declared on Context.
                Assert.Null(typeof(Context).GetField("VeeObjectAdded", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(loop));
            }
        }
    }
}
