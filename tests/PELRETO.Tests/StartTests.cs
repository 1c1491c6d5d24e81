/*
 * Checks what TaskMgr builds at start: the dictionaries CreateDictionary loads, the settings the
 * formOpening OK button writes out, the mapping from grid rows to items for ten groups, and the
 * texts and units made for grid cells.
 */
using System.Collections.Generic;
using System.Linq;
using PELRETO;
using Xunit;

namespace PELRETO.Tests
{
    public class StartTests
    {
        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void CreateDictionary_LoadsEveryRowAndHoldsTheDefaults(int maxConnect)
        {
            // Runs with one and with two connections; the item counts and defaults must be the
            // same for both.
            TaskMgr task = TestTask.Create(maxConnect);

            // ItemCommon has 171 rows, 117 of them are in the _AllRD list, and DataRD has one
            // entry for each listed item.
            Assert.Equal(171, task.ItemCommon.Count);
            List<ComRWInf> items = task.GetItemList(EListType._AllRD);
            Assert.Equal(117, items.Count);
            Assert.Equal(117, task.DataRD.Count);
            foreach (ComRWInf item in items)
            {
                string key = TestTask.Key(item.nCom);
                // Every listed item starts at its Com_Skc default, in DataRD and in DataDefaut
                // alike.
                Assert.Equal(task.Com_Skc[item.nCom], task.DataRD[key]);
                Assert.Equal(task.Com_Skc[item.nCom], task.DataDefaut[key]);
            }
            // Item 0 holds LULPRSNo, and its key is the four-digit text 0000, which Key(0) also
            // gives.
            Assert.Equal(task.LULPRSNo, task.DataRD["0000"]);
            Assert.Equal("0000", task.Com_Kmk[0]);
        }

        [Fact]
        public void OpeningOK_WithSavedSettings_SavesTheChangesAndEnds()
        {
            TaskMgr task = TestTask.Create();
            task.SystemXML.bInitSystemFileFlag = false;
            using (formOpening opening = new formOpening(task))
            {
                opening.Show();
                opening.numMaxConnect.Value = 3;
                opening.pnlCommCondition.Visible = true;
                opening.btnOK.PerformClick();
                opening.EndFlag = true;
            }

            Assert.True(task.ForceEnd);
            // A new TaskMgr reads the system settings again, so MaxConnect 3 shows that OK wrote
            // them out and didn't only keep them in memory.
            Assert.Equal(3, new TaskMgr().SystemXML.Parameter.MaxConnect);
        }

        [Fact]
        public void GridRows_OfTheTenGroups_NameEveryShownItemOnce()
        {
            TaskMgr task = TestTask.Create();
            int[][] expected =
            {
                new[] { 1, 2, 3, 4, 5, 120 },
                Enumerable.Range(6, 5).ToArray(),
                Enumerable.Range(11, 6).ToArray(),
                Enumerable.Range(17, 16).ToArray(),
                Enumerable.Range(33, 16).ToArray(),
                Enumerable.Range(49, 16).ToArray(),
                Enumerable.Range(65, 16).ToArray(),
                Enumerable.Range(81, 16).ToArray(),
                Enumerable.Range(97, 16).ToArray(),
                new[] { 160, 161, 129 },
            };
            for (int node = 0; node < 10; node++)
            {
                // GroupNodekmkNo gives each group's row count, and column 1 of each row maps to an
                // item number; group 1 has five rows for items 6 to 10, and group 9 has three rows
                // for 160, 161 and 129.
                int[] rows = Enumerable.Range(0, task.GroupNodekmkNo[node]).Select(row => task.GetComNoFromDatagridviewcell(node, row, 1)).ToArray();
                Assert.Equal(expected[node], rows);
            }
        }

        [Fact]
        public void GridTexts_FollowTheItemKindBits()
        {
            TaskMgr task = TestTask.Create();

            // time item: minutes of the day as hh:mm, a negative value as dashes
            task.DataRD[TestTask.Key(13)] = 75;
            // 75 minutes is one hour and 15 minutes, so the text is 01:15.
            Assert.Equal("01:15", task.MakeText(13));
            task.DataRD[TestTask.Key(13)] = -1;
            Assert.Equal("----", task.MakeText(13));

            // decimal places from the low kind bits
            task.DataRD[TestTask.Key(10)] = 1234;
            Assert.Equal("1234", task.MakeText(10));
            // Setting the kind bit value 2 gives two decimal places, so 1234 becomes 12.34; the
            // expected text uses ToString("F2"), so its decimal separator follows the current
            // culture.
            task.Com_Sbt[10] |= 2;
            Assert.Equal((12.34).ToString("F2"), task.MakeText(10));

            // an empty item shows a blank
            task.DataEmpty[TestTask.Key(10)] = true;
            // DataEmpty overrides the value and gives a single space.
            Assert.Equal(" ", task.MakeText(10));

            Assert.Equal("s", task.MakeUnit(0, 10));
            Assert.Equal(string.Empty, task.MakeUnit(0, 2));

            task.DataRD[TestTask.Key(65)] = 0x1A2B;
            Assert.Equal("1A2B", task.MakeTextForAddressItem(65));
            task.DataRD[TestTask.Key(66)] = unchecked((short)0xFFFF);
            // 0xFFFF stored in a short is -1, yet the address text shows it unsigned as FFFF.
            Assert.Equal("FFFF", task.MakeTextForAddressItem(66));

            // The default 257 (0x0101) shows as 1.01; 0x0213 gives 2.19, from the high byte 2 and
            // the low byte 0x13, which is decimal 19.
            Assert.Equal("1.01", task.MakeTextToHexVersion(160));
            task.DataRD[TestTask.Key(160)] = 0x0213;
            Assert.Equal("2.19", task.MakeTextToHexVersion(160));
        }
    }
}
