/*
 * Checks the project configuration against its templates: loading parameters from the shipped
 * template file, copying template values onto matching parameters, adding a parameter, writing and
 * reading tables, and filling parameters from a table row. The collection attribute puts the class
 * in the same xUnit collection as the other tests that use the static application settings, so
 * xUnit does not run them in parallel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CALVETIX.IPEmotion.Project.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Tests.Shared;
using Xunit;

namespace CALVETIX.Tests.ProjectModel
{
    [Collection("ApplicationSettings")]
    public class ProjectConfigurationTests
    {
        [Fact]
        public void ParametersComeFromTheShippedTemplatesFile()
        {
            TestWorkspace.Open();
            // The template folder is the ProjectTemplate data folder with the culture name and a
            // separator appended. The shipped globalPar.xml is copied there, replacing any earlier
            // copy, so that Initialize reads a known file.
            string dir = ApplicationSettings.GetApplicationDataDirectory("ProjectTemplate") + ApplicationSettings.ApplicationCulture + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProjectTemplate", "en-US", "globalPar.xml"), dir + "globalPar.xml", true);
            IDServer idServer = new IDServer();
            ProjectConfiguration config = new ProjectConfiguration(idServer);

            config.Initialize(idServer);

            // The shipped file gives five parameters. UserLogin is filled with the current account
            // name, and loading templates must not mark the configuration as modified.
            Assert.Equal(5, config.Parameters.Count);
            Assert.Equal(Environment.UserName, config.Parameters["UserLogin"].ParameterValue);
            Assert.True(config.Parameters["Project"].IsVisible);
            Assert.False(config.Modified);
        }

        /// <summary>
        /// Each case matches the own "Project" parameter to the template by key. The value is taken
        /// only when OverwriteOnLoading is set, but the name is copied in both cases.
        /// </summary>
        [Theory]
        [InlineData(true, "from template")]
        [InlineData(false, "own")]
        public void TemplateValueReplacesOwnValueOnlyWhenForced(bool overwriteOnLoading, string expected)
        {
            ProjectConfiguration config = new ProjectConfiguration(new IDServer());
            ProjectParameter own = config.Parameters.CreateParameter();
            own.ParameterKey = "Project";
            own.ParameterValue = "own";
            ProjectParameter template = new ProjectParameter();
            config.TemplateParameters.Add(template);
            template.ParameterKey = "Project";
            template.ParameterName = "Project name";
            template.ParameterValue = "from template";
            template.OverwriteOnLoading = overwriteOnLoading;

            config.AdjustWithTemplates();

            Assert.Equal(expected, own.ParameterValue);
            Assert.Equal("Project name", own.ParameterName);
        }

        [Fact]
        public void NewParameterJoinsTheListWithAnIdAndOneChange()
        {
            IDServer idServer = new IDServer();
            ProjectConfiguration config = new ProjectConfiguration(idServer);
            int changes = 0;
            // Counts how often ConfigurationChanged is raised, so the test can check that creating
            // one parameter raises it exactly once.
            config.ConfigurationChanged += (sender, e) => changes++;

            ProjectParameter parameter = config.Parameters.CreateParameter();

            Assert.Same(parameter, config.Parameters[0]);
            // The new parameter's ID comes from the IDServer passed to the configuration and must
            // be above its invalid value.
            Assert.True(parameter.ID > idServer.InvalidId);
            Assert.True(config.Modified);
            Assert.Equal(1, changes);
        }

        /// <summary>
        /// Builds one table named "Sensors" with columns Sensor and Unit. Row 0 is T1/degC and row
        /// 1 is P1/bar.
        /// </summary>
        private static TableList Sensors()
        {
            Table table = new Table { Name = "Sensors", Headers = new List<string> { "Sensor", "Unit" } };
            table.Entries = new List<Entry> { new Entry { "T1", "degC" }, new Entry { "P1", "bar" } };
            return new TableList { table };
        }

        [Fact]
        public void TableIsWrittenAndReadBack()
        {
            // GetTempFileName creates an empty file, which Write then fills. The file is deleted
            // before the asserts because the read table is already in memory.
            string file = Path.GetTempFileName();
            Sensors().Write(file);
            Table read = TableList.Read(file).GetTableWithName("Sensors");
            File.Delete(file);

            Assert.Equal("bar", read.GetCellValue(1, "Unit"));
            // Searching for lowercase "p1" with the flag set must still find row 1, so the test
            // expects that flag to ignore case.
            Assert.Equal(1, read.GetIndexOfCellValue("Sensor", "p1", true));
        }

        [Fact]
        public void ValueChosenFromATableSetsTheOtherColumnsOfItsRow()
        {
            ProjectConfiguration config = new ProjectConfiguration(new IDServer());
            config.TemplateTableList.AddRange(Sensors());
            ProjectParameter sensor = config.Parameters.CreateParameter();
            ProjectParameter unit = config.Parameters.CreateParameter();
            sensor.ParameterKey = "Sensor";
            unit.ParameterKey = "Unit";
            // Both parameters point at the same table, so a value chosen in one column can fill
            // the other column of the same row.
            sensor.TableName = unit.TableName = "Sensors";

            // P1 is in row 1, so Unit must take that row's "bar".
            sensor.ParameterValue = "P1";

            Assert.Equal("bar", unit.ParameterValue);
        }
    }
}
