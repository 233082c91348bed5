using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace Shockmaster.Tests
{
    public class ModuleTests : ProgramTest
    {
        /// <summary>
        /// Set only by the end-to-end tests; Dispose checks both for null, since the rule tests
        /// never create them.
        /// </summary>
        private ModuleStandIn module;
        private FormMain main;

        /// <summary>
        /// Statics outlive a test, so they are reset here as well as in Dispose, in case an earlier
        /// test class left them changed.
        /// </summary>
        public ModuleTests() { ResetStatics(); }

        public override void Dispose()
        {
            // the treatment screen's own timers are in no container: a test that failed half-way leaves them running
            foreach (string timer in new[] { "HoldDownTimer", "FadeInTimer", "BlinkingTimer", "EnterDebugTimer" })
            {
                // The null check sits inside the loop, so a test that never started the program
                // skips all four timers.
                if (main != null) Field<Timer>(main.FormTreatment, timer).Enabled = false;
            }
            // The module goes first so the program's port is closed before the base class disposes
            // the forms and deletes the data folder.
            module?.Dispose();
            base.Dispose();
            ResetStatics();
        }

        private static void ResetStatics()
        {
            // Invoking the type initializer re-runs ShockwaveModule's static field initialisers,
            // putting its set values, counts and flags back to their starting values.
            typeof(ShockwaveModule).TypeInitializer.Invoke(null, null);
            Globals.TreatmentRunning = Globals.FadeInStart = false;
            Globals.EnableStartStopTrig = Globals.EnableParams = true;
            Globals.CurrentRXMessageLength = 0;
            Communication.RS232CommunicationState = Communication.CommunicationState.Set_Parameters;
        }

        /// <summary>
        /// The treatment screen's control that every tap and press goes to; its coordinates pick
        /// the button.
        /// </summary>
        private Control Template => Field<Control>(main.FormTreatment, "TreatmentTemplate");

        private FormMain StartWithModule()
        {
            module = new ModuleStandIn();
            // The program opens its ports relative to the current directory, which must be the
            // folder where the module linked COM1:/COM4:; the finally puts the directory back even
            // when startup throws.
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = module.Dir;
            try { main = StartProgram(); }
            finally { Environment.CurrentDirectory = cwd; }
            // A null port here means the program did not find the module's link.
            Assert.NotNull(Communication.RS232Port);
            return main;
        }

        private static void Until(Func<bool> condition, string what, int ms = 10000)
        {
            // Polls instead of sleeping: each round pumps 20 ms of messages so timers and serial
            // events keep running, and the assert fails once the deadline passes.
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out waiting for " + what);
                Pump(20);
            }
        }

        /// <summary>The handpiece button of output 1 pressed and let go, each seen by the program.</summary>
        private void PushButton()
        {
            module.Send("press 1");
            // Each half waits for bit 0 of Inputs, so the program sees the press and the release
            // as two separate edges and not one skipped pulse.
            Until(() => (ShockwaveModule.Inputs & 1) != 0, "the press");
            module.Send("release 1");
            Until(() => (ShockwaveModule.Inputs & 1) == 0, "the release");
        }

        [Fact]
        public void M2_FreeTreatment_SetStartStopEndReset()
        {
            StartWithModule();
            Tap(Template, 720, 50);                 // pressure up: 1.5 -> 1.6 bar
            Tap(Template, 720, 280);                // frequency up: 8 -> 9 Hz
            // Set values are held in tenths: 1.6 bar is 16 and 9 Hz is 90.
            Assert.Equal(16, ShockwaveModule.Set_Pressure);
            Assert.Equal(90, ShockwaveModule.Frequency);

            PushButton();                           // start
            // Both the open valve and a count above zero are needed; the valve alone can open
            // before any shock is counted.
            Until(() => module.Status()["valve1"] == "1" && ShockwaveModule.Current_Shocks > 0, "shocks");
            Assert.True(Globals.TreatmentRunning);
            var status = module.Status();
            Assert.Equal("15", status["pressure"]);  // 1.6 bar compensated for a standard handpiece
            Assert.Equal("90", status["freq"]);
            Assert.Equal("2000", status["set"]);
            PushButton();                           // a second press stops
            Until(() => module.Status()["valve1"] == "0", "the stop");
            Assert.False(Globals.TreatmentRunning);
            // The run was stopped by hand, so the count lies between one and one below the set
            // 2000.
            Assert.InRange(ShockwaveModule.Current_Shocks, 1, 1999);

            Press(Template, 460, 170);              // shocks down, held: 2000 -> ... -> 10
            Until(() => ShockwaveModule.Set_Shocks <= 10, "the held arrow");
            Release(Template, 460, 170);
            while (ShockwaveModule.Set_Shocks < 10) Tap(Template, 720, 170);
            Assert.Equal(10, ShockwaveModule.Set_Shocks);

            Tap(Template, 460, 390);                // reset the count
            // The reset must reach both the program's count and the module's own counter.
            Until(() => ShockwaveModule.Current_Shocks == 0 && module.Status()["count"] == "0", "the reset");

            PushButton();                           // the run ends by itself at the set shocks
            Until(() => Globals.TreatmentRunning, "the start");
            Until(() => !Globals.TreatmentRunning, "the end");
            Until(() => module.Status()["valve1"] == "0", "the valve closed");
            Assert.Equal(10, ShockwaveModule.Current_Shocks);
            Assert.Equal("10", module.Status()["count"]);
            Assert.Equal(20, Field<byte>(main.FormTreatment, "CurrentLedsToDisplay"));
        }

        [Fact]
        public void M3_FadeIn_PressureRampsFromOneBarAtTheSetSpeed()
        {
            // the saved speed 100: 1 bar/s, 0.1 bar each 100 ms
            XDocument saved = XDocument.Load(Path.Combine(ModuleStandIn.Root, "002_Shockmaster/src/Shockmaster/Datafiles/Params_Template.xml"));
            saved.Descendants("FadeInSpeed").Single().Value = "100";
            saved.Save(Data + "/Params.xml");
            StartWithModule();
            for (int i = 0; i < 5; i++) Tap(Template, 720, 50);   // 2.0 bar
            Tap(Template, 540, 50);                 // fade-in on
            Assert.True(Globals.FadeInStart);
            var ticks = new List<Tuple<DateTime, int, int>>();   // after each tick: time, set pressure, module's pressure
            main.MainTimer.Tick += (s, e) => ticks.Add(Tuple.Create(DateTime.Now, (int)ShockwaveModule.Set_Pressure, (int)ShockwaveModule.Current_Pressure));

            PushButton();
            // The ramp is over only when the fade-in timer is off and the module reports its final
            // pressure.
            Until(() => !main.FormTreatment.FadeInTimer.Enabled && ShockwaveModule.Current_Pressure == 18, "the ramp's end");
            // Ticks before the set pressure reaches 10 (1.0 bar) belong to the time before the
            // start and are dropped.
            var running = ticks.SkipWhile(t => t.Item2 != 10).ToList();
            Assert.NotEmpty(running);                                       // the ramp starts at 1.0 bar
            DateTime top = running.First(t => t.Item2 == 20).Item1;
            // From 1.0 to 2.0 bar at 1 bar/s takes about 1000 ms; the range allows timer jitter up
            // to 3000 ms.
            Assert.InRange((top - running[0].Item1).TotalMilliseconds, 900, 3000);
            // Distinct keeps the first-seen order, so comparing with the sorted list checks that
            // the module's pressure never went down during the ramp.
            List<int> reported = running.Select(t => t.Item3).Where(p => p > 0).Distinct().ToList();
            Assert.True(reported.Count >= 2 && reported[0] < 15, "the module's pressure: " + string.Join(",", reported));
            Assert.Equal(reported.OrderBy(p => p), reported);
            Assert.Equal(20, ShockwaveModule.Set_Pressure);
            Assert.False(Globals.FadeInStart);
            PushButton();
            Until(() => !Globals.TreatmentRunning, "the stop");
        }

        [Fact]
        public void M4_Counters_GrowByTheDeliveredShocks_AndAreSaved()
        {
            StartWithModule();
            // The order is HandpieceCounter1, HandpieceCounter2, VactorCounter, DeviceCounter,
            // then the non-resettable DeviceCounter, as built by Counters.
            int[] before = Counters(XmlData.XMLParameters, XmlData.XMLNonResettableParameters);
            PushButton();
            Until(() => ShockwaveModule.Current_Shocks >= 3, "shocks");
            PushButton();
            // A changed device counter shows the booking happened, and ParamSave_Pending turning
            // false shows the save finished.
            Until(() => XmlData.XMLParameters.Params[0].DeviceCounter != before[3] && !ShockwaveModule.ParamSave_Pending, "the booking and save");
            int shocks = ShockwaveModule.Current_Shocks;
            Assert.Equal(shocks.ToString(), module.Status()["count"]);
            // A standard handpiece on output 1 books to HandpieceCounter1 and to both device
            // counters; the second handpiece and Vactor counters stay as they were.
            int[] expected = { before[0] + shocks, before[1], before[2], before[3] + shocks, before[4] + shocks };
            Assert.Equal(expected, Counters(XmlData.XMLParameters, XmlData.XMLNonResettableParameters));
            // Reading the files back into fresh objects proves the save reached disk, not just the
            // in-memory copies.
            var onDisk = new Datafiles._Params();
            onDisk.ReadXml(Data + "/Params.xml");
            var onDiskNR = new Datafiles.NonResettableSoftwareParams();
            onDiskNR.ReadXml(Data + "/NonResettableParams.xml");
            Assert.Equal(expected, Counters(onDisk, onDiskNR));
        }

        private static int[] Counters(Datafiles._Params p, Datafiles.NonResettableSoftwareParams nr) =>
            new[] { p.Params[0].HandpieceCounter1, p.Params[0].HandpieceCounter2, p.Params[0].VactorCounter, p.Params[0].DeviceCounter, nr.Params[0].DeviceCounter };

        [Fact]
        public void M15_ServiceScreen_ReadingsManualOutputsToolsAndBack()
        {
            StartWithModule();
            // A value the shipped files do not hold, so the service screen's field can only show
            // it if it was read from memory.
            XmlData.XMLNonResettableParameters.Params[0].DeviceCounter = 4321;
            Press(Template, 324, 332);              // the settings button, held
            Pump(4000);
            // After 4 s of holding, the menu still reads Treatment; the switch comes within the
            // next 3 s.
            Assert.Equal(FormMain.MenuType.Treatment, main.Current_Menu);
            Until(() => main.Current_Menu == FormMain.MenuType.Debug, "the service screen", 3000);
            Pump(300);                              // the finger is lifted on the service screen, not on the hidden treatment screen
            Assert.Equal(FormMain.MenuType.Debug, main.Current_Menu);

            FormDebug debug = main.FormDebug;
            Until(() => Field<TextBox>(debug, "TxtRHp1").Text == "500" && Field<TextBox>(debug, "TxtSWVersion").Text == "35", "the readings");
            // Each received byte is shown followed by a space, as the StartsWith below shows, so
            // 46 bytes give 92 characters.
            Assert.Equal(92, debug.TextRx.Text.Length);                     // the 46 bytes of the answer
            Assert.StartsWith("\u0001 O \u0002 ", debug.TextRx.Text);
            Assert.Contains("; 0 1 F 4 ; 0 3 E 8 ;", debug.TextRx.Text);     // the resistors 500 and 1000
            Assert.Equal("4321", debug.TxtDevCount.Text);

            // The service screen drives the module's outputs directly: 5 shocks, 100 (10 Hz) and
            // 20 (2.0 bar), in the tenths the program uses.
            debug.TxtSetShocks.Text = "5";
            debug.TxtFrequency.Text = "100";
            debug.TxtSetpressure.Text = "20";
            debug.CheckValve1.Checked = debug.CheckCounting.Checked = true;
            // The count must reach 5 both in the module and in the service screen's field.
            Until(() => module.Status()["count"] == "5" && Field<TextBox>(debug, "TxtCurrentShocks").Text == "5", "the manual count");
            var status = module.Status();
            Assert.Equal(new[] { "1", "1", "20", "100" }, new[] { status["valve1"], status["countenable"], status["pressure"], status["freq"] });
            module.Send("press 1");                 // the handpiece button: seen in the readings, starts nothing
            Until(() => Field<TextBox>(debug, "TxtInputs").Text == "1", "the press in the readings");
            module.Send("release 1");
            Until(() => (ShockwaveModule.Inputs & 1) == 0, "the release");

            Field<Button>(debug, "TouchCalButton").PerformClick();
            Field<Button>(debug, "WindowsButton").PerformClick();     // stubs/explorer
            Field<Button>(debug, "ExitDebugButton").PerformClick();
            Assert.Equal(FormMain.MenuType.Treatment, main.Current_Menu);
            Pump(5500);                             // longer than the hold that opens the service screen
            Assert.Equal(FormMain.MenuType.Treatment, main.Current_Menu);
            // Leaving the service screen leaves no handpiece active and valve 1 closed.
            Assert.Equal(ShockwaveModule.Active_Handpiece.None, ShockwaveModule.Current_Active_Handpiece);
            Assert.Equal("0", module.Status()["valve1"]);
        }

        [Fact]
        public void M15_ExitApplication_SavesAndEndsTheProgram()
        {
            module = new ModuleStandIn();
            // The whole build is copied into the module's folder so the program runs there as its
            // own process, with the module's COM links and its own Datafiles.
            string built = Path.Combine(ModuleStandIn.Root, "002_Shockmaster/src/Shockmaster/bin/Debug/net48");
            foreach (string file in Directory.GetFiles(built, "*", SearchOption.AllDirectories))
            {
                string copy = module.Dir + file.Substring(built.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            Process program = Process.Start(new ProcessStartInfo("mono", "Shockmaster.exe") { WorkingDirectory = module.Dir, UseShellExecute = false });
            try
            {
                // A pump value of 1 in the status line is taken as the first frame the program
                // sent.
                Until(() => module.Status()["pump"] == "1", "the program's first request", 30000);
                // A real 6 s hold through the X server at screen coordinates, longer than the hold
                // that opens the service screen.
                Xdotool("mousemove 324 374 mousedown 1 sleep 6 mouseup 1");
                Until(() => module.Status()["set"] == "1", "the service screen's outputs");
                // One second back, so a file time stored with coarse resolution still compares as
                // later.
                DateTime tapped = DateTime.Now.AddSeconds(-1);
                Xdotool("mousemove 700 440 click 1");   // Exit Application
                // Exiting must end the process within 10 s and must have written both parameter
                // files.
                Assert.True(program.WaitForExit(10000), "the program still runs");
                Assert.True(File.GetLastWriteTime(module.Dir + "/Datafiles/NonResettableParams.xml") > tapped);
                Assert.True(File.GetLastWriteTime(module.Dir + "/Datafiles/Params.xml") > tapped);
            }
            finally
            {
                // Kills the program if an assert failed first, so no copy outlives the test and
                // holds the port.
                if (!program.HasExited) program.Kill();
                program.Dispose();
            }
        }

        private static void Xdotool(string args)
        {
            using (Process x = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
            {
                // Fails on a timeout or a non-zero exit code, naming the arguments in the message.
                Assert.True(x.WaitForExit(15000) && x.ExitCode == 0, "xdotool " + args);
            }
        }

        // ---- the rules: the serial frame ----

        private static T Static<T>(string name) => (T)typeof(Communication).GetField(name, Any).GetValue(null);

        [Fact]
        public void Frame_Request_HasTheFieldsAndChecksumTheModuleExpects()
        {
            // Only the running program allocates the transmit buffer, so this test, which starts
            // nothing, gives it one of 100 bytes.
            if (Static<byte[]>("RS232TxBuffer") == null) typeof(Communication).GetField("RS232TxBuffer", Any).SetValue(null, new byte[100]);
            try
            {
                // valve 2 + pump, reset + count; unlimited shocks (-1) go out as FFFF; byte sum 0x589
                Communication.CommunicationHandle(false, true, true, true, true, 0x2A, -1, 0xABC, 17, 0x0F);
                string body = "\u0001O\u0002C6;2A;FFFF;0ABC;11;0F;\u0003";
                // The checksum is the byte sum masked to its low byte in two hex digits: 0x589 &
                // 0xFF gives "89". The 26 body characters plus those two make 28.
                Assert.Equal(body + (body.Sum(c => c) & 0xFF).ToString("X2"), Encoding.ASCII.GetString(Static<byte[]>("RS232TxBuffer"), 0, 28));
                // 28 bytes queued matches the full frame length.
                Assert.Equal(28, Static<int>("NrBytesToSend"));
                Assert.Equal(Communication.CommunicationState.Read_Answer, Communication.RS232CommunicationState);
            }
            finally
            {
                // Clears the queued length, as ModuleStandIn.Dispose does, so the program's send
                // timer does not try to send this frame.
                typeof(Communication).GetField("NrBytesToSend", Any).SetValue(null, 0);
            }
        }

        /// <summary>An answer as the module sends it: inputs active low, values in hex, the byte-sum checksum.</summary>
        private static byte[] Answer(int inputs, int pressure, int r1, int r2, int count, int version)
        {
            // Field widths: 3 start bytes, ten fields each with its semicolon (2, 2, 2, 4, 4, 4,
            // 4, 4, 2, 2 digits), the end byte and 2 checksum digits make 46 bytes.
            string body = $"\u0001O\u000200;{inputs:X2};{pressure:X2};{r1:X4};{r2:X4};{count:X4};0000;0000;{version:X2};00;\u0003";
            return Encoding.ASCII.GetBytes(body + (body.Sum(c => c) & 0xFF).ToString("X2"));
        }

        private static void Analyse(byte[] answer, int length)
        {
            // A program that never started has no receive buffer.
            if (Communication.RS232RxBuffer == null) Communication.RS232RxBuffer = new byte[100];
            answer.CopyTo(Communication.RS232RxBuffer, 0);
            Globals.CurrentRXMessageLength = length;
            Communication.RS232CommunicationState = Communication.CommunicationState.Analyse_Answer;
            // One call with every flag false and every value zero only analyses what is in the
            // buffer; any answer, whole or corrupt, leaves the state at Sleep.
            Communication.CommunicationHandle(false, false, false, false, false, 0, 0, 0, 0, 0);
            Assert.Equal(Communication.CommunicationState.Sleep, Communication.RS232CommunicationState);
        }

        /// <summary>
        /// A snapshot of every value the answer decodes to, compared as a whole.
        /// </summary>
        private static object[] Decoded() => new object[] { ShockwaveModule.Inputs, ShockwaveModule.Current_Pressure, ShockwaveModule.ResistorHP1,
            ShockwaveModule.ResistorHP2, ShockwaveModule.Current_Shocks, ShockwaveModule.SwVersion };

        [Fact]
        public void Frame_Answer_DecodedWhenWhole_IgnoredWhenCorrupt()
        {
            byte[] good = Answer(0x01, 0x2A, 500, 150, 0xBEEF, 0x23);
            Analyse(good, 46);
            // button 1 up (its line high), button 2 down: the program's bits are the pressed ones
            Assert.Equal(new object[] { (byte)0x02, (byte)0x2A, 500, 150, 0xBEEF, (byte)0x23 }, Decoded());

            byte[] flipped = (byte[])good.Clone();
            // The count field starts at index 22, so index 24 is its third digit: "BEEF" becomes
            // "BEFF", one more in the byte sum than the checksum covers.
            flipped[24] = (byte)'F';                                  // a count digit, checksum left as it was
            byte[] badStart = Answer(0x03, 0x10, 1000, 1000, 7, 1);
            // Replaces the 'O' after the first control byte.
            badStart[1] = 0x50;
            byte[] other = Answer(0x03, 0x10, 1000, 1000, 7, 1);
            object[] was = Decoded();
            // The last two use a whole frame with a wrong length: one byte short, and nothing at
            // all.
            foreach (var corrupt in new[] { Tuple.Create(flipped, 46), Tuple.Create(badStart, 46), Tuple.Create(other, 45), Tuple.Create(other, 0) })
            {
                Analyse(corrupt.Item1, corrupt.Item2);                  // a bad checksum, start byte or length; nothing read
                // Each corrupt answer must leave every decoded value as the good answer set it.
                Assert.Equal(was, Decoded());
            }
        }

        // ---- the rules: start, stop, soft reset, booking (HandleShockwaveModuleState, one pass a call) ----

        private static void Pass(int inputs, int shocks, int r1 = 500, int r2 = 1000)
        {
            // Sets what a received answer would set, then runs exactly one pass of the state
            // logic; 500 on both resistors is a standard handpiece on each output.
            ShockwaveModule.Inputs = (byte)inputs;
            ShockwaveModule.Current_Shocks = shocks;
            ShockwaveModule.ResistorHP1 = r1;
            ShockwaveModule.ResistorHP2 = r2;
            ShockwaveModule.HandleShockwaveModuleState();
        }

        /// <summary>
        /// Running means the given handpiece active, treatment and counting on, and only that
        /// output's valve open.
        /// </summary>
        private static bool Runs(ShockwaveModule.Active_Handpiece hp = ShockwaveModule.Active_Handpiece.Handpiece_1) =>
            ShockwaveModule.Current_Active_Handpiece == hp && Globals.TreatmentRunning && ShockwaveModule.CountEnable &&
            ShockwaveModule.Valve1 == (hp == ShockwaveModule.Active_Handpiece.Handpiece_1) && ShockwaveModule.Valve2 == (hp == ShockwaveModule.Active_Handpiece.Handpiece_2);

        /// <summary>
        /// Idle also needs the pressure sent to the module at zero.
        /// </summary>
        private static bool Idle() => ShockwaveModule.Current_Active_Handpiece == ShockwaveModule.Active_Handpiece.None && !Globals.TreatmentRunning &&
            !ShockwaveModule.CountEnable && !ShockwaveModule.Valve1 && !ShockwaveModule.Valve2 && ShockwaveModule.Actual_Pressure == 0;

        private void LoadParams()
        {
            // Loads both parameter files from the test's copy, so the counters the passes book to
            // hold known starting values.
            XmlData.Read_Parameter_File();
            XmlData.Read_NonResettable_Parameter_File();
        }

        [Fact]
        public void Rules_StartAndStop_OnRisingEdgesOnly_NoRestartBeforeTheBooking()
        {
            LoadParams();
            Pass(1, 0);
            Assert.True(Runs());
            Assert.Equal(14, ShockwaveModule.Actual_Pressure);        // 1.5 bar compensated
            // Still pressed is no new rising edge, so the run goes on.
            Pass(1, 3);                                              // held
            Pass(0, 5);
            Assert.True(Runs());
            // A rising edge while running stops the run.
            Pass(1, 7);                                              // pressed again: stop
            Assert.True(Idle());
            Pass(0, 7);
            // A new rising edge before the five passes of the booking are over starts nothing.
            Pass(1, 7);                                              // before the counters are booked
            Assert.True(Idle());
        }

        [Fact]
        public void Rules_NoStart_WhileStartStopIsDisabled()
        {
            LoadParams();
            Globals.EnableStartStopTrig = false;
            Pass(1, 0);
            Assert.True(Idle());
        }

        [Theory]
        [InlineData(10, 10)]        // the last run ended at the set shocks
        [InlineData(-1, 65535)]     // unlimited: the module's counter is full
        public void Rules_StartOnAFinishedCount_SoftResetsFirst_AndStartsWhenTheCountReadsZero(int set, int count)
        {
            LoadParams();
            ShockwaveModule.Set_Shocks = set;
            // A count already at its end makes the press raise ResetPulses and stay idle rather
            // than start.
            Pass(1, count);
            Assert.True(ShockwaveModule.ResetPulses);
            Assert.True(Idle());
            // The count has not yet read zero, so the press is still not acted on.
            Pass(0, count);
            Assert.True(Idle());
            // Once the module's count reads zero the waiting start happens, with zero taken as the
            // count at the start.
            Pass(0, 0);
            Assert.True(Runs());
            Assert.Equal(0, ShockwaveModule.ShockCounter_At_HP1_Start_Trig);
        }

        [Theory]
        [InlineData(10, 10, 500)]       // the set shocks reached
        [InlineData(-1, 65535, 500)]    // unlimited: runs (from 0 on) until the module's counter is full
        [InlineData(2000, 5, 1000)]     // the handpiece pulled out
        public void Rules_RunStops(int set, int count, int r1)
        {
            LoadParams();
            ShockwaveModule.Set_Shocks = set;
            Pass(1, 0);
            Assert.True(Runs());
            Pass(0, count, r1);
            Assert.True(Idle());
            // Every stop, whatever its cause, leaves the booking pending for output 1.
            Assert.True(ShockwaveModule.Update_ShockCounter_HP1_Pending);
        }

        [Theory]
        [InlineData(1, 500, 500, 0)]      // a standard handpiece on output 1: HandpieceCounter1
        [InlineData(2, 500, 500, 1)]      // on output 2: HandpieceCounter2
        [InlineData(1, 150, 150, 2)]      // a Vactor: VactorCounter
        [InlineData(1, 500, 1000, -1)]    // pulled out before the booking: the device counters only
        public void Rules_Booking_AfterFivePasses_ShocksSinceTheStart_ToTheOutputsCounter(int output, int rRun, int rBooking, int counter)
        {
            LoadParams();
            int[] before = Counters(XmlData.XMLParameters, XmlData.XMLNonResettableParameters);
            ShockwaveModule.Set_Shocks = 1000;
            // pressed * output gives input bit 1 or 2; the active output reads r and the other
            // reads 1000, as with the handpiece pulled out in Rules_RunStops.
            Action<int, int, int> pass = (pressed, shocks, r) => Pass(pressed * output, shocks, output == 1 ? r : 1000, output == 2 ? r : 1000);
            pass(1, 200, rRun);                                      // started with 200 on the count
            Assert.True(Runs((ShockwaveModule.Active_Handpiece)output));
            pass(0, 400, rRun);
            pass(1, 500, rRun);                                      // stopped at 500: 300 delivered
            // The stop is pass one, these are passes two to four, so nothing is booked or saved
            // yet.
            for (int i = 0; i < 3; i++) pass(0, 500, rBooking);   // the stop's pass is the first of five
            Assert.Equal(before, Counters(XmlData.XMLParameters, XmlData.XMLNonResettableParameters));
            Assert.False(ShockwaveModule.ParamSave_Pending);
            // Pass five books 500 - 200 = 300 shocks to the output's counter, unless the resistor
            // then reads 1000, and to both device counters.
            pass(0, 500, rBooking);
            int[] expected = (int[])before.Clone();
            if (counter >= 0) expected[counter] += 300;
            expected[3] += 300;
            expected[4] += 300;
            Assert.Equal(expected, Counters(XmlData.XMLParameters, XmlData.XMLNonResettableParameters));
            Assert.True(ShockwaveModule.ParamSave_Pending);
        }

        [Fact]
        public void Rules_Booking_UnlimitedShocks_CountsOnlyTheNewShocks()
        {
            LoadParams();
            int[] before = Counters(XmlData.XMLParameters, XmlData.XMLNonResettableParameters);
            ShockwaveModule.Set_Shocks = -1;
            // The count is not finished, so the run starts at once without a soft reset.
            Pass(1, 50);                                             // the count of an earlier run, not reset
            Assert.True(Runs());
            Pass(0, 60);
            Pass(1, 80);                                             // stopped: 30 delivered
            for (int i = 0; i < 5; i++) Pass(0, 80);
            // Stopped at 80 after starting at 50: 30 shocks, not the 80 the module's counter
            // shows.
            Assert.Equal(before[3] + 30, XmlData.XMLParameters.Params[0].DeviceCounter);
        }

        [Fact]
        public void Rules_Save_WaitsUntilNoTreatmentRuns()
        {
            // With no port the timer still runs the module logic on the statics set by hand below.
            main = StartProgram();                                   // no module: the timer runs the module logic on what is set here
            Assert.Null(Communication.RS232Port);
            ShockwaveModule.ResistorHP1 = 500;
            // Resistor 500 and input bit 1 are what a pass needs to start a run on output 1.
            ShockwaveModule.Inputs = 1;
            Until(() => Globals.TreatmentRunning, "the start");
            XmlData.XMLParameters.Params[0].HandpieceCounter2 = 4242;
            XmlData.XMLNonResettableParameters.Params[0].CounterAtSWUpdate = 4343;
            ShockwaveModule.ParamSave_Pending = true;
            // A full second of timer ticks with the save pending must not write while treatment
            // runs.
            Pump(1000);
            Assert.True(ShockwaveModule.ParamSave_Pending);
            Assert.DoesNotContain("4242", File.ReadAllText(Data + "/Params.xml"));
            // Reaching the set shocks stops the run, after which the pending save may go ahead.
            ShockwaveModule.Current_Shocks = ShockwaveModule.Set_Shocks;   // the run ends
            Until(() => !ShockwaveModule.ParamSave_Pending, "the save");
            // Both files are checked, since the save writes the resettable and the non-resettable
            // parameters.
            Assert.Contains("<HandpieceCounter2>4242</HandpieceCounter2>", File.ReadAllText(Data + "/Params.xml"));
            Assert.Contains("<CounterAtSWUpdate>4343</CounterAtSWUpdate>", File.ReadAllText(Data + "/NonResettableParams.xml"));
        }
    }
}
