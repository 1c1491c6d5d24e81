/*
 * Runs TaskMgr against Device.exe over a pseudo-terminal that socat creates, so reads and writes
 * go through the real serial code. DeviceFixture starts socat once for the class, and each link
 * test calls Connect for a fresh TaskMgr on that link; most of them close the port with PortClose
 * at the end. The tests read every item, write every item and read them back, refuse an
 * out-of-range value, drive the transfer dialog formSubDisp_TRS and abort a write thread. The last
 * two need no link: they check the clock items of the write list and how ComErrMk turns a reply
 * into an Ecst code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using PELRETO;
using ShinkoComm_V205;
using Xunit;

namespace PELRETO.Tests
{
    /// <summary>
    /// The device stand-in behind socat on a scratch link, with the day (item 3) changed to 31.
    /// </summary>
    public class DeviceFixture : IDisposable
    {
        /// <summary>
        /// The process id in the path keeps runs in different processes from sharing one link name.
        /// </summary>
        public readonly string Link = Path.Combine(Path.GetTempPath(), "pelreto-tty-" + Process.GetCurrentProcess().Id);
        private readonly Process _socat;

        public DeviceFixture()
        {
            string device = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Device.exe");
            // socat makes a raw pty without echo, links it at Link and joins it to Device.exe run
            // under mono with the arguments 0 and --set 0003=001F; the tests expect item 3 to read
            // back as 31, which is 0x1F.
            ProcessStartInfo psi = new ProcessStartInfo("socat", string.Format("PTY,link={0},raw,echo=0 \"EXEC:mono {1} 0 --set 0003=001F\"", Link, device));
            // UseShellExecute must be false for RedirectStandardError to work.
            psi.UseShellExecute = false;
            psi.RedirectStandardError = true;
            // The stand-in writes "device ..." to stderr just before it reads its input, after
            // socat made the link; a request sent before that would shift every later reply.
            ManualResetEvent ready = new ManualResetEvent(false);
            _socat = Process.Start(psi);
            // The handler is added before BeginErrorReadLine, so no stderr line can arrive unseen.
            _socat.ErrorDataReceived += (s, e) => { if (e.Data != null && e.Data.StartsWith("device ")) ready.Set(); };
            _socat.BeginErrorReadLine();
            // Waits at most 15 seconds; the result isn't checked, so the constructor returns even
            // if the line never came.
            ready.WaitOne(15000);
        }

        /// <summary>
        /// A TaskMgr joined to the stand-in as formMain joins it to the port from System.xml.
        /// </summary>
        public TaskMgr Connect()
        {
            TaskMgr task = TestTask.Create();
            // The port settings are filled in before LoadComSet, which takes them all as
            // arguments: 9600 baud, 7 data bits, even parity, one stop bit and a timeout of 1000.
            task.OCK.Com.Port = Link;
            task.OCK.Com.Speed = "9600";
            task.OCK.Com.Databit = "7";
            task.OCK.Com.Parity = System.IO.Ports.Parity.Even;
            task.OCK.Com.Stopbit = System.IO.Ports.StopBits.One;
            task.OCK.Com.TimeOut = 1000;
            task.LULCom = new STDComm();
            task.Protocol_Update();
            task.LoadComSet(task.OCK.Com.Protocol, task.OCK.Com.Port, task.OCK.Com.Speed, task.OCK.Com.Parity, task.OCK.Com.Databit, task.OCK.Com.Stopbit, task.OCK.Com.TimeOut, task.OCK.Com.Sendwait);
            // Marks the TaskMgr live, its data as from the device (_LULFile) and online, the state
            // the tests start from.
            task.Live = true;
            task.RDFStat = ERDFs._LULFile;
            task.OnlineStat = OnlineStatus._Online;
            return task;
        }

        public void Dispose()
        {
            // Kill on a process that has already exited throws, so the check comes first.
            if (!_socat.HasExited)
            {
                _socat.Kill();
            }
        }
    }

    public class SerialLinkTests : IClassFixture<DeviceFixture>
    {
        private readonly DeviceFixture _device;

        public SerialLinkTests(DeviceFixture device)
        {
            _device = device;
        }

        [Fact]
        public void ReadAll_BringsTheInstrumentsValues()
        {
            TaskMgr task = _device.Connect();
            Assert.Equal(2, task.Sendcomm.ConnectChk(task.OCK.ConnectNo));

            task.ReadCancel(task.OCK.ConnectNo);

            // After ReadCancel the read thread must be at End and the data marked _LULFile, with
            // item 3 at the 31 set on the socat command line, item 0 at 2010 and item 160 at 257
            // (0x0101, which StartTests shows as 1.01).
            Assert.Equal(EThreadState.End, task.ThreadReadState);
            Assert.Equal(ERDFs._LULFile, task.RDFStat);
            Assert.Equal(31, task.DataRD[TestTask.Key(3)]);
            Assert.Equal(2010, task.DataRD[TestTask.Key(0)]);
            Assert.Equal(257, task.DataRD[TestTask.Key(160)]);
            task.LULCom.PortClose();
        }

        [Fact]
        public void WriteAll_SendsEveryItemOfTheDownload()
        {
            TaskMgr task = _device.Connect();
            for (int i = 0; i < 16; i++)
            {
                // Gives the 16 log entries an identity write order, with every second entry
                // flagged as logged.
                task.LogYesNo_DataNo_WriteOrder[i] = i;
                task.LogYesItemFlg[i] = i % 2 == 0;
            }
            List<ComRWInf> writeItems = task.GetItemList(EListType._WRITEALL);
            Dictionary<string, short> written = new Dictionary<string, short>();
            foreach (ComRWInf item in writeItems)
            {
                // Each item gets a value other than its default: the maximum, or the minimum when
                // the default already is the maximum; a default of 0 with a maximum of 99 would
                // give 99.
                short value = task.Com_Skc[item.nCom] != task.Com_Max[item.nCom] ? (short)task.Com_Max[item.nCom] : task.Com_Min[item.nCom];
                // The value is also kept in written, for the check after the read-back.
                written[TestTask.Key(item.nCom)] = value;
                task.DataRD[TestTask.Key(item.nCom)] = value;
            }
            Assert.Contains(writeItems, item => item.nCom == 32);
            Assert.Contains(writeItems, item => item.nCom == 96);
            task.ComErrorLst.KmkIndex = new ushort[360];
            task.ComErrorLst.ErrorIndex = new Ecst[360];
            task.ComErrorLst.MemoStrIndex = new ushort[360];

            ManualResetEvent done = new ManualResetEvent(false);
            ThreadWrite write = new ThreadWrite(task);
            write.LoadingDisp = false;
            write.SetParameter(task.OCK.ConnectNo, writeItems);
            write.OnComplete += (s, e) => done.Set();
            write.WriteStart();
            // The test waits on an event that OnComplete sets, for up to 60 seconds; a timeout
            // fails the test.
            Assert.True(done.WaitOne(60000));
            Assert.Equal(0, task.ComErrorNo);

            // DataRD is reset to the defaults first, so the read-back has to bring the written
            // values from the device and can't find them still in memory.
            task.DictionaryCopy(task.DataDefaut, task.DataRD, task.GetItemList(EListType._AllRD));
            task.ReadCancel(task.OCK.ConnectNo);
            foreach (KeyValuePair<string, short> pair in written)
            {
                Assert.Equal(pair.Value, task.DataRD[pair.Key]);
            }
            task.LULCom.PortClose();
        }

        [Fact]
        public void OneItemWrite_OutOfRange_IsRefusedAndLeavesTheValue()
        {
            TaskMgr task = _device.Connect();

            // Writes 0040, which is 64, to the day, item 3; the test expects the reply _OutRange.
            Ecst ret = task.Sendcomm.OneItemWrite(task.OCK.ConnectNo, 3, 0, 0, "0040", true);

            Assert.Equal(Ecst._OutRange, ret);
            Assert.True(task.Download_WriteError);
            Assert.True(task.WriteError);
            // A refused value sets the write-error flags but no communication error for this
            // connection.
            Assert.False(task.ComunicationError[task.OCK.ConnectNo]);
            // Clearing item 3 makes the read the only source of the 31 that follows, which shows
            // the refused write left the device value as it was.
            task.DataRD[TestTask.Key(3)] = 0;
            Assert.Equal(Ecst._OK, task.Sendcomm.OneItemRead(task.OCK.ConnectNo, 3, 0, 0));
            Assert.Equal(31, task.DataRD[TestTask.Key(3)]);
            task.LULCom.PortClose();
        }

        [Fact]
        public void MenuSend_WritesTheItemsAndStaysOnline()
        {
            TaskMgr task = _device.Connect();
            for (int i = 0; i < 16; i++)
            {
                task.LogYesNo_DataNo_WriteOrder[i] = i;
            }
            task.DataRD[TestTask.Key(65)] = 0x0123;

            RunMenuTransfer(task, dialog => dialog.download(true));

            Assert.Equal(OnlineStatus._Online, task.OnlineStat);
            // Clearing item 65 and reading it back gives 0x0123 only if the download wrote that
            // value to the device.
            task.DataRD[TestTask.Key(65)] = 0;
            Assert.Equal(Ecst._OK, task.Sendcomm.OneItemRead(task.OCK.ConnectNo, 65, 0, 0));
            Assert.Equal(0x0123, task.DataRD[TestTask.Key(65)]);
            task.LULCom.PortClose();
        }

        [Fact]
        public void MenuReceive_BringsTheValuesAndMarksThemTheInstruments()
        {
            TaskMgr task = _device.Connect();
            // The data start as if read from a file with the day at 1, so the upload must change
            // both: RDFStat to _LULFile and item 3 to the device's 31.
            task.RDFStat = ERDFs._ReadFile;
            task.DataRD[TestTask.Key(3)] = 1;

            RunMenuTransfer(task, dialog => dialog.upload(true, true));

            Assert.Equal(ERDFs._LULFile, task.RDFStat);
            Assert.Equal(OnlineStatus._Online, task.OnlineStat);
            Assert.Equal(31, task.DataRD[TestTask.Key(3)]);
        }

        [Fact]
        public void Stop_DuringAReadOfTheListOnly_LeavesTheLinkAsItWas()
        {
            TaskMgr task = _device.Connect();
            using (formSubDisp_TRS dialog = new formSubDisp_TRS(task))
            {
                dialog.Show();
                dialog.upload(false, true);
                // Polls up to 50 times at 20 ms, about one second, pumping the message loop with
                // DoEvents so the dialog can enable STOP; PerformClick on a disabled button does
                // nothing.
                for (int i = 0; i < 50 && !dialog.btnSTOP.Enabled; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    Thread.Sleep(20);
                }
                dialog.btnSTOP.PerformClick();
                Assert.Equal(OnlineStatus._Online, task.OnlineStat);
                dialog.EndFlag = true;
            }
        }

        [Fact]
        public void WriteOneItemAbort_StopsThePass()
        {
            TaskMgr task = _device.Connect();
            // Reads item 80 first, so before holds the device's current value and not the TaskMgr
            // default.
            task.Sendcomm.OneItemRead(task.OCK.ConnectNo, 80, 0, 0);
            short before = task.DataRD[TestTask.Key(80)];
            List<ComWriteInf> items = new List<ComWriteInf>();
            for (ushort nCom = 66; nCom <= 80; nCom++)
            {
                // Fifteen items, 66 to 80, all set to 0ABC with a 200 timeout; item 80 comes last.
                items.Add(new ComWriteInf { nCom = nCom, TimeOut = 200, szData = "0ABC" });
            }
            ThreadWriteOneItem write = new ThreadWriteOneItem(task);
            write.SetParameter(task.OCK.ConnectNo, items);
            write.WriteStart();
            // The abort follows the start at once, and the test expects the pass to stop before
            // its last item, so item 80 must still read as its earlier value.
            write.WriteAbort();

            Assert.Equal(Ecst._OK, task.Sendcomm.OneItemRead(task.OCK.ConnectNo, 80, 0, 0));
            Assert.Equal(before, task.DataRD[TestTask.Key(80)]);
            task.LULCom.PortClose();
        }

        /// <summary>
        /// Starts a transfer on a transfer dialog as formMain's menu does, and waits for its end.
        /// </summary>
        private static void RunMenuTransfer(TaskMgr task, Action<formSubDisp_TRS> start)
        {
            // The flag is cleared first so only this transfer can set it; the loop then waits up
            // to 600 times 100 ms, one minute, and the assert fails the test if the flag never
            // came.
            task.SubDispUpdateReq = false;
            using (formSubDisp_TRS dialog = new formSubDisp_TRS(task))
            {
                start(dialog);
                for (int i = 0; i < 600 && !task.SubDispUpdateReq; i++)
                {
                    Thread.Sleep(100);
                }
                Assert.True(task.SubDispUpdateReq);
                dialog.EndFlag = true;
            }
        }

        [Fact]
        public void WriteAll_HoldsTheClockOnlyWhenTheTimeSetFlagIsOn()
        {
            TaskMgr task = TestTask.Create();
            ushort[] clock = { 1, 2, 3, 4, 5, 120 };

            // Items 1 to 5 and 120, the first grid group, are left out of the write list while
            // DataTimeSetFlg is off, and each of them is in the list once it is on.
            Assert.DoesNotContain(task.GetItemList(EListType._WRITEALL), item => Array.IndexOf(clock, item.nCom) >= 0);
            task.DataTimeSetFlg = true;
            List<ComRWInf> items = task.GetItemList(EListType._WRITEALL);
            Assert.All(clock, nCom => Assert.Contains(items, item => item.nCom == nCom));
        }

        [Theory]
        [InlineData("\u0006 0000007DA\u0003", Ecst._OK)]
        [InlineData("\u0015 1\u0003", Ecst._NonCmd)]
        [InlineData("\u0015 2\u0003", Ecst._NonItem)]
        [InlineData("\u0015 3\u0003", Ecst._OutRange)]
        [InlineData("\u0015 4\u0003", Ecst._ATStat)]
        [InlineData("\u0015 5\u0003", Ecst._KeyStat)]
        [InlineData("\u0015 9\u0003", Ecst._NG)]
        [InlineData("\u001B", Ecst._NonRespon)]
        [InlineData("", Ecst._NonRespon)]
        [InlineData("?", Ecst._NG)]
        public void ComErrMk_MapsTheReplyToItsCode(string reply, Ecst expected)
        {
            TaskMgr task = TestTask.Create();
            task.LULCom = new STDComm();

            // A reply of ACK (0x06) with data gives _OK; NAK (0x15) with the digits 1 to 5 gives
            // their own codes and with 9 gives _NG; ESC or an empty reply means no response, and
            // the text ? gives _NG.
            Assert.Equal(expected, task.ComErrMk(0, reply));
        }
    }
}
