/*
 * Tests for the data helpers. dataSetHelper builds typed tables from comma-separated column and
 * type names, appends rows from CSV text or lists, and finds, updates, selects and pages them, as
 * well as exporting CSV and saving to disk. The file also covers CSVHelper's quoting, TypeHelper's
 * type-name mapping, enumHelper, the list extensions and randomHelper's ranges. People() builds a
 * new three-row table each time under a unique dataset name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace obroTia.Tests
{
    public class DataTests
    {
        public enum Color3 { Red, Green, Blue }

        public class Person { public string name { get; set; } public int age { get; set; } }

        static dataSetHelper People()
        {
            // The unique name means the disk test starts with nothing saved under it.
            dataSetHelper ds = new dataSetHelper("ds" + Guid.NewGuid().ToString("N"));
            ds.createTable("people", "name,age", "String,Int");
            ds.appendRowData("people", "Ann,30");
            ds.appendRowData("people", "Bob,25");
            // The quoted field keeps its comma as part of the name.
            ds.appendRowData("people", "\"Lee, Jr.\",40");
            return ds;
        }

        [Fact]
        public void DataSetHelperCreatesFillsFindsAndChangesRows()
        {
            dataSetHelper ds = People();
            Assert.Equal(typeof(int), ds.returnDataTable("people").Columns["age"].DataType);
            // The index 0 inserts at the top, so Lee moves to row 3.
            ds.appendRowData("people", new List<object> { "Cat", 20 }, 0);
            Assert.Equal(new object[] { "Cat", 20 }, ds.getRow("people", 0));
            Assert.Equal("Lee, Jr.", ds.getRow("people", 3, "name"));

            // Row 1 is now Ann, whose age becomes 31. updateRowData locates the row by the value
            // "Bob".
            ds.updateDataTable("people", 1, "age", 31);
            Assert.True(ds.updateRowData("people", "Bob", new List<object> { "Bob", 26 }));
            // find needs a primary key; an unknown key throws ArgumentException.
            ds.setPriKey("people", "name");
            Assert.Equal(new object[] { "Bob", 26 }, ds.find("people", new object[] { "Bob" }));
            Assert.Throws<ArgumentException>(() => ds.find("people", new object[] { "Nobody" }));

            // The filter keeps ages above 30 (Ann 31, Lee 40), sorted ascending.
            Assert.Equal(new[] { "Ann", "Lee, Jr." }, ds.select("people", "age > 30", "age asc").Rows.Cast<DataRow>().Select(r => (string)r["name"]));
            Assert.Equal(2, ds.selectTopData("people", 2).Rows.Count);
            Assert.Equal(4, ds.selectTopData("people", 10).Rows.Count);
            // The not-null variant comes back sorted descending, while selectColumnData keeps row
            // order.
            Assert.Equal(new object[] { 40, 31, 26, 20 }, ds.selectColumnDataNotNull("people", 1).ToArray());
            Assert.Equal(new object[] { "Cat", "Ann", "Bob", "Lee, Jr." }, ds.selectColumnData("people", 0).ToArray());
            // isExistRow takes the row as CSV text.
            Assert.True(ds.isExistRow("people", "Ann,31"));
            Assert.Equal(1, ds.getIndexByColName("people", "age"));

            ds.delRow("people", 0);
            Assert.Equal(3, ds.returnDataTable("people").Rows.Count);
            List<Person> people = ToModel<Person>.ConvertToModel(ds.returnDataTable("people"));
            Assert.Equal(26, people.Single(p => p.name == "Bob").age);

            DataTable prices = new DataTable();
            prices.Columns.Add("age", typeof(decimal));
            prices.Rows.Add(2.7m);
            // A decimal 2.7 becomes the int 3, so the conversion rounds rather than truncates.
            Assert.Equal(3, ToModel<Person>.ConvertToModel(prices).Single().age);
        }

        [Fact]
        public void DataSetHelperRejectsBadShapes()
        {
            dataSetHelper ds = People();
            // Mismatched counts, an unknown type name, or an existing table name throw
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => ds.createTable("t2", "a,b", "String"));
            Assert.Throws<ArgumentException>(() => ds.createTable("t3", "a", "Colour"));
            Assert.Throws<ArgumentException>(() => ds.createTable("people", "a", "String"));
            // The overwrite flag replaces the table with an empty one.
            ds.createTable("people", "only", "String", true);
            Assert.Equal(0, ds.returnDataTable("people").Rows.Count);
            ds.createTable("pairs", "a,b", "String,Int");
            // A row with more fields than columns is refused.
            Assert.ThrowsAny<Exception>(() => ds.appendRowData("pairs", "x,1,2"));
            ds.appendRowData("pairs", "xy,12");
            // With the last flag set, an identical row is rejected, so the second append throws.
            ds.appendRowData("pairs", "x,1", -1, true);
            Assert.Throws<ArgumentException>(() => ds.appendRowData("pairs", "x,1", -1, true));
            Assert.Throws<ArgumentException>(() => ds.getIndexByColName("pairs", "c"));
            // Pages round up: 25 items at 10 per page gives 3, and 20 gives exactly 2.
            Assert.Equal(3, ds.getTotalPage(25, 10));
            Assert.Equal(2, ds.getTotalPage(20, 10));
        }

        [Fact]
        public void DataSetHelperWritesCsvSavesToDiskAndLoadsNothingSaved()
        {
            dataSetHelper ds = People();
            string csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            ds.dtWrite("people", csv);
            string[] lines = File.ReadAllLines(csv);
            // The header line ends with a comma; data rows don't, and the quoted value stays
            // quoted.
            Assert.Equal("name,age,", lines[0]);
            Assert.Equal("\"Lee, Jr.\",40", lines[3]);

            ds = People();
            // With nothing saved, loading leaves the table as built. After save, clear and load,
            // all 3 rows are back.
            ds.deSerializeFromDisk();
            Assert.Equal(3, ds.returnDataTable("people").Rows.Count);
            ds.SerializeToDisk();
            ds.clearDataset();
            ds.deSerializeFromDisk();
            Assert.Equal(3, ds.returnDataTable("people").Rows.Count);
        }

        [Fact]
        public void CsvRowsRoundTripWithCommasAndQuotes()
        {
            List<string> fields = new List<string> { "plain", "a,b", "say \"hi\"", "", "line\nbreak" };
            string row = CSVHelper.createCSVRow(fields);
            // Fields holding a comma, a quote or a newline are wrapped in quotes, with inner
            // quotes doubled. An empty field stays empty, and explainCSVRow reverses all of it.
            Assert.Equal("plain,\"a,b\",\"say \"\"hi\"\"\",,\"line\nbreak\"", row);
            Assert.Equal(fields, CSVHelper.explainCSVRow(row));
        }

        [Fact]
        public void TypeNamesMapToTypes()
        {
            Assert.Equal(typeof(string), TypeHelper.strToType("String"));
            // Names are matched ignoring case and surrounding spaces.
            Assert.Equal(typeof(int), TypeHelper.strToType(" INT "));
            Assert.Equal(typeof(DateTime), TypeHelper.strToType("datetime"));
            Assert.Equal(typeof(ulong), TypeHelper.strToType("UInt64"));
            Assert.Throws<ArgumentException>(() => TypeHelper.strToType("Colour"));
        }

        [Fact]
        public void EnumListAndRandomHelpers()
        {
            enumHelper<Color3> e = new enumHelper<Color3>();
            Assert.Equal("Red,Green,Blue", e.getEnumItemString());
            Assert.Equal(Color3.Blue, e.stringToEnum("Blue"));
            // The underlying value 1 maps to Green.
            Assert.Equal(Color3.Green, e.valueToEnum(1));

            List<int> data = new List<int> { 1, 2, 3, 4, 5, 6 };
            // The result picks indexes 1, 3 and 5.
            Assert.Equal(new[] { 2, 4, 6 }, data.getColumnData(2, 1));
            Assert.Equal(6, data.max());
            // 21 / 6 = 3.5.
            Assert.Equal(3.5, data.avg());
            Assert.Equal("1,2,3,4,5,6", data.getCommaString());

            for (int i = 0; i < 50; i++)
            {
                int r = randomHelper.GetRandomInt(3, 5);
                // Every value stays within 3..5 inclusive.
                Assert.InRange(r, 3, 5);
            }
            Assert.Equal(6, randomHelper.GenerateRndNum(6).Length);
            string[] codes = Enumerable.Range(0, 50).Select(i => randomHelper.GenerateRndNumLetter(40)).ToArray();
            Assert.All(codes, c => Assert.InRange(c[0], 'A', 'Z'));
            Assert.True(codes.Select(c => c[0]).Distinct().Count() > 1);
            // Across the codes, letters and digits both appear, and the first character is always
            // an uppercase letter.
            Assert.Contains(codes, c => c.IndexOfAny("ACE".ToCharArray()) >= 0 && c.IndexOfAny("13579".ToCharArray()) >= 0);
            double[] doubles = Enumerable.Range(0, 20).Select(i => randomHelper.getRangeDouble(0, 10)).ToArray();
            Assert.All(doubles, d => Assert.InRange(d, 0, 10));
            // Values stay within 0..10 and are not all the same.
            Assert.True(doubles.Distinct().Count() > 1);
            // Three picks, all distinct.
            Assert.Equal(3, randomHelper.RandomSelect(data, 3).Distinct().Count());
        }
    }
}
