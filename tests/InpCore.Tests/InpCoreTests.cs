/*
 * Tests InpCore's command-line parsing, postprocessor DLL checks, CLD translation into an NC file,
 * shared translation state, script object model, input-box property trees and host logging and NC
 * storage services. MakeProject builds the fake project that both the translator test and the
 * object-model test walk. Most tests read or set fields on InpCoreSharedData.Singletone or
 * TNCFilesManager.Singletone, so they run one at a time. The translator test wires postprocessor,
 * translator, project context and fake interpreter by hand before it translates, then checks the
 * hook order and the written NC text.
 */
using PritaRex.InpCore;
using PritaRex.SCPostprocessor;
using PritaRex.STCustomPropTypes;
using PritaRex.STInpCLDataCommands;
using PritaRex.STInpCLDataInterface;
using TST_LogEventType = PritaRex.STLoggingInterface.TST_LogEventType;
using TST_LogItem = PritaRex.STLoggingInterface.TST_LogItem;
using Xunit;

// The jobs share process-wide state (the shared data, the log receiver, the NC files manager).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InpCore.Tests
{
    public class InpCoreTests
    {
        /// <summary>
        /// The test plug-in is looked for beside the test assembly; both the loader tests and the
        /// translator test open it.
        /// </summary>
        static string PostPath => Path.Combine(AppContext.BaseDirectory, "InpCore.TestPost.dll");

        // ---------------------------------------------------------------- command line

        [Fact]
        public void ParseArgs_ReadsModeAndOptions()
        {
            var p = new InAppParams();
            // Option names match regardless of case, quoted values lose their quotes, and the
            // unknown switch does not stop the other options from being read.
            p.ParseArgs(new[] { "-SERVICEMODE", "-sharedfile:\"ABC\"", "-postfile:\"C:\\p.dll\"", "-token:QUJD", "-unknown" });
            Assert.True(p.ServiceMode);
            Assert.False(p.BatchMode);
            Assert.Equal("ABC", p.SharedFileName);
            Assert.Equal("C:\\p.dll", p.PostFileName);
            Assert.Equal("QUJD", p.Token);
        }

        /// <summary>
        /// Each row pairs arguments with whether usage is printed: no arguments, batch mode without
        /// a CLD file, or service mode with an empty shared-file name print it; batch mode with a
        /// CLD file and viewer mode with a postfile do not.
        /// </summary>
        [Theory]
        [InlineData(new string[0], true)]
        [InlineData(new[] { "-batchmode", "-postfile:p.dll" }, true)]
        [InlineData(new[] { "-batchmode", "-postfile:p.dll", "-cldfile:a.stcp" }, false)]
        [InlineData(new[] { "-servicemode", "-sharedfile:" }, true)]
        [InlineData(new[] { "-cldviewermode", "-postfile:p.dll" }, false)]
        public void ParseArgs_PrintsUsageWhenArgumentsAreMissing(string[] args, bool usage)
        {
            // Console output is captured so the usage text can be searched, and restored in
            // finally even if ParseArgs throws.
            TextWriter old = Console.Out;
            var sw = new StringWriter();
            Console.SetOut(sw);
            try { new InAppParams().ParseArgs(args); }
            finally { Console.SetOut(old); }
            Assert.Equal(usage, sw.ToString().Contains("Input arguments:"));
        }

        // ---------------------------------------------------------------- postprocessor inspection

        [Fact]
        public void PostLoader_ReadsEmbeddedSettingsOfPlugin()
        {
            // The settings XML is read from the plug-in itself and must carry the test machine's
            // name.
            Assert.True(PostLoader.GetPostSettingsString(PostPath, out string xml));
            Assert.Contains("<MachineName>Test machine</MachineName>", xml);
            Assert.True(PostLoader.IsCorrectPostprocessorDll(PostPath));
        }

        /// <summary>
        /// A missing file and a text file named .dll are both rejected by the assembly check and by
        /// the postprocessor check.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void PostLoader_RejectsFileThatIsNoAssembly(bool exists)
        {
            string path = Path.Combine(Host.TempDir(), "post.dll");
            if (exists)
                File.WriteAllText(path, "not an assembly");
            Assert.False(PostLoader.CheckFileIsAssembly(path));
            Assert.False(PostLoader.IsCorrectPostprocessorDll(path));
        }

        // ---------------------------------------------------------------- translation

        const uint cFirst = 1, cLast = 2, cGoto = 5005;

        /// <summary> Info file 0, and file 1 with FirstCommand, Goto, LastCommand at nodes 1..3 </summary>
        static FakeProject MakeProject()
        {
            var prj = new FakeProject();
            // File 0 holds the project parameters: parent -1 makes a root, and each AddParam
            // returns the index later used as a parent, giving CAMProject.ProjectFile, Tool.Number
            // = 7 and an Axes array of 1.5 and 2.5.
            FakeFile info = prj.AddFile(TST_InpCLDFileType.ftProjectInfo);
            int root = info.AddParam(-1, "CAMProject", TST_InpCLDParamType.cptSubColl);
            info.AddParam(root, "ProjectFile", TST_InpCLDParamType.cptString, "C:/work/part.stcp");
            int tool = info.AddParam(root, "Tool", TST_InpCLDParamType.cptSubColl);
            info.AddParam(tool, "Number", TST_InpCLDParamType.cptInteger, 7);
            int axes = info.AddParam(root, "Axes", TST_InpCLDParamType.cptArray);
            info.AddParam(axes, "Item", TST_InpCLDParamType.cptFloat, 1.5);
            info.AddParam(axes, "Item", TST_InpCLDParamType.cptFloat, 2.5);

            // Node 0 lies before StartCommandNodeIndex, so translation and CmdCount see only nodes
            // 1..3.
            FakeFile f = prj.AddFile(TST_InpCLDFileType.InpCLDFileType_Initial);
            f.AddCommand(0);
            f.AddCommand(cFirst);
            int go = f.AddCommand(cGoto, 10, 20, 30);
            f.AddCommand(cLast);
            f.StartCommandNodeIndex = 1;
            f.EndCommandNodeIndex = 3;
            // The Feed parameter reaches the Goto only through its ParamsNode link; the
            // object-model test reads it as 500.
            int prm = f.AddParam(-1, "Params", TST_InpCLDParamType.cptSubColl);
            f.AddParam(prm, "Feed", TST_InpCLDParamType.cptFloat, 500.0);
            f.Nodes[go].ParamsNode = prm;
            return prj;
        }

        [Fact]
        public void Translator_CallsHandlersInOrderAndWritesNCFile()
        {
            Host.SharedData();
            string outFile = Path.Combine(Host.TempDir(), "out.nc");
            var app = new InpCoreApplication();
            // The plug-in is opened through the application, then cast to set the output NC file
            // to a temp path.
            Assert.True(app.OpenPostprocessor(PostPath));
            var post = (Postprocessor)app.Postprocessor;
            post.NCFileName = outFile;

            FakeProject prj = MakeProject();
            // Translator and project context point at each other; both links are set before
            // translation starts.
            var tr = new STInpCLDTranslator(Host.Reader(prj.FakeShell));
            tr.Post = post;
            var ctx = new TelbeRaCLDProjectContext(prj, "part.stcp");
            tr.ProjectContext = ctx;
            ctx.CLDTranslator = tr;
            // BeginTranslateCLData gets the interpreter from the shell through COM, which Linux lacks.
            typeof(STInpCLDTranslator).GetField("fCLDInterpreter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(tr, new FakeInterpreter(prj, tr));

            // End of translation comes before SaveOuputFiles, and the NC file is read only after
            // that save.
            Assert.True(tr.TranslateCLData());
            Assert.True(tr.EndTranslateCLData());
            TNCFilesManager.Singletone.SaveOuputFiles();

            // Three commands, nodes 1..3, each wrapped in Before/AfterCommand; only the Goto adds
            // the movement hooks, between StartProject and FinishProject.
            Assert.Equal(new[] { "StartProject", "BeforeCommand", "AfterCommand",
                "BeforeCommand", "BeforeMovement", "Goto", "AfterMovement", "AfterCommand",
                "BeforeCommand", "AfterCommand", "FinishProject" }, post.Calls);
            // The Goto's 10, 20, 30 become the G1 line; line endings are normalised so the text
            // compares the same on either platform.
            Assert.Equal("%\nG1 X10 Y20 Z30\nM30\n", File.ReadAllText(outFile).Replace("\r\n", "\n"));
            // The shared state shows the NC file to the host, and the last translated command.
            Assert.Equal(outFile, InpCoreSharedData.Singletone.GetNCFileOutputName(0));
            // 3 is the node index of LastCommand, the last node in the translated range.
            Assert.Equal(3, InpCoreSharedData.Singletone.TranslatingCLDCommand);
            // The plug-in's embedded settings (BreakArcs Halfs) reach the interpreter.
            Assert.True(((IInpExecutor)tr).Postprocessor.DivideCirclesInHalf);
        }

        [Fact]
        public void InitTranslation_Refused_LeavesTheStateIdleAndFailed()
        {
            InpCoreSharedData sd = Host.SharedData();
            // Starting from Initializing with the flag already true shows that the refusal both
            // moves the state and clears the flag.
            sd.State = InpCoreState.Initializing;
            sd.IsTranslationSuccess = true;

            Assert.False(new InpCoreApplication().InitCLDProjectTranslation());

            // The batch run waits for an idle state and then reads the success flag.
            Assert.Equal(InpCoreState.IntermediateIdle, sd.State);
            Assert.False(sd.IsTranslationSuccess);
        }

        [Fact]
        public void FullTranslateAsync_ProjectNotOpened_LeavesTheStateIdle()
        {
            InpCoreSharedData sd = Host.SharedData();
            // A reader without a shell reads no project, as for a file the library cannot open.
            var app = new InpCoreApplication { CLDataReader = new TelbeRaCLDataReader() };

            // The state is checked right after the call, so it must already be Idle when the call
            // returns.
            app.FullTranslateCLDataAsync(Path.Combine(Host.TempDir(), "missing.stcp"));

            Assert.Equal(InpCoreState.Idle, sd.State);
        }

        // ---------------------------------------------------------------- script object model

        [Fact]
        public void ObjectModel_GivesNamedPropertiesOfProjectAndCommands()
        {
            FakeProject prj = MakeProject();
            var project = new CLDProject(prj, null);
            Assert.Equal("C:/work/part.stcp", project.FilePath);
            // A dotted path walks subcollections: Tool.Number is 7 as an integer and "7" as a
            // string.
            Assert.Equal(7, project.Int["Tool.Number"]);
            Assert.Equal("7", project.Str["Tool.Number"]);
            // TopItem is the last index, so two items give 1; Axes[1] picks the second item, 2.5.
            Assert.Equal(1, project.Arr["Axes"].TopItem);
            Assert.Equal(2.5, project.Flt["Axes[1]"]);
            // A missing parameter gives an empty string rather than failing.
            Assert.Equal("", project.Str["NoSuchParam"]);
            Assert.Equal("Test project", project.ProjectName);
            Assert.Equal("AxisYPos", project.Machine.Axes[1].AxisID);

            // CLDFiles[1] is the command file; CmdCount 3 leaves out node 0.
            ICLDFile file = project.CLDFiles[1];
            Assert.Equal(3, file.CmdCount);
            // Index 0 asks for the first Goto; its end point's Y is the second coordinate, 20, and
            // its Next is node 3.
            var go = file.FindCommand(CLDCmdType.Goto, 0) as ICLDGotoCommand;
            Assert.NotNull(go);
            Assert.Equal(20, go.EP.Y);
            Assert.Equal(500, go.Flt["Feed"]);
            Assert.Equal(CLDCmdType.LastCommand, go.Next.CmdType);
        }

        [Fact]
        public void TechOperation_FindsItsPlaneAndHasNoTypeNameWithoutTechInfo()
        {
            var prj = new FakeProject();
            prj.AddFile(TST_InpCLDFileType.ftProjectInfo);
            FakeFile op = prj.AddFile(TST_InpCLDFileType.fttOperation);
            op.AddCommand(cFirst);
            op.AddCommand(1079, 59);      // a PPFun that is not the TechInfo one
            op.AddCommand(1027, 0);       // an origin before the plane
            op.AddCommand(99, 33);        // plane XY
            op.AddCommand(cLast);
            // The range 0..4 covers all five nodes, so the PPFun and the origin come before the
            // plane.
            op.StartCommandNodeIndex = 0;
            op.EndCommandNodeIndex = 4;

            // Only the fttOperation file becomes an operation; the info file does not.
            ICLDTechOperation to = new CLDProject(prj, null).Operations[0];
            // The plane command's value 33 is read at CLD index 1.
            Assert.Equal(33.0, (double)to.PlaneCommand.CLD[1]);
            // With no TechInfo PPFun there are no props and the type name is empty.
            Assert.Null(to.Props);
            Assert.Equal("", to.TypeName);
        }

        // ---------------------------------------------------------------- input boxes

        [Theory]
        [InlineData("string", TCustomPropType.S_CUSTOM_PROP_TYPE_STR)]
        [InlineData("double", TCustomPropType.S_CUSTOM_PROP_TYPE_DOUBLE)]
        [InlineData("bool", TCustomPropType.S_CUSTOM_PROP_TYPE_BOOL)]
        [InlineData("file", TCustomPropType.S_CUSTOM_PROP_TYPE_STR)]
        [InlineData("enum", TCustomPropType.S_CUSTOM_PROP_TYPE_ENUM)]
        [InlineData("group", TCustomPropType.S_CUSTOM_PROP_TYPE_GROUP)]
        public void InputBox_BuildsPropertyTree(string kind, TCustomPropType type)
        {
            // Each case adds one property captioned "c"; the file case is typed as a string
            // property and the list-valued string case as an enum.
            var box = new InputBox(new InpCoreUIApplication());
            switch (kind)
            {
                case "string": box.AddStringProp("c", "v", null); break;
                case "double": box.AddDoubleProp("c", 1.5, null); break;
                case "bool": box.AddBooleanProp("c", true, null); break;
                case "file": box.AddFilePathProp("c", "a.nc", null, "*.nc"); break;
                case "enum": box.AddStringProp("c", "b", null, "a", "b"); break;
                case "group": box.StartGroup("c"); break;
            }
            // The private root is read by reflection; the test then checks there is exactly one
            // child, of the expected type.
            var root = (STCustomProp)typeof(InputBox).GetField("fRoot", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box);
            var it = new STCustomPropIterator(root);
            Assert.True(it.MoveToChild());
            Assert.Equal(type, it.CurProp.PropType);
            Assert.Equal("c", ((IST_CustomPropCaption)it.CurProp).Caption);
            Assert.False(it.MoveToSibling());
            if (kind == "file")
                Assert.Equal("*.nc|*.nc", ((IST_CustomPropFilePath)it.CurProp).GetFilesFilter());
            if (kind == "enum")
                Assert.Equal("b", ((IST_CustomEnumeratedProp)it.CurProp).Enum.SelectedItemCaption);
        }

        [Fact]
        public void InputBox_SettingAValueCallsItsSetterOnce()
        {
            var box = new InputBox(new InpCoreUIApplication());
            var got = new List<int>();
            // The setter is not called when the property is created; selecting index 2 of 1, 2, 3
            // calls it once with 3.
            var list = (IST_CustomEnumeratedProp)box.AddIntegerProp("n", 1, v => got.Add(v), 1, 2, 3);
            Assert.Equal(3, list.Enum.ItemCount);
            Assert.Empty(got);
            list.Enum.SelectedItem = 2;
            Assert.Equal(new[] { 3 }, got);

            got.Clear();
            // Typing 7, a value not in 5 and 10, calls the setter with 7 and adds a third item.
            var edit = (IST_CustomOpenEnumeratedProp)box.AddIntegerEditableProp("e", 5, v => got.Add(v), 5, 10);
            edit.SetItemValueAsString("7");
            Assert.Equal(new[] { 7 }, got);
            Assert.Equal(3, ((IST_CustomEnumeratedProp)edit).Enum.ItemCount);
        }

        // ---------------------------------------------------------------- host services

        [Fact]
        public void PostLogger_WritesMessageList()
        {
            Host.SharedData();
            string file = Path.Combine(Host.TempDir(), "MessageList.txt");
            // Disposing the logger is what leaves the two lines in MessageList.txt; the count and
            // path are then read from the shared data.
            using (new PostLogger(file))
            {
                Log.Info("started");
                Log.Error("no tool");
            }
            Assert.Equal(new[] { "Info: started", "Error: no tool" }, File.ReadAllLines(file));
            Assert.Equal(2, InpCoreSharedData.Singletone.MessageCount);
            Assert.Equal(file, InpCoreSharedData.Singletone.MessageListFileName);
        }

        [Fact]
        public void NCStorageManager_ListsFilesAndKeepsLabels()
        {
            Host.SharedData();
            string dir = Host.TempDir();
            // The constructed manager is not kept here; the test later reaches storage through
            // TNCFilesManager.Singletone.StorageManager.
            new TNCStorageManager(dir);
            var nc = new TNCFile(Path.Combine(dir, "a.nc"));
            // The external file comes after a.nc, so it gets index 1.
            int ext = TNCFilesManager.Singletone.StorageManager.AddExternalFile("b.nc");
            var st = (ITextNCStorage)nc.Storage;
            st.AppendText("A");
            INCLabel left = st.CreateLabel();
            INCLabel right = st.CreateLabel();
            right.SnapToRight();
            // A label snapped left stays before text added at it; one snapped right follows it.
            st.AppendText("C");
            st.PasteText(left, "B");
            st.PasteText(right, "x");
            // Trace: both labels start at 1 after "A"; appending C moves only the right label (to
            // 2); B pasted at left gives "ABC" and pushes right to 3; x pasted at right gives
            // "ABCx" with right at 4; cutting B leaves "ACx" and right at 3.
            Assert.Equal("ABCx", st.ReadText(st.StartLabel, st.Length));
            Assert.Equal("B", st.CutText(left, 1));
            Assert.Equal(3u, ((TNCLabel)right).Position.Offset);
            st.Flush();

            InpCoreSharedData sd = InpCoreSharedData.Singletone;
            Assert.Equal(2, sd.NCFileCount);
            Assert.Equal(1, ext);
            // a.nc keeps its full path while the external file keeps the name as given; the temp
            // file holds the text after the cut.
            Assert.Equal(Path.Combine(dir, "a.nc"), sd.GetNCFileOutputName(0));
            Assert.Equal("b.nc", sd.GetNCFileOutputName(1));
            Assert.Equal("ACx", File.ReadAllText(sd.GetNCFileTmpName(0)));
            Assert.False(sd.GetNCFileIsBinary(0));
        }

        [Fact]
        public void STLogger_PassesEnabledEventsToInpLog()
        {
            string log = Path.Combine(Host.TempDir(), "InpCore.log");
            InpLog.Initialize(log);
            var logger = new STLogger();
            // Raw event values are cast; the one named error is enabled and the one named debug is
            // not.
            var error = (TST_LogEventType)0x10;
            var debug = (TST_LogEventType)0x80;
            Assert.True(logger.LogEventIsEnabled(error));
            Assert.False(logger.LogEventIsEnabled(debug));
            logger.Add(new TST_LogItem { EventType = error, Msg = "native failure", SrcModule = "cldimport" });
            // After Stop, later items are dropped and even error events report disabled.
            logger.Stop();
            logger.Add(new TST_LogItem { EventType = error, Msg = "after stop" });
            Assert.False(logger.LogEventIsEnabled(error));
            // The log is uninitialised before the file is read; the entry is written as JSON with
            // the event name in upper case.
            InpLog.UnInitialize();

            string text = File.ReadAllText(log);
            Assert.Contains("\"Event\": \"ERROR\"", text);
            Assert.Contains("native failure", text);
            Assert.DoesNotContain("after stop", text);
        }
    }
}
