using System;
using System.IO;
using Utility.Configuration;
using Xunit;

namespace Utility.Tests
{
    public class ConfigurationTests
    {
        static string TempFile(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "utility-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        [Fact]
        public void ProfileWritesAndReadsBaseSectionValues()
        {
            Profile p = new Profile();
            p.Load(TempFile("app.ini"));
            Assert.True(p.SetStringValue("Name", "Ab~c"));
            Assert.True(p.SetIntValue("Count", 42));
            Assert.True(p.SetDoubleValue("Rate", 1.5));
            Assert.True(p.SetBoolValue("On", true));

            Profile q = new Profile();
            q.Load(p.FileName);
            Assert.Equal("Ab~c", q.GetStringValue("Name"));
            Assert.Equal(42, q.GetIntValue("Count"));
            Assert.Equal(1.5, q.GetDoubleValue("Rate"));
            Assert.True(q.GetBoolValue("On"));
            Assert.Equal(0, q.GetIntValue("Missing"));
            Assert.Contains("[Base]", File.ReadAllText(p.FileName));
        }
    }
}
