/*
 * Contract for loading and saving settings, either at a given file path or at a default the
 * implementer picks.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing.Design;

namespace Utility.Configuration
{
    public interface IConfiguration
    {
        bool Load(String filePath);
        bool Load();
        bool Save();
        bool Save(String filePath);
    }
}
