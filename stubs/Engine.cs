// Stand-in for the Seagull.BarTender.Print label engine SDK. The real SDK is a commercial label
// engine (host program, printer driver and renderer in one) that no package registry serves; this
// plain replacement lets BarcodePrintDll build and run. It holds only the members that
// src/Class1.cs calls. A template is a plain text file of Name=Value lines: a name that is one of
// the print or page settings sets that setting, every other line is a named field. Print() writes
// one line per label to standard output instead of driving a printer, and ExportImageToFile
// writes a small text file instead of drawing a picture.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Seagull.BarTender.Print
{
    public enum SaveOptions { DoNotSaveChanges }

    public enum ImageType { BMP, JPEG, GIF, PNG, IMG }

    public enum ColorDepth { ColorDepth256 }

    public enum OverwriteOptions { Overwrite }

    public enum LabelCornerType { Square, Round }

    public enum LabelShapeType { Rectangle, Ellipse }

    public class Resolution
    {
        private readonly int dpi;

        public Resolution(int dpi)
        {
            this.dpi = dpi;
        }

        public override string ToString()
        {
            return dpi + " dpi";
        }
    }

    public class Engine : IDisposable
    {
        public Documents Documents { get; } = new Documents();

        public void Start()
        {
        }

        public void Stop()
        {
        }

        public void Dispose()
        {
        }
    }

    public class Documents
    {
        /// <summary>
        /// Reads a stand-in template. A missing file throws as File.ReadAllLines does.
        /// </summary>
        public LabelFormatDocument Open(string path)
        {
            LabelFormatDocument label = new LabelFormatDocument();
            foreach (string line in File.ReadAllLines(path))
            {
                int equals = line.IndexOf('=');
                if (equals < 0)
                {
                    continue;
                }
                string name = line.Substring(0, equals).Trim();
                string value = line.Substring(equals + 1).Trim();
                if (!SetSetting(label.PrintSetup, name, value) && !SetSetting(label.PageSetup, name, value))
                {
                    label.SubStrings.Add(new SubString { Name = name, Value = value });
                }
            }
            return label;
        }

        private static bool SetSetting(object settings, string name, string value)
        {
            PropertyInfo property = settings.GetType().GetProperty(name);
            if (property == null)
            {
                return false;
            }
            object parsed = property.PropertyType.IsEnum
                ? Enum.Parse(property.PropertyType, value)
                : Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture);
            property.SetValue(settings, parsed);
            return true;
        }
    }

    public class SubString
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class PrintSetup
    {
        public string PrinterName { get; set; } = string.Empty;
        public int IdenticalCopiesOfLabel { get; set; } = 1;
        public int NumberOfSerializedLabels { get; set; } = 1;
    }

    public class PageSetup
    {
        public int LabelColumns { get; set; }
        public int LabelRows { get; set; }
        public string PaperName { get; set; } = string.Empty;
        public string Tray { get; set; } = string.Empty;
        public float LabelGapHorizontal { get; set; }
        public float LabelGapVertical { get; set; }
        public float LabelHeight { get; set; }
        public float LabelWidth { get; set; }
        public float MarginTop { get; set; }
        public float MarginBottom { get; set; }
        public float MarginRight { get; set; }
        public float MarginLeft { get; set; }
        public float PaperHeight { get; set; }
        public float PaperWidth { get; set; }
        public float LabelHoleDiameter { get; set; }
        public LabelCornerType LabelCorners { get; set; }
        public LabelShapeType LabelShape { get; set; }
    }

    public class LabelFormatDocument
    {
        public List<SubString> SubStrings { get; } = new List<SubString>();
        public PrintSetup PrintSetup { get; } = new PrintSetup();
        public PageSetup PageSetup { get; } = new PageSetup();

        /// <summary>
        /// Stands in for the printer: one line per label, the printer's name and then each field.
        /// </summary>
        public void Print()
        {
            Console.WriteLine(PrintSetup.PrinterName + ": " + Fields("; "));
        }

        /// <summary>
        /// The template file was only read, so closing without saving leaves it untouched.
        /// </summary>
        public void Close(SaveOptions saveOptions)
        {
        }

        /// <summary>
        /// Stands in for the renderer: writes, replacing any file there, a text file that names the
        /// image settings and lists the fields. It draws no picture.
        /// </summary>
        public void ExportImageToFile(string fileName, ImageType imageType, ColorDepth colorDepth, Resolution resolution, OverwriteOptions overwriteOptions)
        {
            File.WriteAllText(fileName, imageType + " " + colorDepth + " " + resolution + Environment.NewLine + Fields(Environment.NewLine) + Environment.NewLine);
        }

        private string Fields(string separator)
        {
            return string.Join(separator, SubStrings.Select(subString => subString.Name + "=" + subString.Value));
        }
    }
}
