/*
 * Checks editing rules and settings files on a TaskMgr from TestTask.Create, with no device link.
 * One test saves screen-setting values to a CSV and opens them in a second TaskMgr. Others change
 * one item through GetDataOffline and check the items that depend on it, or read the limits
 * MakeRange gives. The last two drive the TenKeyDataInfor range check and the Tenkey form's sign
 * button, reaching the form's private controls through Field.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PELRETO;
using TenKeyLibrary.TenKey;
using Xunit;

namespace PELRETO.Tests
{
    public class EditAndFileTests
    {
        [Fact]
        public void SavedFile_OpensWithItsValues()
        {
            TaskMgr task = TestTask.Create();
            task.MonitorVer = "1.0.1.0";
            // The screen settings start from the defaults of every item in the _AllRD list, so
            // items 3 and 66 are the only values this test sets itself.
            task.DictionaryCopy(task.DataDefaut, task.DataScreenSetting, task.GetItemList(EListType._AllRD));
            task.DataScreenSetting[TestTask.Key(3)] = 15;
            // 0xBEEF is over short.MaxValue, so unchecked keeps its 16 bits as -16657; the file
            // and MakeTextForAddressItem still show it as the four hex digits BEEF.
            task.DataScreenSetting[TestTask.Key(66)] = unchecked((short)0xBEEF);
            task.RDFStat = ERDFs._ScreenSettingValue;
            string path = Path.Combine(TestTask.ConfigHome, "settings.csv");
            if (File.Exists(path))
            {
                // A read-only file at the path would make File.Delete throw, so its attributes go
                // back to Normal first.
                File.SetAttributes(path, FileAttributes.Normal);
                File.Delete(path);
            }
            task.DatFileSaveProc(path);
            // The line for item 66 carries its key, a name and the value as hex text.
            Assert.Contains("0066,Address 2,BEEF", File.ReadAllLines(path));

            // A second TaskMgr from Create shows the values come from the file and not from the
            // first object's memory.
            TaskMgr opened = TestTask.Create();
            opened.DatFileLoadProc(path);

            // Opening the file marks the data as read from a file and puts item 3 into both
            // DataRead and DataRD, while item 0 holds 2010, the same value the serial read brings
            // back.
            Assert.Equal(ERDFs._ReadFile, opened.RDFStat);
            Assert.Equal(15, opened.DataRead[TestTask.Key(3)]);
            Assert.Equal(15, opened.DataRD[TestTask.Key(3)]);
            Assert.Equal("BEEF", opened.MakeTextForAddressItem(66));
            Assert.Equal(2010, opened.DataRD[TestTask.Key(0)]);
        }

        [Theory]
        [InlineData(2024, 2, 31, 29)]
        [InlineData(2025, 2, 31, 28)]
        [InlineData(2025, 4, 31, 30)]
        [InlineData(2025, 3, 31, 31)]
        public void MonthChange_CapsTheDay(short year, short month, short day, short expectedDay)
        {
            TaskMgr task = TestTask.Create();
            task.DataRD[TestTask.Key(1)] = year;
            task.DataRD[TestTask.Key(2)] = month;
            task.DataRD[TestTask.Key(3)] = day;

            // Passing item 2 tells GetDataOffline that the month changed, and the day is cut to
            // that month's last day: 2024-02-31 gives 29 because 2024 is a leap year, 2025-02-31
            // gives 28, April gives 30 and March leaves 31.
            task.GetDataOffline(task.GetEListType(2), 0, 2);

            Assert.Equal(expectedDay, task.DataRD[TestTask.Key(3)]);
        }

        [Fact]
        public void OfflineRules_AdjustTheDependentItems()
        {
            TaskMgr task = TestTask.Create();

            // a year that is not a leap year moves 29 February to the 28th
            task.DataRD[TestTask.Key(1)] = 2025;
            task.DataRD[TestTask.Key(2)] = 2;
            task.DataRD[TestTask.Key(3)] = 29;
            // Here the year, item 1, is the changed item, so 29 February 2025 falls to 28.
            task.GetDataOffline(task.GetEListType(1), 0, 1);
            Assert.Equal(28, task.DataRD[TestTask.Key(3)]);

            // log mode 2 clears the period
            task.DataRD[TestTask.Key(11)] = 2;
            task.DataRD[TestTask.Key(15)] = 3;
            task.GetDataOffline(task.GetEListType(11), 0, 11);
            Assert.Equal(0, task.DataRD[TestTask.Key(15)]);

            // a start time after the end time moves the end time to it
            task.DataRD[TestTask.Key(13)] = 600;
            task.DataScreenSetting[TestTask.Key(13)] = 600;
            task.DataRD[TestTask.Key(14)] = 300;
            // Changing the start time (item 13) to 600 while the end time is 300 pushes the end
            // time up to 600, in DataRD and in DataTemporary too.
            task.GetDataOffline(task.GetEListType(13), 0, 13);
            Assert.Equal(600, task.DataRD[TestTask.Key(14)]);
            Assert.Equal(600, task.DataTemporary[TestTask.Key(14)]);
        }

        [Fact]
        public void ProtocolChange_AdjustsDevicesCommandsAndDataNumbers()
        {
            TaskMgr task = TestTask.Create();
            task.DataRD[TestTask.Key(6)] = 1;
            task.DataRD[TestTask.Key(33)] = 0;
            task.DataRD[TestTask.Key(49)] = 2;
            // With protocol 1 in item 6, device number 0 in item 33 rises to 1, the lowest number
            // MakeRange allows for that protocol, and item 49 drops from 2 to 0.
            task.GetDataOffline(task.GetEListType(6), 0, 6);
            Assert.Equal(1, task.DataRD[TestTask.Key(33)]);
            Assert.Equal(0, task.DataRD[TestTask.Key(49)]);

            task.DataRD[TestTask.Key(6)] = 0;
            task.DataRD[TestTask.Key(34)] = 16;
            task.DataRD[TestTask.Key(50)] = 2;
            task.DataRD[TestTask.Key(82)] = 9;
            // Back on protocol 0, device number 16 in item 34 is capped at 15, and items 50 and 82
            // return to their Com_Skc defaults.
            task.GetDataOffline(task.GetEListType(6), 0, 6);
            Assert.Equal(15, task.DataRD[TestTask.Key(34)]);
            Assert.Equal(task.Com_Skc[50], task.DataRD[TestTask.Key(50)]);
            Assert.Equal(task.Com_Skc[82], task.DataRD[TestTask.Key(82)]);
        }

        [Fact]
        public void MakeRange_LimitsTheDayByMonthAndTheEndTimeByTheStart()
        {
            TaskMgr task = TestTask.Create();
            task.DataRD[TestTask.Key(1)] = 2024;
            // Pairs of month and last day in leap year 2024; each row sets item 2 and checks the
            // upper limit MakeRange gives for the day, item 3.
            short[,] monthDays = { { 1, 31 }, { 4, 30 }, { 2, 29 } };
            for (int i = 0; i < monthDays.GetLength(0); i++)
            {
                task.DataRD[TestTask.Key(2)] = monthDays[i, 0];
                Assert.Equal(monthDays[i, 1], task.MakeRange(0, 0, 3).Upper);
            }
            task.DataRD[TestTask.Key(1)] = 2025;
            Assert.Equal(28, task.MakeRange(0, 0, 3).Upper);
            Assert.Equal(1, task.MakeRange(0, 0, 3).Lower);

            // The end time, item 14, can't fall before the start time, so its lower limit is the
            // start, 600; the upper limit 1439 is 23:59 in minutes of the day.
            task.DataRD[TestTask.Key(13)] = 600;
            RANGE end = task.MakeRange(0, 0, 14);
            Assert.Equal(600, end.Lower);
            Assert.Equal(1439, end.Upper);

            // device numbers follow the protocol
            task.DataRD[TestTask.Key(6)] = 1;
            Assert.Equal(16, task.MakeRange(0, 0, 33).Upper);
            Assert.Equal(1, task.MakeRange(0, 0, 33).Lower);
        }

        [Fact]
        public void TenKeyCheckRange_ReadsTheEntryAsHexOrDecimal()
        {
            TenKeyDataInfor info = new TenKeyDataInfor();
            info.HexTypeFlg = true;
            info.LowLimit = 0;
            info.HighLimit = 65535;

            // With HexTypeFlg the entry is read as hex in either letter case: FFFF is 65535, at
            // the limit, and 10000 is 65536, one over.
            Assert.True(info.CheckRange("FFFF"));
            Assert.True(info.CheckRange("1a2b"));
            Assert.False(info.CheckRange("10000"));

            info.HighLimit = 15;
            // With HighLimit 15, F (15) passes and 10 (16) fails.
            Assert.True(info.CheckRange("F"));
            Assert.False(info.CheckRange("10"));

            info.HexTypeFlg = false;
            // As decimal, the same text 10 means ten and passes while 16 is over 15; with
            // DecimalPoint 1 only one fraction digit is allowed, so 1.55 is refused.
            Assert.True(info.CheckRange("10"));
            Assert.False(info.CheckRange("16"));
            info.DecimalPoint = 1;
            Assert.True(info.CheckRange("1.5"));
            Assert.False(info.CheckRange("1.55"));
        }

        [Fact]
        public void TenKeySign_WithTheCaretBeforeTheMinus_TakesTheMinusAway()
        {
            TenKeyDataInfor info = new TenKeyDataInfor();
            info.LowLimit = -10;
            info.HighLimit = 10;
            info.CurrentValue = -5;
            using (TenKeyLibrary.Tenkey key = new TenKeyLibrary.Tenkey(null, info))
            {
                key.Show();
                TextBox text = (TextBox)Field(key, "TextSetDisp");
                // The form is shown so its text box can be read; with the caret at 0, in front of
                // the minus of -5, cmdSign must drop the sign and keep the caret at 0.
                text.Select(0, 0);
                ((Button)Field(key, "cmdSign")).PerformClick();
                Assert.Equal("5", text.Text);
                Assert.Equal(0, text.SelectionStart);
            }
        }

        /// <summary>
        /// Reads a private instance field by name through reflection; a wrong name makes GetField
        /// return null and the GetValue call throw.
        /// </summary>
        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }
}
