/*
 * Checks the verbal-table importer: entries sort by lower bound, then upper bound, then text, and
 * its transformation mode can be set once only.
 */
using System;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Types;
using Xunit;

namespace CALVETIX.Tests.ImportInterfaces
{
    public class VerbalTableTests
    {
        [Fact]
        public void VerbalTableEntriesSortByRangeThenText()
        {
            CompuVTabScalingImporter table = new CompuVTabScalingImporter();
            // Sorted, (0, 2) comes first, the two (0, 4) entries order by text as alias then low,
            // and (5, 9) comes last.
            foreach (var row in new[] { Tuple.Create(5.0, 9.0, "high"), Tuple.Create(0.0, 4.0, "low"), Tuple.Create(0.0, 4.0, "alias"), Tuple.Create(0.0, 2.0, "part") })
            {
                // CreateNewEntry adds the entry to the table, as the count of 4 shows.
                var entry = table.CreateNewEntry();
                entry.SensorMin = row.Item1;
                entry.SensorMax = row.Item2;
                entry.DisplayText = row.Item3;
            }

            table.Sort();

            Assert.Equal(4, table.GetEntryCount());
            Assert.Equal(new[] { "part", "alias", "low", "high" }, table.ConvertAll(e => e.DisplayText).ToArray());
        }

        [Fact]
        public void TransformationModeIsSetOnce()
        {
            CompuVTabScalingImporter table = new CompuVTabScalingImporter();
            Assert.Equal(TransformationMode.Unkown, table.TransformationMode);

            table.TransformationMode = TransformationMode.VerbalTableRange;

            Assert.Equal(TransformationMode.VerbalTableRange, table.TransformationMode);
            // A second assignment throws ApplicationException, even when it names another mode.
            Assert.Throws<ApplicationException>(() => table.TransformationMode = TransformationMode.VerbalTable);
        }
    }
}
