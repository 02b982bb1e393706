/*
 * Exercises the helpers under src/Common through their public calls: serializer round trips over
 * files and strings, a struct marshalled to bytes and back, reading an exception chain, unit
 * conversion, named event creation and waiting, and domain values that copy, parse or count. Each
 * test builds its own input, so the tests share no state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using MessageManagerDataSource.Common;
using MessageManagerDataSource.Common.Domain;
using Xunit;

namespace MessageManagerDataSource.Tests
{
    /// <summary>The helper libraries under src/Common.</summary>
    public class HelperTests
    {
        [Serializable]
        public class Sample
        {
            public string Name { get; set; }
            public int Count { get; set; }
        }

        /// <summary>
        /// Sequential layout puts Number at offset 0, which the BitConverter check relies on. Code
        /// is an inline 8-byte ANSI buffer, so it holds at most 7 characters plus the terminator.
        /// Note has no MarshalAs, so it travels as a pointer to a separate ANSI string.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct Record
        {
            public int Number;
            public double Value;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string Code;
            public string Note;
        }

        [Fact]
        public void SerializerRoundTripsThroughFilesAndStrings()
        {
            // One temp file is overwritten by each format in turn. The last write is a
            // List<string>, so reading it back as a Sample is expected to throw
            // SerializationException.
            string file = Path.GetTempFileName();
            var sample = new Sample { Name = "coil", Count = 3 };

            Serializer<Sample>.SerializeAsJson(file, sample);
            Assert.Equal("coil", Serializer<Sample>.DeSerializeAsJson(file).Name);
            Serializer<Sample>.SerializeObjectAsXml(file, sample);
            Assert.Equal(3, Serializer<Sample>.DeSerializeObjectAsXml(file).Count);
            Serializer<Sample>.SerializeObject(file, sample);
            Assert.Equal("coil", Serializer<Sample>.DeSerializeObject(file).Name);
            Serializer<List<string>>.SerializeObject(file, new List<string> { "other" });
            Assert.Throws<SerializationException>(() => Serializer<Sample>.DeSerializeObject(file));

            string json = Serializer<Sample>.ToJsonFromObject(sample);
            var back = (Sample)Serializer<Sample>.ToObjectFromJson(json, new Sample());
            Assert.Equal(3, back.Count);
        }

        [Fact]
        public void StructuresRoundTripThroughBytes()
        {
            var record = new Record { Number = 42, Value = 1.5, Code = "AB12", Note = "marshalled" };

            byte[] bytes = DataStructureConversions<Record>.ToBytes(record);
            Assert.Equal(DataStructureConversions<Record>.SizeOf(), bytes.Length);
            Assert.Equal(42, BitConverter.ToInt32(bytes, 0));

            var back = DataStructureConversions<Record>.ToStructure(bytes);
            Assert.Equal(42, back.Number);
            Assert.Equal(1.5, back.Value);
            Assert.Equal("AB12", back.Code);
            Assert.Equal("marshalled", back.Note);
        }

        [Fact]
        public void ExceptionChainIsReadOutermostFirst()
        {
            var messages = new List<string>();
            ExceptionExtender.ReadAllExceptions(messages, new Exception("outer", new InvalidOperationException("middle", new ArgumentException("inner"))));
            Assert.Equal(new[] { "outer", "middle", "inner" }, messages);
            // FormatAsString is expected to end every message with a newline, the last one
            // included.
            Assert.Equal("outer" + Environment.NewLine + "middle" + Environment.NewLine + "inner" + Environment.NewLine, messages.FormatAsString());

            messages.Clear();
            ExceptionExtender.ReadAllExceptions(messages, new Exception("alone"));
            Assert.Equal(new[] { "alone" }, messages);
        }

        [Fact]
        public void UnitsConvertScalarsAndArraysLeavingTheInput()
        {
            // The expected values match 1 ft = 0.3048 m, checked to four decimal places; for
            // example, 10 ft gives 3.048 m.
            Assert.Equal(3.048f, 10f.ToMeter(), 4);
            Assert.Equal(3.28084f, 1f.ToFeet(), 4);
            Assert.Equal(30.48, 100.0.ToMeter(), 4);
            Assert.Equal(6.56168, 2.0.ToFeet(), 4);

            var feet = new[] { 10f, 20f };
            Assert.Equal(6.096f, feet.ToMeter()[1], 4);
            Assert.Equal(10f, feet[0]);
            var metres = new[] { 1.0, 2.0 };
            Assert.Equal(6.56168, metres.ToFeet()[1], 4);
            // ToMeter on this array still treats each element as feet, so 2.0 × 0.3048 = 0.6096.
            // The next check shows the input array is left as it was.
            Assert.Equal(0.6096, metres.ToMeter()[1], 4);
            Assert.Equal(1.0, metres[0]);
            Assert.Equal(3.28084f, new[] { 1f }.ToFeet()[0], 4);
        }

        [Fact]
        public void NamedEventsAreCreatedOpenedAndWaitedFor()
        {
            // A fresh GUID keeps the event name from clashing with any other run.
            string name = "mm-test-" + Guid.NewGuid().ToString("N");
            Assert.Null(SyncEventFactory.OpenExisting(name));

            Task<EventWaitHandle> waiting = Task.Run(() => SyncEventFactory.OpenOrWait(name));
            // After 200 ms OpenOrWait must still be blocked, because nothing has created the event
            // yet.
            Thread.Sleep(200);
            Assert.False(waiting.IsCompleted);
            EventWaitHandle created = SyncEventFactory.OpenOrCreate(name, false, EventResetMode.ManualReset);
            Assert.True(waiting.Wait(5000));

            // Both handles name one system event, so setting it through one is seen through the
            // other. Being manual-reset, it stays set, and the later OpenOrCreate is expected to
            // open it as it is rather than make a new unsignalled event.
            created.Set();
            Assert.True(waiting.Result.WaitOne(0));
            Assert.True(SyncEventFactory.OpenOrCreate(name, false, EventResetMode.ManualReset).WaitOne(0));
            Assert.NotNull(SyncEventFactory.OpenOrWait(name));
        }

        [Fact]
        public void DomainValuesRoundTripParseAndCount()
        {
            var definition = new ProcessDataDefinition();
            definition.TableDefinition.RowType = RowTypeEnum.Index;
            definition.TableDefinition.Fields.Add(new FieldDefinition { Name = "Gauge", SourcePath = "$.gauge" });
            // Copying only the Definition value is expected to carry the whole table definition
            // across, so both the row type and the field come back through it.
            var copy = new ProcessDataDefinition { Definition = definition.Definition };
            Assert.Equal(RowTypeEnum.Index, copy.TableDefinition.RowType);
            Assert.Equal("$.gauge", copy.TableDefinition.Fields[0].SourcePath);

            // An empty gauge string is expected to read as 0 rather than fail.
            Assert.Equal(0f, new PreheatIngot { schCoilFinGaugeString = "" }.schCoilFinGauge);
            Assert.Equal(2.5f, new PreheatIngot { schCoilFinGaugeString = "2.5" }.schCoilFinGauge);

            var counter = new ClientCounter();
            counter.Increment(CounterTypeEnum.ReadCount, 1);
            counter.Increment(CounterTypeEnum.ReadBytes, 10);
            counter.Increment(CounterTypeEnum.WriteCount, 2);
            counter.Increment(CounterTypeEnum.WriteBytes, 20);
            // Increments add up, so ReadBytes gets 10 and then 5, giving the 15 checked below.
            counter.Increment(CounterTypeEnum.ReadBytes, 5);
            Assert.Equal(new long[] { 1, 15, 2, 20 }, new[] { counter.ReadCount, counter.ReadBytes, counter.WriteCount, counter.WriteBytes });
        }
    }
}
