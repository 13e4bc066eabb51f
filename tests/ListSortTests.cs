/*
 * Reaches MainForm's two private nested list comparers by reflection. For each, it checks that
 * sorting on the type column, index 3, follows the column text in both directions and gives 0 for
 * equal text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using HuaweiUpdateExtractor.Core;
using Xunit;

namespace HuaweiUpdateExtractor.Tests
{
    public class ListSortTests
    {
        private static IComparer Comparer(string name, int column)
        {
            // If the nested type is renamed or its (column, SortOrder) constructor changes, this
            // lookup or CreateInstance fails and the test breaks.
            Type type = typeof(MainForm).GetNestedType(name, BindingFlags.NonPublic);
            return (IComparer)Activator.CreateInstance(type, column, SortOrder.Ascending);
        }

        private static ListViewItem Row(object tag, string type)
        {
            // The seven columns are the same in every row except the type, so only that column can
            // decide the order.
            return new ListViewItem(new[] { "00000001", "boot.img", "1 KB", type, "2014.05.06", "12.34.56", "HW7X" }) { Tag = tag };
        }

        [Fact]
        public void TypeColumnSortsByItsTextInBothLists()
        {
            // The extract list tags its rows with long keys and the repack list with string keys,
            // so each comparer gets tags of its own kind.
            var rows = new Dictionary<string, object[]>
            {
                { "ListViewExtractComparer", new object[] { new KeyValuePair<long, FileHeader>(0, null), new KeyValuePair<long, FileHeader>(1, null) } },
                { "ListViewRepackComparer", new object[] { new KeyValuePair<string, FileHeader>("a", null), new KeyValuePair<string, FileHeader>("b", null) } }
            };

            foreach (var list in rows)
            {
                IComparer comparer = Comparer(list.Key, 3);
                ListViewItem boot = Row(list.Value[0], "BOOT"), system = Row(list.Value[1], "SYSTEM");

                Assert.True(comparer.Compare(boot, system) < 0);
                Assert.True(comparer.Compare(system, boot) > 0);
                // The tags differ, yet the result must be 0, so the comparer uses no tie-break on
                // the tag for this column.
                Assert.Equal(0, comparer.Compare(boot, Row(list.Value[1], "BOOT")));
            }
        }
    }
}
