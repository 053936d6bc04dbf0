/*
 * Tests the pool of measured data. It covers groups and their channels, vectors and evenly spaced
 * signals, formula channels with their syntax errors, and channels read from files through a mask
 * and a sign bit. It also covers shared file mappings, FFT spectra, MJPEG frames, value stores
 * walked as rings or built from a start and step, and CAN traffic interpreters. Values rounds
 * every double to six places, so channels stored as float can be compared with exact arrays.
 * WriteFile puts 16-bit values in a temp file that the file-backed channels read with a stride of
 * 2 bytes.
 */
namespace CALVETIX.Tests.DataPool
{
    using System;
    using System.IO;
    using System.Linq;
    using CALVETIX.IPEmotion.DataPool;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Types;
    using Xunit;
    using Pool = CALVETIX.IPEmotion.DataPool.DataPool;

    /// <summary>
    /// The jobs of the measured-data model (part 007): groups and channels, values in memory and in
    /// files, formula channels through the formula wrapper (034), spectra and bus traffic.
    /// </summary>
    public class DataPoolTests
    {
        private static double[] Values(Func<int, double> value, int count)
        {
            // Rounding to six places hides float storage noise, such as 10.5 read back from a
            // FLOAT32 signal.
            return Enumerable.Range(0, count).Select(i => Math.Round(value(i), 6)).ToArray();
        }

        private static string[] Names(IDataObjectCollection group)
        {
            var names = new System.Collections.Generic.List<string>();
            // The group is walked with its own enumerator, which gives the channels in the order
            // they were added.
            for (var channels = group.GetEnumerator(); channels.MoveNext();)
            {
                names.Add(channels.Current.Name);
            }
            return names.ToArray();
        }

        private static string WriteFile(params short[] values)
        {
            string file = Path.GetTempFileName();
            // Each short becomes two bytes in BitConverter order, so value n starts at byte offset
            // 2n.
            File.WriteAllBytes(file, values.SelectMany(BitConverter.GetBytes).ToArray());
            return file;
        }

        [Fact]
        public void PoolHoldsGroupsWithNamedChannels()
        {
            var pool = new Pool();
            var first = pool.CreateGroup("Test 1");
            var second = pool.CreateGroup("Test 2");
            // The arguments are the value count 3, an x start of 0.0 and an x step of 0.1.
            first.AddSignal("speed", 3, 0.0, 0.1, DataType.FLOAT64);
            first.AddTextVector("comment");
            second.AddVector("count", 2, DataType.INT32);

            // Groups are listed in the order they were created.
            Assert.Equal(new[] { "Test 1", "Test 2" }, pool.GetGroupList().Select(g => g.Name));
            Assert.Equal(new[] { "speed", "comment" }, Names(first));
            Assert.IsType<Signal>(first.GetChannel("speed"));
            // DeleteChannel reports true when the channel existed.
            Assert.True(first.DeleteChannel("comment"));
            Assert.False(first.ContainsChannel("comment"));
            // After the first group is deleted, the second is the only one left.
            pool.DeleteGroup(first);
            Assert.Same(second, pool.GetGroupList().Single());
        }

        [Fact]
        public void ValuesAddedToChannelsReadBack()
        {
            var group = new Pool().CreateGroup("Test");
            var vector = group.AddVector("level", DataType.INT16);
            vector.Add(-3);
            // 250.7 in an INT16 vector reads back as 251, so it is rounded and not truncated.
            vector.Add(250.7);
            var signal = group.AddSignal("speed", 3, 10.0, 0.5, DataType.FLOAT32);
            signal.Y[1] = 1.25;

            Assert.Equal(new[] { -3.0, 251 }, Values(i => vector[i], vector.Count));
            // The x of a signal is start plus index times step: 10, 10.5 and 11.
            Assert.Equal(new[] { 10.0, 10.5, 11 }, Values(i => signal.X[i], 3));
            // Indexing the signal itself reads its Y values.
            Assert.Equal(1.25, signal[1]);
        }

        [Fact]
        public void FormulaChannelIsCalculatedFromItsOperands()
        {
            var group = new Pool().CreateGroup("Test");
            var speed = group.AddSignal("speed", 4, 0.0, 0.5, DataType.FLOAT64);
            for (int i = 0; i < 4; i++)
            {
                speed.Y[i] = i * 1.5;
            }

            // Operand names are quoted in the formula; the speed values 0, 1.5, 3 and 4.5 give 1,
            // 4, 7 and 10.
            var formula = Assert.IsType<FormulaSignal>(group.AddFormula("double", "\"speed\" * 2 + 1"));

            Assert.Equal(new[] { 1.0, 4, 7, 10 }, Values(i => formula[i], formula.Count));
        }

        [Fact]
        public void FormulaWithSyntaxErrorIsRefusedWithItsPosition()
        {
            var group = new Pool().CreateGroup("Test");
            group.AddSignal("speed", 2, 0.0, 1.0, DataType.FLOAT64);

            var error = Assert.Throws<ParameterValueInvalidException>(() => group.AddFormula("bad", "(\"speed\" + 1"));

            // Position 12 lies just past the last character of the 12-character formula. The
            // failed formula adds no channel, so only speed is left.
            Assert.Contains("There are too many opening brackets (. At closed end: position 12", error.Message);
            Assert.Equal(1, group.ChannelCount);

            error = Assert.Throws<ParameterValueInvalidException>(() => group.AddFormula("bad", "\"speed\" * )"));

            // Position 10 is the zero-based index of the closing bracket in the second formula.
            Assert.Contains("The bracket ) directly after the operator * at position 10 is no valid formula element", error.Message);
        }

        [Fact]
        public void ChannelsReadFromMappedFileWithMaskAndSignBit()
        {
            string file = WriteFile(0x0FFF, 0x0001, 0x0800, 0x17FF);
            var group = new Pool().CreateGroup("Test");

            var raw = group.AddSignal("raw", 4, 0.0, 1.0, DataType.INT16, file, 2, 0, 2, 0ul, 0, false);
            // Mask 0x0FFF keeps the low 12 bits and 0x800 is the sign bit, while raw reads the
            // same bytes with no mask.
            var twelveBit = group.AddVector("twelve bit", 4, DataType.INT16, file, 2, 0, 2, 0x0FFFul, 0, 0x800ul);

            Assert.Equal(new[] { 4095.0, 1, 2048, 6143 }, Values(i => raw[i], 4));
            // 0x0FFF has bit 11 set, so it is 4095 - 4096 = -1. 0x0800 gives -2048. 0x17FF masked
            // to 0x07FF gives 2047.
            Assert.Equal(new[] { -1.0, 1, -2048, 2047 }, Values(i => twelveBit[i], 4));
        }

        [Fact]
        public void TemporaryFileGoesWithTheLastMapping()
        {
            string file = WriteFile(1, 2);
            var handler = FileReferenceHandler.Instance;
            var first = handler.CreateFileMapping(file, true);
            var second = handler.CreateFileMapping(file, true);

            // Mapping the same file twice returns the same mapping. The temp file stays after the
            // first close and goes only when the second holder closes.
            Assert.Same(first, second);
            handler.CloseFileMapping(first);
            Assert.True(File.Exists(file));
            handler.CloseFileMapping(second);
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void AmplitudeSpectrumShowsTheSineAtItsFrequency()
        {
            // There are 64 samples over one second, so spectrum bin k lies at k Hz, and the sine
            // of amplitude 2 at 8 Hz peaks in bin 8.
            var signal = new Signal(0.0, 1.0 / 64, 64, DataType.FLOAT64);
            for (int i = 0; i < 64; i++)
            {
                signal.Y[i] = 2 * Math.Sin(2 * Math.PI * 8 * i / 64.0);
            }

            var fft = new Fft(64);
            fft.SetTimeData(signal, 0);
            fft.Calculate();
            var spectrum = fft.GetAmplitudeSpectrum();

            var amplitudes = Values(i => spectrum[i], spectrum.Count);
            Assert.Equal(8, Array.IndexOf(amplitudes, amplitudes.Max()));
            Assert.Equal(2, amplitudes[8], 3);
            Assert.Equal(8, spectrum.X[8]);
        }

        [Fact]
        public void PhaseSpectrumShowsCosineAtZeroAndSineAtMinusHalfPi()
        {
            var signal = new Signal(0.0, 1.0 / 64, 64, DataType.FLOAT64);
            for (int i = 0; i < 64; i++)
            {
                // Measured against a cosine, the 8 Hz cosine has phase 0 and the 4 Hz sine has
                // phase -π/2.
                signal.Y[i] = Math.Cos(2 * Math.PI * 8 * i / 64.0) + Math.Sin(2 * Math.PI * 4 * i / 64.0);
            }

            var fft = new Fft(64);
            fft.SetTimeData(signal, 0);
            fft.Calculate();
            var phase = fft.GetPhaseSpectrum();

            Assert.Equal(0, phase[8], 3);
            Assert.Equal(-Math.PI / 2, phase[4], 3);
        }

        [Fact]
        public void MotionFrameWithWidthNotAMultipleOfFourIsShown()
        {
            byte[] frame;
            // The 30-pixel width is no multiple of four; the decoded image must still come back at
            // exactly 30 by 24.
            using (var bitmap = new System.Drawing.Bitmap(30, 24))
            using (var jpeg = new MemoryStream())
            {
                using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    graphics.Clear(System.Drawing.Color.Red);
                }
                bitmap.Save(jpeg, System.Drawing.Imaging.ImageFormat.Jpeg);
                frame = jpeg.ToArray();
            }

            using (var handler = new MotionHandler(MotionCodecId.MJPEG, MotionPixelFormat.YUVJ420P, 30, 24, null))
            {
                var image = handler.GetImage(frame, true);

                Assert.NotNull(image);
                Assert.Equal(new System.Drawing.Size(30, 24), image.Size);
            }
        }

        [Fact]
        public void GroupCreatedAfterResetIsNumberedAsInAFreshPool()
        {
            var pool = new Pool();
            int freshId = pool.CreateGroup("Test").Id;
            // Reset must restart the group numbering, yet the new group must not take the ID of
            // the operation results group.
            pool.Reset();
            var group = pool.CreateGroup("Test");

            Assert.Equal(freshId, group.Id);
            Assert.NotEqual(pool.OperationResultsGroup.Id, group.Id);
        }

        [Fact]
        public void WritingToASharingCopyLeavesTheOriginalValues()
        {
            string file = WriteFile(1, 2, 3);
            var vector = new Pool().CreateGroup("Test").AddVector("level", 3, DataType.INT16, file, 2, 0, 2, 0ul, 0, 0ul);
            var copy = new NumericVector(vector, false);
            // Writing 7 to the copy must leave the file-backed original at 1, 2 and 3.
            copy[0] = 7;

            Assert.Equal(new[] { 7.0, 2, 3 }, Values(i => copy[i], copy.Count));
            Assert.Equal(new[] { 1.0, 2, 3 }, Values(i => vector[i], vector.Count));
        }

        [Fact]
        public void RingStoreIsWalkedOnceFromItsStart()
        {
            var inner = new ListDoubleValueStore();
            foreach (double value in new[] { 1.0, 2, 3, 4 })
            {
                inner.Add(value);
            }
            // The ring starts at inner index 2, so a full walk gives 3, 4, 1, 2; GetEnumerator(1,
            // 1, 1) reads one value at ring position 1, inner index 3, which is 4.
            var ring = new RingedNumericValueStore(inner, 2);

            var values = new System.Collections.Generic.List<double>();
            foreach (double value in ring)
            {
                values.Add(value);
            }
            var single = new System.Collections.Generic.List<double>();
            for (var one = ring.GetEnumerator(1, 1, 1); one.MoveNext();)
            {
                single.Add((double)one.Current);
            }

            Assert.Equal(new[] { 3.0, 4, 1, 2 }, values);
            Assert.Equal(new[] { 4.0 }, single);
        }

        private static double[] Walk(INumericValueStore store)
        {
            var values = new System.Collections.Generic.List<double>();
            // At most Count + 1 values are taken, so an enumerator that never ends shows up as one
            // extra value instead of a hang.
            for (var walk = store.GetEnumerator(); walk.MoveNext() && values.Count <= store.Count;)
            {
                values.Add((double)walk.Current);
            }
            return values.ToArray();
        }

        [Fact]
        public void ImplicitIntegerStoreWithZeroStepIsWalkedOnce()
        {
            // A count of 3, a start of 5 and a step of 0 give three 5s and then stop.
            Assert.Equal(new[] { 5.0, 5, 5 }, Walk(new ImplicitInt32ValueStore(3, 5, 0)));
        }

        [Fact]
        public void ImplicitFloatStoreIsWalkedToItsLastValue()
        {
            // Ten values from 0 in steps of 0.1 must give exactly ten, although 0.1 has no exact
            // float form.
            Assert.Equal(10, Walk(new ImplicitFloatValueStore(10, 0f, 0.1f)).Length);
            // A negative step counts down: 10, 9, 8.
            Assert.Equal(new[] { 10.0, 9, 8 }, Walk(new ImplicitFloatValueStore(3, 10f, -1f)));
        }

        [Fact]
        public void AsciiTrafficWithTruncatedLastLineIsConverted()
        {
            string source = Path.GetTempFileName();
            string target = Path.GetTempFileName();
            // The target is filled with 100 bytes beforehand; the later 48-byte length shows that
            // it was rewritten and not appended to.
            File.WriteAllText(target, new string('x', 100));
            // The third line holds only a time, so only two messages are read.
            File.WriteAllLines(source, new[] { "0.010 1 123 Rx d 2 11 22", "0.020 1 124 Rx d 1 33", "0.030" });

            var interpreter = TrafficAsciiInterpreter.CreateSingle(source, target, DataType.CAN_TRAFFIC, 0, double.NaN);

            Assert.Equal(2, interpreter.GetValueCount(DataType.CAN_TRAFFIC));
            byte[] written = File.ReadAllBytes(target);
            // Each message takes an 8-byte time and a 16-byte record, 24 bytes in all.
            Assert.Equal(2 * (8 + 16), written.Length);
            Assert.Equal(0.02, BitConverter.ToDouble(written, 24));
            // The second message starts at byte 24 with time 0.02; its first data byte sits 2
            // bytes into the record, at 24 + 8 + 2, and holds 0x33.
            Assert.Equal(0x33, written[24 + 8 + 2]);
        }

        [Fact]
        public void AsciiTrafficTimesAreSnappedToTheWorkingCycle()
        {
            string source = Path.GetTempFileName();
            string target = Path.GetTempFileName();
            File.WriteAllLines(source, new[] { "0.034 1 123 Rx d 1 11", "0.057 1 123 Rx d 1 22", "0.081 1 123 Rx d 1 33" });

            // With 100.0 as the last argument, each time falls to the 0.01 step below it: 0.034
            // becomes 0.03, 0.057 becomes 0.05 and 0.081 becomes 0.08.
            TrafficAsciiInterpreter.CreateSingle(source, target, DataType.CAN_TRAFFIC, 0, 100.0);

            byte[] written = File.ReadAllBytes(target);
            Assert.Equal(new[] { 0.03, 0.05, 0.08 }, Values(i => BitConverter.ToDouble(written, i * 24), 3));
        }

        [Fact]
        public void CanTrafficMessagesAreDecodedWithClassicLengthCap()
        {
            var group = new Pool().CreateGroup("Test");
            var traffic = group.AddBlockSignal("CAN 1", 2, 0.0, 0.001, DataType.CAN_TRAFFIC);
            // In a 16-byte record, byte 1 holds the length, byte 2 the first data byte, and bytes
            // 12 to 15 the message ID.
            var record = new byte[16];
            record[1] = 8;
            record[2] = 0x11;
            BitConverter.GetBytes(0x123u).CopyTo(record, 12);
            traffic[0] = record;
            record = (byte[])record.Clone();
            record[1] = 12;
            // The ID 0x80000456 reads back with its top bit kept; the length of 12 is reported as
            // 8.
            BitConverter.GetBytes(0x80000456u).CopyTo(record, 12);
            traffic[1] = record;

            var interpreter = IpemotionTrafficInterpreter.CreateTrafficInterpreter(traffic);

            Assert.Equal(2, interpreter.MessageCount);
            Assert.Equal(new uint[] { 0x123, 0x80000456 }, new[] { interpreter.GetMessageId(0), interpreter.GetMessageId(1) });
            Assert.Equal(0x11, interpreter.GetMessageByte(0, 0));
            Assert.Equal(8, interpreter.GetMessageLength(1));
            Assert.False(IpemotionTrafficInterpreter.HasMultipleInterfaces(traffic));
            // A plain BLOCK signal carries no traffic, so no interpreter is made.
            Assert.Null(IpemotionTrafficInterpreter.CreateTrafficInterpreter(group.AddBlockSignal("data", 1, 0.0, 1.0, DataType.BLOCK)));
        }

        [Fact]
        public void TestDriveTrafficStartInSummerTimeIsShownWithOneSummerHour()
        {
            // A zone that is in summer time now, as the start time is.
            string zone = TimeZoneInfo.FindSystemTimeZoneById("Europe/Berlin").IsDaylightSavingTime(DateTime.UtcNow) ? "Europe/Berlin" : "Australia/Sydney";
            // TZ is saved so it can be put back in finally; ClearCachedData drops the cached local
            // zone so that it is read again after TZ changes.
            string oldZone = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
            try
            {
                var group = new Pool().CreateGroup("Traffic");
                DateTime start = DateTime.UtcNow;
                // The start time is stored as the text of DateTime.ToBinary, with a CAN timestamp
                // of 0.
                group.UserPropertyList.Add("TESTDrive Traffic start time", start.ToBinary().ToString());
                group.UserPropertyList.Add("TESTDrive Traffic CAN timestamp", "0");
                // The group gets one-value columns for time, interface, message ID, DLC, info and
                // state, and Data[0] to Data[7].
                foreach (string name in new[] { "Time", "Interface", "MessageId", "DLC", "Info", "State" }.Concat(Enumerable.Range(0, 8).Select(i => "Data[" + i + "]")))
                {
                    group.AddVector(name, 1, DataType.FLOAT64);
                }

                var interpreter = TestDriveTrafficInterpreter.CreateTrafficInterpreter(group);

                // The display start must equal the UTC start converted to local time, which
                // includes the summer hour.
                Assert.Equal(TimeZoneInfo.ConvertTimeFromUtc(start, TimeZoneInfo.Local), interpreter.ReferenceDisplayStartTime);
            }
            finally
            {
                // Restoring TZ and clearing the cache again stops the changed zone from reaching
                // other tests.
                Environment.SetEnvironmentVariable("TZ", oldZone);
                TimeZoneInfo.ClearCachedData();
            }
        }
    }
}
