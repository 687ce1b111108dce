// Example: a few of Utility's jobs on real input, with the results printed.
using System;
using System.Collections.Generic;
using System.IO;
using Utility.Configuration;
using Utility.ConvertType;
using Utility.Excute;
using Utility.Files;
using Utility.Security;
using Utility.Serialization;

namespace UtilityExample
{
    public class Machine : Serialize
    {
        public Machine() { }
        public Machine(string path) : base(path) { }
        /// <summary>
        /// Host and Port start as localhost and 502 before anything is loaded.
        /// </summary>
        public string Host { get; set; } = "localhost";
        public int Port { get; set; } = 502;
    }

    static class Program
    {
        static void Main()
        {
            // Every file goes into a utility-example folder under the temp path; CreateDirectory
            // does nothing if the folder already exists.
            string dir = Path.Combine(Path.GetTempPath(), "utility-example");
            Directory.CreateDirectory(dir);

            Profile profile = new Profile();
            profile.Load(Path.Combine(dir, "app.ini"));
            profile.SetStringValue("Operator", "Ann");
            // GetIntValue returns a nullable, so a missing Runs counts as 0 and each run stores
            // one more, with the first run writing 1.
            profile.SetIntValue("Runs", (profile.GetIntValue("Runs") ?? 0) + 1);
            // The stored lines are read straight from profile.FileName to show what was written.
            Console.WriteLine("app.ini: " + string.Join(" | ", File.ReadAllLines(profile.FileName)));

            // The file path is given to the constructor, and Load<Machine> returns the Machine
            // whose Host and Port are printed.
            Machine machine = new Machine(Path.Combine(dir, "machine.xml")).Load<Machine>();
            Console.WriteLine("machine.xml: " + machine.Host + ":" + machine.Port);

            IObjectSerializer json = new ObjectJsonSerializer();
            byte[] bytes = json.Serialize(new List<string> { "a", "b" });
            // The serialized bytes are decoded as UTF-8 to print the JSON text.
            Console.WriteLine("json: " + ConvertBytes.BytesToString(bytes, EncodingType.UTF8));
            // The hex text is parsed into bytes and turned back into hex, showing the round trip.
            Console.WriteLine("hex: " + ConvertBytes.ByteToHexStr(ConvertBytes.HexStrToByte("0x0D0A")));

            BarCodeRule rule = new BarCodeRule();
            rule.SetBarCodeStore(new List<BarCodeRuleArge> { new BarCodeRuleArge { Order = "AB%%1|XY**", Type = "alpha" } });
            string type = "", error = "";
            // The barcode is checked against the masks AB%%1 and XY**; type and error are filled
            // through ref.
            Console.WriteLine("AB771 -> " + rule.CheckProductSnOrder("AB771", ref type, ref error) + " " + type);

            ParallelExcute<int, int> squares = new ParallelExcute<int, int>();
            // Four jobs that square 1 to 4 are queued, and WaitExcute waits for their results.
            for (int i = 1; i <= 4; i++) squares.Add(x => x * x, i);
            Console.WriteLine("squares: " + string.Join(",", squares.WaitExcute()));

            string log = Path.Combine(dir, "rot", "log.txt");
            // Five lines are written with a limit of 2, and the folder listing then shows which
            // files resulted.
            for (int i = 0; i < 5; i++) TxtFile.WriteLimitLines(log, "line " + i + Environment.NewLine, 2);
            Console.WriteLine("rotated logs: " + string.Join(", ", Directory.GetFiles(Path.GetDirectoryName(log))));
        }
    }
}
