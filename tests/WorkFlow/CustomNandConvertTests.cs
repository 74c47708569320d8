using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CynoDex;
using DorreVex;
using Ipe300Common;
using Ipe300ProgrammerSystem;
using Suite.Tests.DraviTia;
using Xunit;

namespace Suite.Tests.WorkFlow
{
    /// <summary>
    /// A NAND buffer of the Custom Reassemble format joined as DraviTia joins it: the converter
    /// is in the workflow assembly (the stand-in Ipe300WorkFlow.dll), the driver assembly that 007
    /// looks Ipe300WorkFlow.CustomNandConvert up in, loaded as WorkflowManager.importDriver loads a
    /// driver; the setup form's readIniFile lists the images, and the reassembly puts them
    /// into the NAND image.
    /// </summary>
    public class CustomNandConvertTests
    {
        [Fact]
        public void CustomFormatReassemblesTheImagesItsListNames()
        {
            string dataFolder = Path.Combine(Path.GetTempPath(), "CustomNand" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataFolder);
            bool createdProjectFolder = !Directory.Exists(IpeInfo.CurrentProjectFolderPath);
            Directory.CreateDirectory(IpeInfo.CurrentProjectFolderPath);
            Assembly driverAssembly = RunTimeInfo.DriverAssembly;
            string output = null;
            try
            {
                RunTimeInfo.DriverAssembly = Assembly.Load(File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ipe300WorkFlow.dll")));

                // 4 blocks of 4 pages of 512 + 16 bytes; images of main data only
                NANDBufferSetting bufferSetting = new NANDBufferSetting();
                bufferSetting.SettingInfo.MainSize = 512;
                bufferSetting.SettingInfo.SpareSize = 16;
                bufferSetting.SettingInfo.BlockPages = 4;
                bufferSetting.SettingInfo.DeviceBlocks = 4;
                byte[] boot = Enumerable.Range(0, 2048).Select(i => (byte)i).ToArray();
                byte[] app = Enumerable.Range(0, 2500).Select(i => (byte)(i * 7 + 1)).ToArray();
                File.WriteAllBytes(Path.Combine(dataFolder, "boot.bin"), boot);
                File.WriteAllBytes(Path.Combine(dataFolder, "app.bin"), app);
                string list = Path.Combine(dataFolder, "images.ini");
                File.WriteAllLines(list, new[] { "[Image1]", "File=boot.bin", "StartBlock=0", "EndBlock=0",
                    "[Image2]", "File=app.bin", "StartBlock=2", "EndBlock=3" });

                // NANDBufferOptionControl picks the reassembler of the buffer's format
                NANDReassemble reassembler = NANDReassemble.getFormatManager(NANDFormat.CustomReAssemble);
                reassembler.BufferSetting = bufferSetting;
                Assert.True(NANDReassemble.UsingCustomNandConvert);

                // NANDSetupFilesForm hands the list file to the converter's readIniFile
                NANDReassembleInfo reassembleInfo = new NANDReassembleInfo();
                object filled = NANDReassemble.CustomNandConvertDLLType.GetMethod("readIniFile").Invoke(NANDReassemble.CustomNandConvertDLLInstance,
                    new object[] { list, 2048L, bufferSetting, reassembleInfo.ImageFileInfoList, reassembleInfo.PartitionSettingList,
                        new DataGridView(), new DataGridView(), new NumericUpDown { Maximum = 64 } });
                Assert.True((bool)filled);
                Assert.Equal(new uint[] { 1, 2 }, reassembleInfo.PartitionSettingList.Select(p => p.UsedBlock));
                Assert.Equal(new uint[] { 0, 3 }, reassembleInfo.PartitionSettingList.Select(p => p.EndBlock));
                Assert.Equal(FormatReassembleResult.Successful, reassembler.checkFormatSetting("CustomNAND", reassembleInfo));

                FormatReassembleResult result = FormatReassembleResult.Cancel;
                ManualResetEventSlim ended = new ManualResetEventSlim();
                reassembler.OnReassembleEnd += r => { result = r; ended.Set(); };
                reassembler.startReassemble("CustomNAND", reassembleInfo);
                Assert.True(ended.Wait(10000));
                Assert.Equal(FormatReassembleResult.Successful, result);
                output = reassembler.ReassembleFilePath;

                // Each image page by page from its start block, spare and unused pages and blocks
                // left at the filler byte
                byte[] expected = Enumerable.Repeat(bufferSetting.SkipData, 4 * 4 * 528).ToArray();
                for (int page = 0; page * 512 < boot.Length; page++)
                    Array.Copy(boot, page * 512, expected, page * 528, Math.Min(512, boot.Length - page * 512));
                for (int page = 0; page * 512 < app.Length; page++)
                    Array.Copy(app, page * 512, expected, (2 * 4 + page) * 528, Math.Min(512, app.Length - page * 512));
                Assert.Equal(expected, File.ReadAllBytes(output));
            }
            finally
            {
                RunTimeInfo.DriverAssembly = driverAssembly;
                NANDReassemble.CustomNandConvertDLLInstance = null;
                NANDReassemble.CustomNandConvertDLLType = null;
                NANDReassemble.UsingCustomNandConvert = false;
                Directory.Delete(dataFolder, true);
                if (output != null)
                    File.Delete(output);
                if (createdProjectFolder)
                    Directory.Delete(IpeInfo.CurrentProjectFolderPath, true);
            }
        }

        /// <summary>
        /// Holds a worker at its start event until the progress dialog of type T has its window:
        /// the dialog's handlers go through Invoke only once the window is there.
        /// </summary>
        private static Action holdUntilShown<T>() where T : Form
        {
            return () => SpinWait.SpinUntil(() =>
            {
                try { return Application.OpenForms.OfType<T>().Any(form => form.IsHandleCreated); }
                catch (InvalidOperationException) { return false; }
            }, 10000);
        }

        [DllImport("libX11")]
        private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")]
        private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11")]
        private static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11")]
        private static extern int XChangeProperty(IntPtr display, IntPtr window, IntPtr property, IntPtr type, int format, int mode, ref IntPtr data, int elements);
        [DllImport("libX11")]
        private static extern int XDeleteProperty(IntPtr display, IntPtr window, IntPtr property);
        [DllImport("libX11")]
        private static extern int XFlush(IntPtr display);
        [DllImport("libX11")]
        private static extern int XCloseDisplay(IntPtr display);

        /// <summary>
        /// Runs a job inside a window shown modally, as MainController shows the production
        /// window, which stays the active window meanwhile, as a window manager leaves it until it
        /// has activated a new dialog: the test's X server has none, so the window is named in the
        /// root window's _NET_ACTIVE_WINDOW, where Mono's Form.ActiveForm reads it. False when a
        /// dialog of the job was still open 20 s later (it is then ended).
        /// </summary>
        private static bool fromActiveModalWindow(Action job)
        {
            bool ended = true;
            Exception failure = null;
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            IntPtr root = XDefaultRootWindow(display);
            IntPtr activeWindow = XInternAtom(display, "_NET_ACTIVE_WINDOW", false);
            try
            {
                using (Form production = new Form())
                using (System.Windows.Forms.Timer watchdog = new System.Windows.Forms.Timer { Interval = 20000 })
                {
                    watchdog.Tick += (sender, e) =>
                    {
                        ended = false;
                        foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(form => form != production && form.Modal).ToList())
                            dialog.DialogResult = DialogResult.Abort;
                    };
                    production.Shown += (sender, e) =>
                    {
                        // XA_WINDOW, 32-bit items, replacing the value
                        IntPtr window = production.Handle;
                        XChangeProperty(display, root, activeWindow, (IntPtr)33, 32, 0, ref window, 1);
                        XFlush(display);
                        watchdog.Start();
                        try { job(); }
                        catch (Exception exception) { failure = exception; }
                        production.DialogResult = DialogResult.OK;
                    };
                    production.ShowDialog();
                }
            }
            finally
            {
                XDeleteProperty(display, root, activeWindow);
                XCloseDisplay(display);
            }
            if (failure != null)
                throw failure;
            return ended;
        }

        /// <summary>
        /// The same job from the production window's NAND panel on the sample NAND device
        /// (2048 + 64 byte pages, 64 a block): Custom Reassemble chosen in its format box, the
        /// list opened in the setup form, and the panel's reassembly handing the image to the
        /// workflow's file converter and into the buffer, whose checksum the panel shows.
        /// </summary>
        [Fact]
        public void CustomFormatChosenInTheNandPanelReassemblesIntoTheBuffer()
        {
            using (Station station = new Station("12", Station.NandDriver))
            {
                try
                {
                    // As MainController.initializing: the banks, the user data, the workflow
                    Assert.True(station.initializeBanks());
                    Assert.Equal(LoadUserDataResult.Successful, station.Programmer.loadUserData(true));
                    Assert.Equal(LoadDriverResult.Successful, station.Programmer.loadProgramDriver());

                    ProductionController production = station.Controller.ProductionController;
                    NANDBufferSetting bufferSetting = (NANDBufferSetting)production.ProjectManager.CurrentProject.BufferSetting;
                    // The panel of the window's first show, disposed when a function window closes
                    // (ProductionForm.createBufferControls), while the buffer stays
                    using (NANDBufferOptionControl shown = new NANDBufferOptionControl(production, station.Programmer))
                        shown.CreateControl();
                    NANDBufferOptionControl panel = new NANDBufferOptionControl(production, station.Programmer);
                    Control flow = panel.Controls[0];
                    flow.Controls.OfType<NANDFormatControl>().Single().cbbNANDFormat.SelectedIndex = (int)NANDFormat.CustomReAssemble;
                    Assert.Equal(NANDFormat.CustomReAssemble, bufferSetting.Format);
                    // What NANDSetupFilesForm reads to hand an opened list to readIniFile
                    Assert.True(NANDReassemble.UsingCustomNandConvert);

                    byte[] boot = Enumerable.Range(0, 200000).Select(i => (byte)(i % 251)).ToArray();
                    byte[] app = Enumerable.Range(0, 131072).Select(i => (byte)(i * 7 + 1)).ToArray();
                    File.WriteAllBytes(Path.Combine(station.DataFolder, "boot.bin"), boot);
                    File.WriteAllBytes(Path.Combine(station.DataFolder, "app.bin"), app);
                    string list = Path.Combine(station.DataFolder, "images.ini");
                    File.WriteAllLines(list, new[] { "[Image1]", "File=boot.bin", "StartBlock=0", "EndBlock=2",
                        "[Image2]", "File=app.bin", "StartBlock=4", "EndBlock=5" });
                    NANDReassembleInfo reassembleInfo = bufferSetting.ReassembleInfo;
                    Assert.True((bool)NANDReassemble.CustomNandConvertDLLType.GetMethod("readIniFile").Invoke(NANDReassemble.CustomNandConvertDLLInstance,
                        new object[] { list, (long)bufferSetting.SettingInfo.MainSizeInByte * bufferSetting.SettingInfo.BlockPages, bufferSetting,
                            reassembleInfo.ImageFileInfoList, reassembleInfo.PartitionSettingList, new DataGridView(), new DataGridView(), new NumericUpDown { Maximum = 64 } }));

                    BufferManager buffer = production.BufferManagerCollection.getBufferManager("NAND");
                    buffer.OnCalculateCheckCodeStart += holdUntilShown<CalculateCheckCodeForm>();

                    // The setup form's OK: the panel checks the setting (a refusal would stop at its
                    // message box) and reassembles the buffer
                    Assert.Equal(FormatReassembleResult.Successful, NANDReassemble.getFormatManager(bufferSetting.Format).checkFormatSetting("NAND", reassembleInfo));
                    // From the production window, itself a modal dialog: both progress dialogs end by themselves
                    Assert.True(fromActiveModalWindow(() => typeof(NANDBufferOptionControl).GetMethod("reassembleFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { "NAND", reassembleInfo })),
                        "a progress dialog stayed on screen");
                    // and each is let go: none stays on the buffer's event to answer a later run
                    Delegate handlers = (Delegate)buffer.GetType().GetField("OnCalculateCheckCodeEnd", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(buffer);
                    Assert.DoesNotContain(handlers.GetInvocationList(), handler => handler.Target is Form);

                    // Each image page by page from its start block, spare and the rest at the filler
                    const int page = 2048 + 64;
                    byte[] expected = Enumerable.Repeat(bufferSetting.SkipData, 16 * 64 * page).ToArray();
                    for (int i = 0; i * 2048 < boot.Length; i++)
                        Array.Copy(boot, i * 2048, expected, i * page, Math.Min(2048, boot.Length - i * 2048));
                    for (int i = 0; i * 2048 < app.Length; i++)
                        Array.Copy(app, i * 2048, expected, (4 * 64 + i) * page, 2048);
                    Assert.Equal(expected, File.ReadAllBytes(buffer.UserDataFilePath));
                    Assert.True(production.BufferManagerCollection.UserDataProcessTable["NAND"]);
                    ulong sum = 0;
                    foreach (byte b in expected)
                        sum += b;
                    Assert.Equal(sum, production.BufferManagerCollection.TotalChecksum);
                    Assert.Contains(ChecksumCalculator.getChecksumStr(sum, production.CheckCode.ChecksumLength), flow.Controls.OfType<TotalChecksumControl>().Single().Controls.Find("labTotalChecksum", true)[0].Text);

                    // Back to SkipBadBlock: the setup form adds its images itself again
                    flow.Controls.OfType<NANDFormatControl>().Single().cbbNANDFormat.SelectedIndex = (int)NANDFormat.SkipBadBlock;
                    Assert.False(NANDReassemble.UsingCustomNandConvert);
                }
                finally
                {
                    NANDReassemble.CustomNandConvertDLLInstance = null;
                    NANDReassemble.CustomNandConvertDLLType = null;
                    NANDReassemble.UsingCustomNandConvert = false;
                }
            }
        }
    }
}
