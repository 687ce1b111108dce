// Example: a few of obroTia's jobs on real input, with the results printed.
using System;
using System.Collections.Generic;
using System.IO;
using obroTia;

namespace obroTiaExample
{
    static class Program
    {
        [Serializable]
        class Note { public string Text; public DateTime When; }

        static void Main()
        {
            string dir = Path.Combine(Path.GetTempPath(), "obroTia-example");
            Directory.CreateDirectory(dir);
            // HasRun is negated, so true is printed when it reports that the program has not run
            // before.
            Console.WriteLine("first run of this program: " + !Nofify.HasRun());

            dataSetHelper ds = new dataSetHelper("example");
            // Column names and their type names are given as two matching comma-separated lists.
            ds.createTable("scores", "name,score", "String,Double");
            ds.appendRowData("scores", "Ann,91.5");
            // The name is quoted, CSV-style, because it contains a comma.
            ds.appendRowData("scores", "\"Lee, Jr.\",78");
            ds.appendRowData("scores", "Bob,85", 1);
            string csv = Path.Combine(dir, "scores.csv");
            ds.dtWrite("scores", csv);
            Console.WriteLine("scores.csv:\n" + File.ReadAllText(csv).TrimEnd());
            // select applies the filter expression and the sort order; only the row count is
            // printed.
            Console.WriteLine("score > 80: " + ds.select("scores", "score > 80", "score desc").Rows.Count + " rows");

            string saved = Path.Combine(dir, "note");
            Serialize.FileSerialize(saved, new Note { Text = "hello", When = DateTime.Now });
            Note back = (Note)Serialize.FileDeSerialize(saved);
            Console.WriteLine("note read back: " + back.Text + " at " + back.When.ToString("HH:mm:ss"));

            // MsgShow is set before SaveDataToCsvFile, which reports through it; the handler added
            // next prints whatever OnNotifyEX reports as "where: message".
            FileBase.MsgShow = new ShowAlarm();
            ShowAlarm.ShowInformationHandle += (s, e) => Console.WriteLine("reported: " + e.GetMessage());
            FileBase.SaveDataToCsvFile(dir, new List<double> { 1.25, 2.5 });
            Console.WriteLine("dated csv folder: " + string.Join(", ", Directory.GetDirectories(dir)));
            // This path is under a folder that does not exist; any report about it is printed by
            // the handler above.
            FileBase.SaveDataToCsvFile(Path.Combine(dir, "missing", "x.csv"), "1");

            // Prints a,"b,c","say ""hi""": a is left as it is, b,c is quoted for its comma, and
            // the quotes in say "hi" are doubled inside added quotes.
            Console.WriteLine("csv row: " + CSVHelper.createCSVRow(new List<string> { "a", "b,c", "say \"hi\"" }));
        }
    }
}
