/*
 * Checks the XML sensor database. Sensors added by the user and sensors read from TEDS are saved
 * to separate files and merged into a fresh database. Favorites are written and resolved back to
 * the same objects. A shunt check is judged with small stub channel and result types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;
using CALVETIX.Tests.Shared;
using Xunit;

namespace CALVETIX.Tests.SensorDatabase
{
    public class SensorDatabaseTests
    {
        /// <summary>
        /// Only builds a unique path; the file is not created here.
        /// </summary>
        private static string TempFile()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        }

        private static ISpecificSensor NewSensor(IBaseSensor type, string serialNumber, ulong tedsId)
        {
            return new SpecificSensorDataBaseEntry(type) { SensorSerialNumber = serialNumber, TedsId = tedsId };
        }

        [Fact]
        public void UserAndTedsSensorsAreSavedToTheirFilesAndLoadedBack()
        {
            string userFile = TempFile(), tedsFile = TempFile();
            // DataFile resolves the XML beside this source file. Single asserts that it holds
            // exactly one base sensor, the load cell used below.
            var database = new SensorDatabaseXML(TestWorkspace.DataFile("IPESensorDatabase.xml"));
            IBaseSensor loadCell = database.SensorList.Single();
            var user = NewSensor(loadCell, "1", 0);
            // The TEDS sensor gets its own new base type and a nonzero TedsId. This is what lets
            // SaveTedsSensorsToFile and SaveUserSensorsToFile put it in a different file from the
            // user sensor.
            var teds = NewSensor(new SensorDataBaseEntry { SensorName = "P-10", Manufacturer = "Acme", SensorTypeId = SensorType.PressureTransmitter,
                SensorSupply = new RangeWithUnit(5, 30, "V"), Resistance = 120, ThermocoupleType = ThermocoupleType.K }, "77", 0x1234);
            ((SpecificSensorDataBaseEntry)teds).CalibrationInitials = "ABC";
            database.AddSensor(ref user);
            database.AddSensor(ref teds);
            // The save methods are on the favorites wrapper. Its favorites file is a fresh temp
            // path and is not used in this test.
            var favorites = new SensorDatabaseWithFavoriteList(database, new SensorDatabaseXMLFavorites(TempFile()));
            favorites.SaveUserSensorsToFile(userFile);
            favorites.SaveTedsSensorsToFile(tedsFile);

            var loaded = new SensorDatabaseXML(TestWorkspace.DataFile("IPESensorDatabase.xml"));
            // Both files go through ReadUserSensorsFromFile, and the TEDS file is read first.
            // Index 1 of the loaded database is then the pressure sensor's base type, rebuilt from
            // that file.
            loaded.ReadUserSensorsFromFile(tedsFile);
            loaded.ReadUserSensorsFromFile(userFile);

            // The user sensor was created with serial "1", but the reloaded load cell lists "1"
            // and "2". The test expects the entry passed by ref to AddSensor to end up with serial
            // "2".
            Assert.Equal("2", user.SensorSerialNumber);
            Assert.Equal(new[] { "1", "2" }, loaded[0].SpecificSensors.Select(o => o.SensorSerialNumber));
            Assert.Equal(5.0, loaded[0].SpecificSensors[0].ReferenceSensorSupply.Value);
            var pressure = loaded[1].SpecificSensors.Single();
            Assert.Equal(0x1234UL, pressure.TedsId);
            Assert.Equal(30.0, pressure.SensorSupply.MaxValue.Value);
            Assert.Equal(120.0, pressure.Resistance);
            Assert.Equal("ABC", pressure.CalibrationInitials);
            Assert.Equal(ThermocoupleType.K, pressure.ThermocoupleType);
            // The user file must not contain the TEDS sensor's base type name.
            Assert.DoesNotContain("P-10", File.ReadAllText(userFile));
        }

        [Fact]
        public void FavoritesAreWrittenAndReadBack()
        {
            string file = TempFile();
            var database = new SensorDatabaseXML(TestWorkspace.DataFile("IPESensorDatabase.xml"));
            var sensor = database[0].SpecificSensors[0];
            var favorites = new SensorDatabaseWithFavoriteList(database, new SensorDatabaseXMLFavorites(file));
            favorites.AddToFavoriteList(sensor);
            favorites.WriteFavoriteList();

            var reloaded = new SensorDatabaseWithFavoriteList(database, new SensorDatabaseXMLFavorites(file));

            // Assert.Same requires the reloaded favorite to be the database's own object, not a
            // copy. IsFavorite on the base sensor stays false because only a specific sensor was
            // added.
            Assert.Same(sensor, reloaded.FavoriteSensorList.Single());
            Assert.False(reloaded.IsFavorite(database[0]));
        }

        /// <summary>
        /// Stub half-bridge channel: all factors are 1, the bridge is 350 Ω, the shunt is 100000 Ω,
        /// the tolerance is 5, and the sensor range is ±2 with no unit conversion.
        /// </summary>
        private class Channel : IShuntCheckChannel
        {
            public BridgeType BridgeType { get; set; }
            public double BridgeFactor => 1;
            public double LateralStrainFactor => 1;
            public double KFactor => 1;
            public double EpsilonMax => 0;
            public double Resistance => 350;
            public double QuaterBridgeCompletionResistance => 0;
            public double ShuntcheckResistance { get; set; } = 100000;
            public double Tolerance { get; set; } = 5;
            public IShuntCheckMeasurementResult MeasurementResult => null;
            public bool IsBridgeTypeSupported(BridgeType newBridgeType) => true;
            public List<string> BridgeResistanceStringList => null;
            public double SensorRangeMinValue => -2;
            public double SensorRangeMaxValue => 2;
            public double ConvertSensorRangeToPhysicalUnit(double value) => value;
            public string FormatPhysicalValue(double value) => value.ToString();
        }

        /// <summary>
        /// Stub result whose Status defaults to true, so only the quadrant values decide the
        /// outcome.
        /// </summary>
        private class Result : IShuntCheckMeasurementResult
        {
            public double? Offset { get; set; }
            public double?[] Quandrant { get; set; }
            public bool Status { get; set; } = true;
        }

        /// <summary>
        /// Each quadrant is stored as the 0.1 offset plus a reading, so quadrant 1 reads -0.874 and
        /// quadrant 2 reads the case's value. A null value stays null because lifted addition keeps
        /// it null. The cases expect 0.874 to pass, and 0.95 (about 9 % above 0.874) to be faulty.
        /// The value 3.0, beyond the ±2 range, and a missing value are each expected to be marked
        /// as an error.
        /// </summary>
        [Theory]
        [InlineData(0.874, false, false)]
        [InlineData(0.95, true, false)]
        [InlineData(3.0, false, true)]
        [InlineData(null, false, true)]
        public void ShuntCheckQuadrantIsJudgedAgainstTheShuntedBridge(double? quadrant2, bool faulty, bool error)
        {
            var channel = new Channel { BridgeType = BridgeType.HalfBridge };
            var result = new Result { Offset = 0.1, Quandrant = new double?[] { 0.1 - 0.874, quadrant2 + 0.1 } };

            // The method must return true and give one faulty flag and one error flag per
            // quadrant.
            Assert.True(channel.EvaluateShuntCheckResult(result, out bool[] isFaulty, out bool[] hasError));
            Assert.Equal(new[] { false, faulty }, isFaulty);
            Assert.Equal(new[] { false, error }, hasError);
        }
    }
}
